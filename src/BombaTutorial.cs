/*
 * Runs the tutorial bomb. Its own camera shows the bomb while the main camera hides the Tutorial
 * layer, and a back panel dims behind it. It ends either by restoring the view and enabling the
 * normal spawner, or with an explosion and the results screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class BombaTutorial : MonoBehaviour {
	public GameObject bombCamera, spawnPoint, panelTrasero, swipeMessage, vfxSwipe;
	public CameraTransition transitions;
	public GameObject explosionParticles;
	public GameObject spawnBombas;

	void OnEnable () {
		UIManager.Instance.QuitarBotonPausa();
		spawnPoint.SetActive(true);
		bombCamera.SetActive(true);
		Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("Tutorial"));
	}

	public void activaPanelTrasero()
	{
		bombCamera.GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView;
		panelTrasero.SetActive(true);
		panelTrasero.GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
		// SetUpdate(true) lets the fade run even while Time.timeScale is 0.
		panelTrasero.GetComponent<SpriteRenderer>().DOFade(0.7f, 0.3f).SetUpdate(true);
	}

	public void MataBomba()
	{
		swipeMessage.SetActive(false);
		vfxSwipe.SetActive(false);
		Invoke("TerminaBombas", 1.2f);
	}
	
	void TerminaBombas()
	{
		Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("Tutorial");
		bombCamera.SetActive(false);
		gameObject.SetActive(false);
		spawnBombas.SetActive(true);
	}

	public void PierdeJuego()
	{
		Camera.main.DOShakePosition(0.5f, 0.2f, 10, 90);
		explosionParticles.SetActive(true);
		Invoke("GameResults", 1.5f);
		print("boom");
	}

	void GameResults()
	{
		// Time freezes only here, after the 1.5-second Invoke, because that Invoke runs on scaled
		// time and would not fire once time stops.
		Time.timeScale = 0;
		UIManager.Instance.ResultsUI();
	}
}
