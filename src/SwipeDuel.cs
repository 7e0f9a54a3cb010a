/*
 * Runs the reaction duel against the boss each time the component is enabled. It turns both
 * characters toward each other, plays the screen effect, waits a random number of seconds and then
 * opens a short window in which lifting the finger wins. Lifting before the window shows tooSoon
 * and loses, and letting the window close shows tooSlow and loses, each 0.8 s after a red flash.
 * finishDuel settles the result once. After a win, a chain of Invokes hides the boss, returns the
 * camera to the minions and restores both positions.
 */
using UnityEngine;
using System.Collections;


using UnityEngine.UI;
public class SwipeDuel : MonoBehaviour {
	public GameObject drawTouch;
	public GameObject drawTouchFather;
	public Camera drawTouchCamera;
	public CameraTransition camTrans;

	public GameObject maki;
	private Animator makiAnimator;
	public GameObject makiMalo;
	private bool notSwiped;
	private bool canSwipe;
	private bool _canTouch;
	private float startTime;
	private bool maybeSwipe;
	private Vector2 startPos;
	public float minMagnitud;
	public float maxSwipeTime;
	public bool tut;
	/// <summary>
	/// Set by finishDuel so only the first result of a duel schedules a death.
	/// </summary>
	private bool dead;
	private Vector3 _makiOriginalPos;

	public GameObject spriteSwipe;
	public GameObject spriteWait;
	public GameObject tutSwipe;
	public GameObject tutWait;
	public GameObject tooSoon;
	public GameObject tooSlow;
	public Image vfxDuelo;
	public GameObject particleDeath;

	// Use this for initialization
	void Start () {
		if(!PlayerPrefsX.GetBool("DuelTutorial")){
			tut=true;

		}else{
			tut=false;
		}
	}

	void OnEnable () {
		canSwipe = false;
		notSwiped = true;
		dead = false;
		_canTouch = false;

		particleDeath.SetActive(false);

		print("Start Maki Malo Active");
		makiMalo.SetActive(true);

		maki.transform.LookAt(makiMalo.transform);

		makiMalo.transform.position = GameManager.Instance.bossPos;
		makiMalo.transform.LookAt(maki.transform);

		_makiOriginalPos =  maki.transform.position;
		Invoke("MakiDuelAnim",.02f);

		ComboManager.Instance.DesactivaOverlay();
		// Invoke and WaitForSeconds run on scaled time, so the duel timers need a non-zero
		// timeScale.
		Time.timeScale=1.0f;

		Invoke("DueloEffectoPantallas",2f);

	}

	void DueloEffectoPantallas(){
		
		
		GameManager.Instance.BossEvent_PantallaDeDuelo();

		_canTouch = false;
		Invoke("IniciaMecanica",1.9f);
		print("DueloEffectoPantallas");
	}
	void IniciaMecanica(){
		
		StartCoroutine(StartSwipe());
		print("IniciaMecanica");
		SoundFXManager.Instance.BajarVolumen();
		UIManager.Instance.QuitarBotonPausa();
		_canTouch = true;
	}
	IEnumerator StartSwipe(){

		int tiempoSwipe;
		if(tut){
			// The int overload excludes the maximum, so the tutorial waits 3 to 7 whole seconds
			// and normal duels wait 3 to 5.
			tiempoSwipe=Random.Range(3,8);
			tutWait.SetActive(true);

		}else{
			tiempoSwipe=Random.Range(3,6);
			spriteWait.SetActive(true);
		}
		yield return new WaitForSeconds(tiempoSwipe);

		StartCoroutine(FinishSwipe());
	}

	IEnumerator FinishSwipe(){
		canSwipe = true;
		float tiempoParaSwipe;
		if(tut){
			tiempoParaSwipe = 6f;
			tutWait.SetActive(false);
			tutSwipe.SetActive(true);
		}else{
			// The window shrinks 0.1 s per wave above 2 and bottoms out at 0.8 s. Wave 2 gives 1.8
			// and wave 7 gives 1.3, while wave 15 would give 0.5 and is raised to 0.8.
			tiempoParaSwipe = 1.8f-(GameManager.Instance.wave-2)*.1f;
			if(tiempoParaSwipe<0.8f){
				tiempoParaSwipe=0.8f;
			}
			spriteWait.SetActive(false);
			spriteSwipe.SetActive(true);			

		}
		SoundFXManager.Instance.DueloIcon();
		yield return new WaitForSeconds(tiempoParaSwipe);
		
		// A release that has not come by the end of the window is too slow, held touch or not, and
		// no later release is judged.
		_canTouch = false;
		// canSwipe still true means Update saw no release in the window, since a winning release
		// clears it.
		if (canSwipe) {
			drawTouchFather.SetActive(true);
			SoundFXManager.Instance.DuelClash();
			Invoke("TurnOffDrawTouch",.8f);
			spriteSwipe.SetActive(false);
			tutSwipe.SetActive(false);
			tutWait.SetActive(false);
			spriteWait.SetActive(false);
			vfxDuelo.color = new Color(1f,0f,0f);
			Invoke("PrendeSlow",.8f);
		}
	}


