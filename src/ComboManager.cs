using UnityEngine;

/// <summary>
/// Counts kills in a row; the n-th kill of a combo scores n. A swipe that hits nothing resets it.
/// </summary>
public class ComboManager : MonoBehaviour {

	public static ComboManager Instance { get; private set; }

	public GameObject comboBarra;
	public GameObject overlay;
	int contador;

	void Awake () {
		Instance = this;
	}

	public void addContador () {
		contador++;
	}

	public void MultiplicaScore () {
		GameManager.Instance.score += contador;
		UIManager.Instance.UpdateScore ();
	}

	public void resetCombo () {
		contador = 0;
	}

	public void PrendeComboBarra () {
		comboBarra.SetActive (true);
	}

	public void ApagaComboBarra () {
		comboBarra.SetActive (false);
	}

	public void ActivaOverlay () {
		overlay.SetActive (true);
	}

	public void DesactivaOverlay () {
		overlay.SetActive (false);
	}
}
