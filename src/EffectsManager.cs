using UnityEngine;

public class EffectsManager : MonoBehaviour {

	public static EffectsManager Instance { get; private set; }

	public GameObject slashEffect;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Shows the hero's slash effect for a moment.
	/// </summary>
	public void Attack () {
		slashEffect.SetActive (true);
		CancelInvoke ("ApagaAtaque");
		Invoke ("ApagaAtaque", 0.3f);
	}

	void ApagaAtaque () {
		slashEffect.SetActive (false);
	}

	/// <summary>
	/// Restarts the given death particle from its beginning.
	/// </summary>
	public void MinionDeathHit (GameObject particle) {
		particle.SetActive (false);
		particle.SetActive (true);
	}
}
