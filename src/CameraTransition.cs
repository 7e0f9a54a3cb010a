/*
 * Moves the gameplay camera between the minion, bomb, arrow and duel views, and switches which
 * input and spawner objects are live for each. Fade-based moves play the CrossFaceAnim clip, swap
 * the pose one second later, fade out and hide or show the combo UI. Tweened moves animate the
 * pose with a DOTween sequence instead. Most phases start their input or spawner through a further
 * one-second Invoke. The duel path instead calls CallDuel at once, enabling SwipeDuel, which runs
 * the duel itself.
 */
using UnityEngine;
using DG.Tweening;
public class CameraTransition : MonoBehaviour {

	public TrooperSpawner trooperSpawner;
	public Transform myCamOriginalPos;
	public Transform bossFrontviewCamera;
	public GameObject maki;
	public GameObject inputManager;
	public Transform cameraArrow;
	public Transform cameraBombas;
	public Transform cameraBoss;
	private float fov;
	private Animator makiAnim;
	private Sequence mySequence;

	public Animator crossFadeAnim;
	public GameObject BombasSpawner;
	public GameObject fondoNegro;

	public Camera bombCamera;

	/// <summary>
	/// True until the BombsTutorial flag has been saved; CallBombas clears it and saves the flag
	/// the first time bombs start.
	/// </summary>
	public bool tutBombas;
	public GameObject spawnBombaTut;

	// Use this for initialization
	void Start () {
		makiAnim = maki.GetComponent<Animator>();
		fov = GetComponent<Camera>().fieldOfView;
		// A sequence that has started takes no more steps, so each camera move builds its own.
		mySequence = DOTween.Sequence();
		if(!PlayerPrefsX.GetBool("BombsTutorial")){
			tutBombas=true;
		}else{
			tutBombas=false;
		}
	}
	

	void Update () {
	}

	public void CameraTransitionToArrows(){//Empieza a disparos par la base
		
		Vector3 position = new Vector3(cameraArrow.position.x, cameraArrow.position.y, cameraArrow.position.z);
		Quaternion myRot = new Quaternion(cameraArrow.rotation.x, cameraArrow.rotation.y, cameraArrow.rotation.z, cameraArrow.rotation.w);

		mySequence = DOTween.Sequence();
		mySequence.Append(transform.DOMove(position,.5f).SetEase(	Ease.InOutSine	))
			.Join(transform.DOLocalRotate(myRot.eulerAngles,.2f,RotateMode.Fast).SetDelay(.03f).SetEase(	Ease.InQuint	));

		inputManager.GetComponent<SwipeManager>().enabled = false;
		inputManager.GetComponent<SwipeDuel>().enabled = false;

		AnimationManager.Instance.EntradaDuelo();

		Invoke("CallArrows",1f);

	}

	public void CameraTransitionToBombs(){//Transicion de fade y cambio a cámara de disparos
        // Invoke runs on scaled time, so a timeScale left at zero would keep the one-second camera
        // swap from ever firing.
        Time.timeScale = 1f;
		crossFadeAnim.Play("CrossFaceAnim",0);
		Invoke ("cambiaCamaraBombas",1f);


	}
	void cambiaCamaraBombas(){
		ComboManager.Instance.ApagaComboBarra();
		ComboManager.Instance.DesactivaOverlay();
		crossFadeAnim.Play("CrossFadeOutAnim",0);

		// Only aspects below 1.5 change anything. A 4:3 screen (1.33) gets a field of view of 42
		// on both cameras behind a black sprite shown for 0.1 s, while 16:9 (1.78) and 3:2 (1.5)
		// keep their values.
		if(Camera.main.aspect>=1.7){
		}else if(Camera.main.aspect>=1.5){
		}else{
			fondoNegro.SetActive(true);
			fondoNegro.GetComponent<SpriteRenderer>().color = new Color(0,0,0,1);
			Camera.main.fieldOfView=42;
			Invoke("QuitaFondo",.1f);
			bombCamera.fieldOfView=42;
		}

		transform.rotation = cameraBombas.rotation;
		Invoke("CallBombas",1f);
	}

