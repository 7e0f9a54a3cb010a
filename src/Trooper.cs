/*
 * Controls one reusable minion that moves along its right axis and can be cut by a swipe. Start
 * records its pose and hides it; later, ReStart and SelectType prepare each spawn, and Update then
 * moves it every frame by type until it dies or Maki dies. Attack starts the swing on its first
 * call and kills Maki on the next. killMe or forceKill plays the death animation, shows a
 * weapon-specific death variant, updates the counters and hides the object after a short delay.
 */
using UnityEngine;
using System.Collections;

public class Trooper : MonoBehaviour {


	public bool readyAttack;
	public float timeToSwipe;
	public float speed;
	public float hiSpeed;
	public float minSpeed;
	public float maxSpeed;
	public float waitT;
	public GameObject spawnParticleDeath;
	public GameObject maki;
	public GameObject head;
	public Enemytype myType;
	public bool activeTrooper;

	/// <summary>
	/// Spawn pose captured in Start; ReStart puts the enemy back here each time it is reused.
	/// </summary>
	private Vector3 origPos;
	private Quaternion origRot;
	private Animator myAnim;
	private bool teleporting;
	/// <summary>
	/// _imDead stops the movement in Update and turns forceKill into a no-op; _attackNow marks that
	/// the attack animation has already started.
	/// </summary>
	private bool _imDead;
	private bool _attackNow;

	public GameObject cuboHielo;
	public GameObject takoyaki;
	public GameObject pescado;
	public GameObject tempura;
	public GameObject ragdoll;
	public GameObject ash;
	public GameObject modeloGato;
	public GameObject caparazon;
	/// <summary>
	/// Shell state for a Tank: true while the shell can still absorb one hit in killMe. SelectType
	/// sets it back to true for each Tank.
	/// </summary>
	private bool vida;

	void Start () {
		_attackNow = false;
		_imDead = false;
		origPos = transform.position;
		origRot = transform.rotation;
		myAnim = GetComponent <Animator> ();
		// Starts hidden and without a collider; the same object is reused for later spawns.
		gameObject.SetActive (false);
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		activeTrooper = false;
		vida = true;
		ResetHeadScale ();
	}


	//Este método decide si el trooper que está por aparecer será de tipo Normal o tortuga.
	//El método RandomSpeed establece un tiempo de velocidad aleatorio que se le dictamina a cada Trooper que está por spawnear.
	public void SelectType(){
		
		if(PlayerPrefs.GetString("CurrentWeapon") == "piercing_fork_SET2"){
			SetBigHeadMode();
		}
		
		int i=2; //Aquí indico que el tipo que se nos escogió, de forma arbitraria, es 2. Para despué, dependiendo de los cambios de la varible i, decir el tipo de trooper que será el nuevo spawn.
		
		if(GameManager.Instance.wave >= 2)
		{ //cuando estoy en oleada 2 o más
			i = Random.Range (0,10); //Selecciona un número del 0 al 9. Aquí decido si el tipo de Trooper siguiente será de Tipo Normal o Tipo Tanque.
			//Si i es mayor a 1 el tipo de trooper será Normal
			//si i es menor o igual a 1 el tipo del trooper será Tanque.
		}

		// Draws speed from whatever minSpeed and maxSpeed hold at this moment.
		RandomSpeed (minSpeed, maxSpeed);
	
		if (i > 1){ //para oleada 2 en adelante hay 80% de chance de normal y para oleada 1 siempre cuando no son tanques
			myType = Enemytype.Normal;
			timeToSwipe = 2f;
			caparazon.SetActive(false);

			// Animator speed is 0.5 times the move speed; for example, speed 3 gives 1.5, so the
			// walk cycle scales with the movement.
			gameObject.GetComponent<Animator>().speed = 0.5f;
			gameObject.GetComponent<Animator>().speed = gameObject.GetComponent<Animator>().speed*speed;

		}else if (i <= 1){ //en caso de que no sea normal, será Tanque
			myType = Enemytype.Tank;
			vida=true;
			timeToSwipe = 2f;
			caparazon.SetActive(true);
		}




	}
	public void ReStart(){
		_imDead = false;
		_attackNow = false;
		// Re-enables the collider that Start, killMe and forceKill turn off.
		GetComponent<BoxCollider> ().enabled = true;
		readyAttack = false;
		teleporting = false;
		// Stops any teleport rotation still repeating from this object's earlier use.
		CancelInvoke("teleportClockwise");
		CancelInvoke("teleportCounterClockwise");
		modeloGato.SetActive (false);
		// For 0.25 s readyAttack stays false: Normal and Teleport move at hiSpeed, Tank stands
		// still, and touches are ignored.
		StartCoroutine (waitTime ());
		transform.position = origPos;
		transform.rotation = origRot ;
	}

