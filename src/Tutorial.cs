/*
 * Runs the first-play swipe tutorial. A second after Start it shows the tutorial enemy, then half
 * a second later dims the screen and freezes the cat and the enemy. Once the enemy dies,
 * TrooperTutorial calls UnFreeze and then NormalGame, which fades back and starts normal spawning.
 */
using UnityEngine;
using DG.Tweening;

public class Tutorial : MonoBehaviour {
	public GameObject minionTut;
	public GameObject panel;
	public GameObject swipeAnim;
	public GameObject swipeMessage;
	public GameObject tutCamera;
	public Animator gatoAnim;
	public TrooperTutorial trooperScript;

	// Use this for initialization
	void Start () {

		tutCamera.SetActive (true);


		// Only aspects below 1.5 change the field of view: 16:9 (1.78) and 3:2 (1.5) keep it,
		// while 4:3 (1.33) gets 33.
		if (Camera.main.aspect >= 1.7f) {
		}else if(Camera.main.aspect >= 1.5f){

		}else{
			Camera.main.fieldOfView = 33;
		}


		Invoke ("TroopTut", 1f);
	}
	
	public void TroopTut(){
		
		minionTut.SetActive (true);
		Invoke ("Freeze", 0.5f);


	}
	public void UnFreeze(){
		GameManager.Instance.maki.GetComponent<Animator> ().speed = 1;
		gatoAnim.speed = 1;
	}

	void Freeze(){
		panel.SetActive (true);
		panel.GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
		// SetUpdate(true) makes the fade run on unscaled time.
		panel.GetComponent<SpriteRenderer>().DOFade(0.7f,0.3f).SetUpdate (true);
		GameManager.Instance.maki.GetComponent<Animator> ().speed = 1;
		gatoAnim.speed = 0;
		trooperScript.speed = 0;
		swipeAnim.SetActive (true);
		swipeMessage.SetActive (true);
		panel.SetActive (true);
	}

	void StartIcons(){
		swipeAnim.SetActive (true);
		swipeMessage.SetActive (true);
		panel.SetActive (true);
	}

	public void RealNormalGame(){
		GameManager.Instance.IniciaSpawn ();
		// Deactivating this object does not end the method, so the lines below still run.
		gameObject.SetActive (false);
		// The OR adds the Tutorial layer to the main camera's culling mask and keeps the other
		// layers.
		Camera.main.cullingMask |= 1 << LayerMask.NameToLayer ("Tutorial");
		panel.SetActive (false);
		GameManager.Instance.tutorial = false;
		PlayerPrefsX.SetBool ("SwipeTutorial", true);
		tutCamera.SetActive (false);
	}

	public void NormalGame(){
		
		panel.GetComponent<SpriteRenderer>().DOFade(0,0.3f).SetUpdate (true);
		// The delay matches the 0.3 second fade, so the panel is clear before the tutorial closes.
		Invoke ("RealNormalGame", 0.3f);

	}
	// Update is called once per frame
	void Update () {
	
	}
}
