/*
 * Drives one reusable teleporting enemy. Each activation picks a jump count and a kill delay, then
 * loops Salta, EnemyIdle and EsperaSalto through Invoke timers, hopping between move points until
 * the count runs out. ReadyToKill then tints the material red and strikes Maki after the delay,
 * unless killMe first cancels every pending Invoke, shows the death particles and disables the
 * object 0.6 s later. The collider is enabled only while the models are shown.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class HoudiniTrooper : MonoBehaviour {

	public List<Transform> movePoints;

	int numberJumps;
	float timeToKill;
	BoxCollider myCol;
	public GameObject maki;
	public GameObject head;
	Animator myAnim;
	public GameObject vfxDesaparece;
	Animator vfxAnimator;
	Quaternion rotVFX;
	bool firstSalto;
	public GameObject modelo1;
	public GameObject modelo2;
	public GameObject particleDeath;
	public Material myMaterial;
	bool dead;

	void Awake(){
		myCol = GetComponent<BoxCollider> ();
		myAnim = GetComponent<Animator> ();
		// Freezes the animator on the first frame of Pose, so the enemy holds still until
		// ReadyToKill sets the speed to 1.
		myAnim.Play ("Pose",0,0);
		myAnim.speed = 0;
		vfxAnimator = vfxDesaparece.GetComponent<Animator> ();
		rotVFX = vfxDesaparece.transform.rotation;
		// In Awake, since a first activation runs OnEnable, and its big head, before Start.
		ResetHeadScale ();
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Runs on every activation, so each spawn resets the state and starts a new hop loop.
	/// </summary>
	void OnEnable(){

		if (PlayerPrefs.GetString ("CurrentWeapon") == "piercing_fork_SET2") {
			SetBigHeadMode ();
		}

		dead = false;
		myCol.enabled = false;
		particleDeath.SetActive (false);
		// The integer Range excludes its top, so this gives 3 to 7 jumps; for example, 3 gives
		// three appearances, and the last of them turns into the attack.
		numberJumps = Random.Range (3, 8);
		timeToKill = Random.Range (2f, 3f);
		firstSalto = true;
		vfxDesaparece.SetActive (true);
		// A red tint still running from a strike that a kill cut short would paint over the white.
		myMaterial.DOKill ();
		myMaterial.color = Color.white;
		Salta();
	}
	void Salta(){
		myAnim.Play ("Pose",0,0);
		myAnim.speed = 0;
		int i = Random.Range (0, movePoints.Count);
		// Rerolls until the chosen point differs from the current position, so every hop moves the
		// enemy.
		while (movePoints[i].position == transform.position) {
			i = Random.Range (0, movePoints.Count);
		}
		transform.position = movePoints [i].position;
		transform.LookAt (maki.transform.position);
		vfxDesaparece.transform.position = transform.position;
		// Restores the rotation captured in Awake, so the effect keeps one orientation wherever it
		// appears.
		vfxDesaparece.transform.rotation = rotVFX;
		vfxAnimator.Play ("AppearVFX",0,0);
		Invoke ("EnemyIdle", 0.2f );
	}
	void EnemyIdle(){
		myCol.enabled = true;
		modelo1.SetActive (true);
		modelo2.SetActive (true);
		numberJumps--;
		// Counts down once per appearance; at zero the enemy stays visible and starts its attack
		// instead of hopping again.
		if (numberJumps <= 0) {
			ReadyToKill();
		} else {
			Invoke ("EsperaSalto",0.6f);
		}
	}
	void EsperaSalto(){
		myCol.enabled = false;
		modelo1.SetActive (false);
		modelo2.SetActive (false);
		vfxAnimator.Play ("VFX",0,0);
		Invoke ("Salta", 0.2f);
	}
	void ReadyToKill(){
		modelo1.SetActive (true);
		modelo2.SetActive (true);
		myCol.enabled = true;
		myAnim.Play ("CambiaPos",0,0);
		myAnim.speed = 1;
		// The red tween and the KillMaki call share timeToKill, so the colour reaches full red as
		// the strike lands.
		myMaterial.DOColor (Color.red, timeToKill);
		Invoke ("KillMaki", timeToKill);
	}

	public void killMe(){
		// The dead flag stops a second call from adding another kill; CancelInvoke stops the hop
		// loop or the pending KillMaki.
		if (!dead) {
			GameManager.Instance.mKillCount++;
			CancelInvoke ();
			dead = true;
			myCol.enabled = false;
			particleDeath.SetActive (true);
			modelo1.SetActive (false);
			modelo2.SetActive (false);
			Invoke ("DeactiveMe", 0.6f);
		}
	}
	void KillMaki(){
		myCol.enabled = false;
		GameManager.Instance.KillMaki ();
		myAnim.Play("Ataque",0,0);
		myAnim.speed = 1;
		transform.position = maki.transform.position;
	}
	void DeactiveMe(){
		SoundFXManager.Instance.EnemyDeath ();
		gameObject.SetActive (false);
		vfxDesaparece.SetActive (false);
	}

	void ResetHeadScale(){
		print ("ResetScale");
		head.transform.localScale = new Vector3 (1, 1, 1);
	}
	void SetBigHeadMode(){
		print ("BigHead");
		head.transform.localScale = new Vector3 (2, 2, 2);
	}
}