	// Update is called once per frame
	void Update () {
		if (!GameManager.Instance.makiDeath) {
			if (!_imDead) {
				switch (myType) {
				case Enemytype.Normal:
					NormalMovement ();
					break;
				case Enemytype.Teleport:
					TeleportMovement ();
					break;
				case Enemytype.Tank:
					TankMovement ();
					break;
				default:
					break;
				}
			}
		} else {

			// Freezes the animation once Maki is dead; no movement branch runs either.
			GetComponent<Animator>().speed = 0F;
		}
	}

	void TankMovement(){
		if (!readyAttack) {

		}

		if(readyAttack){
			// A Tank moves at half of its speed.
			transform.Translate(transform.right * speed * 0.5f * Time.deltaTime,Space.World);
			// A touch on this object registers it with SwipeManager as the swipe target.
			if( InputManager.Instance.touching3D(gameObject)){
				SwipeManager.Instance.setSwipeObject(gameObject);
			}
		}
	}

	void NormalMovement(){
		if(!readyAttack){
			transform.Translate(transform.right * hiSpeed * Time.deltaTime,Space.World);
		}
		
		if(readyAttack){
			transform.Translate(transform.right * speed * Time.deltaTime,Space.World);
			if( InputManager.Instance.touching3D(gameObject)){
				SwipeManager.Instance.setSwipeObject(gameObject);
			}
		}
	}
	
	void TeleportMovement(){
		if(!readyAttack){
			transform.Translate(transform.right * hiSpeed * Time.deltaTime,Space.World);
		}
		
		if(readyAttack){
			// j is drawn every frame, but only the first draw after readyAttack matters, since
			// teleporting then blocks both branches.
			int j = Random.Range(0, 2);
			
			if(!teleporting && j==0){
				// After 0.3 s, and then every second, the enemy jumps 50 degrees around Maki on
				// the vertical axis; ReStart cancels this.
				InvokeRepeating("teleportClockwise",0.3f,1.0f);
				teleporting = true;
			}
			else if(!teleporting && j==1){
				InvokeRepeating("teleportCounterClockwise",0.3f,1);
				teleporting = true;
			}
			
			transform.Translate(transform.right * speed * Time.deltaTime,Space.World);
			if( InputManager.Instance.touching3D(gameObject)){
				Debug.Log("touched");
				SwipeManager.Instance.setSwipeObject(gameObject);
			}
		}
	}
	
	void teleportClockwise(){
		transform.RotateAround(maki.transform.position, Vector3.up, 50);
	}
	
	void teleportCounterClockwise(){
		transform.RotateAround(maki.transform.position, -Vector3.up, 50);
	}

	IEnumerator waitTime(){
		yield return new WaitForSeconds (0.25f);
		readyAttack = true;
		modeloGato.SetActive (true);
	}

	
	public void Attack(){
		// The first call while readyAttack is true plays Ataque; any later call while still ready
		// kills Maki.
		if(readyAttack && !_attackNow){
			gameObject.GetComponent<Animator>().Play("Ataque",0,0);
			_attackNow = true;
		}else if(readyAttack && _attackNow){
			GameManager.Instance.KillMaki();
		}
	}
	
	public void killMe(){

		// A Tank's first hit only cuts its shell and returns, so nothing is counted; the next hit
		// kills it.
		if(myType == Enemytype.Tank && vida==true){
			vida = false;
			caparazon.GetComponent<ArmorDeath>().CutArmor();
			SoundFXManager.Instance.CutTortuga();
			return;
		}

		GameManager.Instance.mKillCount++;
		gameObject.GetComponent<Animator> ().Play ("Muerte", 0, 0);
		_imDead = true;
		readyAttack = false;
		// Stops waitTime, so a kill within the first 0.25 s does not set readyAttack back to true.
		StopAllCoroutines ();
		GetComponent<BoxCollider> ().enabled = false;
		checkArma ();
		Invoke ("DeactiveMe", 0.6f);
		if(myType == Enemytype.Tank){
			GameManager.Instance.incrementaTortuga();
		}else{
			GameManager.Instance.incrementaMinion();
		}
	}
	