	void QuitaFondo(){
		fondoNegro.SetActive(false);
	}


	public void RegresaMinionBombas(){

		crossFadeAnim.gameObject.SetActive(true);
		crossFadeAnim.Play("CrossFaceAnim",0);
		Invoke ("CambiaCamaraMinion",1f);

	}
	void CambiaCamaraMinion(){
		print("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
		// Screens with an aspect below 1.5 return to a field of view of 33; wider ones keep
		// theirs.
		if(Camera.main.aspect>=1.7){
		}else if(Camera.main.aspect>=1.5){
		}else{
			Camera.main.fieldOfView=33;
		}
		ComboManager.Instance.PrendeComboBarra();
		ComboManager.Instance.ActivaOverlay();
		// Duel input is switched off before the camera snaps back, and SwipeManager comes on only
		// in CallMinions one second later.
		inputManager.GetComponent<SwipeDuel>().enabled=false;
		transform.position = myCamOriginalPos.position;
		transform.rotation = myCamOriginalPos.rotation;
		crossFadeAnim.Play("CrossFadeOutAnim",0);

		Invoke("CallMinions",1f);
		GameManager.Instance.LaunchEventMinions();
	}

	public void ReturnToMinionsCam(){//Transicion de fade y cambio a cámara original
		print("ReturnToOriPos");
		Vector3 position = new Vector3(myCamOriginalPos.position.x, myCamOriginalPos.position.y, myCamOriginalPos.position.z);
		Quaternion myRot = new Quaternion(myCamOriginalPos.rotation.x, myCamOriginalPos.rotation.y, myCamOriginalPos.rotation.z, myCamOriginalPos.rotation.w);

		mySequence = DOTween.Sequence();
		mySequence.Append(transform.DOMove(position,.5f).SetEase(	Ease.OutQuint	))
			.Join(transform.DOLocalRotate(myRot.eulerAngles,.3f,RotateMode.Fast).SetEase(	Ease.OutQuint ));

		inputManager.GetComponent<SwipeDuel>().enabled = false;
	

		Invoke("CallMinions",1f);
	}


	public void CameraTransitionToDuel(){//Transicion de fade y cambio a cámara de duelo
		trooperSpawner.StopSpawning();
		inputManager.GetComponent<SwipeManager>().enabled = false;
		Time.timeScale = 1f;
		crossFadeAnim.Play("CrossFaceAnim",0);
		Invoke ("cambiaCameraDuelo",1f);

	}

	public void RegresarVistaDuelo(){		
		transform.position = cameraBoss.position;
		transform.rotation = cameraBoss.rotation;		
	}

	void cambiaCameraDuelo(){
		ComboManager.Instance.DesactivaOverlay();
		ComboManager.Instance.ApagaComboBarra();
		crossFadeAnim.Play("CrossFadeOutAnim",0);
		transform.position = bossFrontviewCamera.position;
		transform.rotation = bossFrontviewCamera.rotation;

		// Enabling SwipeDuel here is what starts the duel, since its OnEnable sets up the boss and
		// the timers.
		CallDuel();
	}


	void SpawnEnemy(){
		Invoke("DuelEffect",2);
	}

	void DuelEffect(){
	}

	void CallDuel(){
		inputManager.GetComponent<SwipeDuel>().enabled = true;



	}

	void CallMinions(){
		inputManager.GetComponent<SwipeManager>().enabled = true;
	}
	void CallBombas(){

		// The tutorial spawner replaces the regular one only on the first bomb phase; after that
		// the saved flag makes Start set tutBombas to false.
		if(tutBombas){
			
			spawnBombaTut.SetActive(true);			
			tutBombas=false;
			PlayerPrefsX.SetBool("BombsTutorial",true);
		}else{
			BombasSpawner.SetActive(true);
		}
	}

}