	void CanTouch(){
		_canTouch = true;
	}
	

	void PrendeSlow(){
		StopAllCoroutines();
		
		tooSlow.SetActive(true);
		spriteSwipe.SetActive(false);
		tutSwipe.SetActive(false);
		tutWait.SetActive(false);
		spriteWait.SetActive(false);
		
		
		finishDuel(false);
		
		
	}
	
	void PrendeFast(){
		
		
		// Stops StartSwipe's wait so the window never opens after an early release.
		StopAllCoroutines();
		tooSoon.SetActive(true);
		spriteSwipe.SetActive(false);
		tutSwipe.SetActive(false);
		tutWait.SetActive(false);
		spriteWait.SetActive(false);
		finishDuel(false);
		
		
	}
	

	// Update is called once per frame
	void Update () {
		// Only the first touch is read, and only while _canTouch holds, from IniciaMecanica until
		// a release or the end of the window.
		if(Input.touchCount > 0 && _canTouch){
			Touch t = Input.GetTouch(0);
			// Touch Began, save position
			switch(t.phase) {
			case TouchPhase.Began:
				
				maybeSwipe = true;
				startPos = t.position;
				startTime = Time.time;
				drawTouchFather.SetActive(true);
				SoundFXManager.Instance.DuelClash();
				
				notSwiped = false;
				spriteSwipe.SetActive(false);
				tutSwipe.SetActive(false);
				tutWait.SetActive(false);
				spriteWait.SetActive(false);
				break;
			case TouchPhase.Moved:
				break;
			case TouchPhase.Stationary:
				break;
			case TouchPhase.Ended:

			case TouchPhase.Canceled:
				
				// A release before FinishSwipe sets canSwipe is early: it flashes red and loses
				// through PrendeFast 0.8 s later.
				if (canSwipe) {
					print("touch ended");
					
					notSwiped = false;
					canSwipe = false;
					finishDuel(true);

				} else {
					vfxDuelo.color = new Color(1f,0f,0f);
					Invoke("PrendeFast",.8f);
					
				}
				Invoke("TurnOffDrawTouch",.8f);
				_canTouch = false;
				break;
			}
		}
		}
		
		public void finishDuel(bool win) {
			print("finishDuel");
			// The tutorial flag is saved whatever the outcome, so later duels use the normal
			// timings.
			tut=false;
			PlayerPrefsX.SetBool("DuelTutorial",true);
			AnimationManager.Instance.PoseDuelo();
			AnimationManager.Instance.BossPoseDuelo();
			// Maki and the boss trade places for the result poses; _makiOriginalPos was recorded
			// in OnEnable.
			makiMalo.transform.position = _makiOriginalPos;
			maki.transform.position = GameManager.Instance.bossPos;
			
			
			spriteSwipe.SetActive(false);
			tutSwipe.SetActive(false);
			tutWait.SetActive(false);
			spriteWait.SetActive(false);
			if (win && !dead) {
				Invoke("killMalo",2f);
			
			} else if(!win && !dead){
				Invoke("killMaki",2f);

			}
			dead = true;
		}

		public void killMaki() {

			print("You die bitch...");
			
			
			SoundFXManager.Instance.SubirVolumen();
			UIManager.Instance.PonerBotonPausa();
			tooSlow.SetActive(false);
			tooSoon.SetActive(false);
			AnimationManager.Instance.BossVictoria();
			AnimationManager.Instance.MakiMuerteDuelo();
			GameManager.Instance.StopMusic();
		}
		public void killMalo() {

			print("Boss Killed");
		
		
			SoundFXManager.Instance.SubirVolumen();
			UIManager.Instance.PonerBotonPausa();
			AnimationManager.Instance.BossMuerte();
			AnimationManager.Instance.VictoriaDuelo();
		Invoke("ContinueToNextLevel",2f);
			// Raising wave shortens the next duel's window in FinishSwipe.
			GameManager.Instance.wave++;
		}

		void ContinueToNextLevel(){
		print("ContiunueToNextLevel");
		particleDeath.SetActive(true);
		particleDeath.transform.position = makiMalo.transform.position;
		makiMalo.SetActive(false);
			Invoke("InstantTrans",.5f);
		}

		void InstantTrans(){
		camTrans.RegresaMinionBombas();
		// RegresaMakiPos waits one second, the same delay RegresaMinionBombas uses before it swaps
		// the camera back.
		Invoke("RegresaMakiPos",1f);
		Invoke("InstantTransOrigin",.2f);
		}

		void RegresaMakiPos(){
		print("RegresaMakiPos");
		maki.transform.position = _makiOriginalPos;
		maki.transform.LookAt(makiMalo.transform);
		makiMalo.transform.position = GameManager.Instance.bossPos;
		makiMalo.transform.LookAt(maki.transform);
		}
		void InstantTransOrigin(){
		print("InstantTransOrigin");
		maki.SetActive(true);
		}

		void MakiDuelAnim(){
		print("MakiDuelAnim");
		AnimationManager.Instance.EntradaDuelo();
		}

		void TurnOffDrawTouch(){
		print("TurnOffDrawTouch");
		drawTouchFather.SetActive(false);
		}
		
	}