	public void forceKill(){
		// Unlike killMe, this skips the Tank shell and is guarded by _imDead, so repeated calls
		// count the kill once.
		if (!_imDead) {
			gameObject.GetComponent<Animator> ().Play ("Muerte", 0, 0);
			_imDead = true;
			readyAttack = false;
			StopAllCoroutines ();
			GetComponent<BoxCollider> ().enabled = false;
			checkArma ();
			Invoke ("DeactiveMe", 0.6f);
			GameManager.Instance.mKillCount++;
			if (myType == Enemytype.Tank) {
				GameManager.Instance.incrementaTortuga ();
			} else {
				GameManager.Instance.incrementaMinion ();
			}
		} 
	}

	/// <summary>
	/// Picks the death variant from the stored weapon name; every branch calls MinionDeathHit at
	/// spawnParticleDeath.
	/// </summary>
	void checkArma(){
		string currWeapon = PlayerPrefs.GetString("CurrentWeapon");
		if(currWeapon == "slash_TempuraTransform_SET2"){
			tempura.SetActive (true);
			modeloGato.SetActive(false);
			CancelInvoke ("DeactiveMe");
			Invoke("DeactiveMe", 0.7f);
			EffectsManager.Instance.MinionDeathHit(spawnParticleDeath.gameObject);
		}else if(currWeapon == "blunt_fishTransform_SET2"){
			pescado.SetActive (true);
			modeloGato.SetActive(false);
			CancelInvoke ("DeactiveMe");
			Invoke("DeactiveMe", 0.7f);
			EffectsManager.Instance.MinionDeathHit(spawnParticleDeath.gameObject);
		}else if(currWeapon == "piercing_takoyakiTransform_SET2"){
			takoyaki.SetActive (true);
			modeloGato.SetActive(false);
			CancelInvoke ("DeactiveMe");
			Invoke("DeactiveMe", 0.7f);
			EffectsManager.Instance.MinionDeathHit(spawnParticleDeath.gameObject);
		}else if(currWeapon == "blunt_iceHammer_SET2"){
			// Ice keeps the cat model and freezes the animator, leaving the ice cube on until
			// DeactiveMe.
			GetComponent<Animator>().speed = 0f;
			cuboHielo.SetActive (true);
			EffectsManager.Instance.MinionDeathHit(spawnParticleDeath.gameObject);
			print ("Hielo!");
		}else if(currWeapon == "blunt_ragdoll_SET2"){
			ragdoll.SetActive (true);
			modeloGato.SetActive(false);
			CancelInvoke ("DeactiveMe");
			Invoke("DeactiveMe", 0.7f);
			EffectsManager.Instance.MinionDeathHit(spawnParticleDeath.gameObject);
		}else if (currWeapon == "slash_fireSword_SET3") {
			// AshFire swaps the cat model for ash 0.6 s after the kill.
			Invoke("AshFire", 0.6f);
			EffectsManager.Instance.MinionDeathHit(spawnParticleDeath.gameObject);
		} else {
			EffectsManager.Instance.MinionDeathHit(spawnParticleDeath.gameObject);
		}
	}
	void AshFire(){
		modeloGato.SetActive(false);
		ash.SetActive(true);
		CancelInvoke ("DeactiveMe");
		Invoke ("DeactiveMe", 0.7f);
	}

	void DeactiveMe(){
		// Hides every death variant and shows the cat model again, so the reused object comes back
		// plain on its next spawn.
		cuboHielo.SetActive (false);
		ragdoll.SetActive (false);
		pescado.SetActive (false);
		takoyaki.SetActive (false);
		tempura.SetActive (false);
		ash.SetActive (false);
		modeloGato.SetActive(true);
		gameObject.SetActive (false);
	}

	void RandomSpeed(float _minSpeed, float _maxSpeed){
		// The float Range can return either end; with the spawner's defaults (maxSpeed 3, minSpeed
		// 1), speed falls between 1 and 3.
		speed = Random.Range (_minSpeed, _maxSpeed);
	}
	/// <summary>
	/// Undoes big-head mode; SelectType only ever sets the large scale, so this call in Start is
	/// the only reset.
	/// </summary>
	void ResetHeadScale(){
		head.transform.localScale = new Vector3 (1, 1, 1);
	}
	void SetBigHeadMode(){
		head.transform.localScale = new Vector3 (2, 2, 2);
	}
}
