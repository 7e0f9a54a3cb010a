/*
 * Drives the enemy in the swipe tutorial: it walks right until swiped, then plays its death
 * animation. It then hands control back to Tutorial so normal play can start.
 */
using UnityEngine;

public class TrooperTutorial : MonoBehaviour {
	Animator myAnim;
	BoxCollider myCollider;
	public Tutorial tut;
	public float speed;
	private bool death;
	public GameObject swipeAnim;
	public GameObject swipeMessage;
	public GameObject modeloGato;
	private bool readyAttack;

	void Awake(){
		myAnim = GetComponent<Animator> ();
		myCollider = gameObject.GetComponent<BoxCollider> ();
		speed = 2.5f;

		death = false;

	}

	void OnEnable(){
		modeloGato.SetActive (false);
		readyAttack = false;
		myCollider.enabled = false;

		// The model appears after 0.25 seconds but the collider only after 1.5, so the enemy
		// cannot be swiped during its first 1.5 seconds.
		Invoke ("EnableSwipe", 1.5f);
		Invoke ("EnableMove", 0.25f);
	}

	void EnableMove (){
		
		modeloGato.SetActive (true);
		readyAttack = true;

	}

	void EnableSwipe (){
		myCollider.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!death){
			NormalMovement ();
		}
	}

	void NormalMovement(){
		readyAttack = true;
		transform.Translate (transform.right * speed * Time.deltaTime, Space.World);
	}

	public GameObject myDeathParticle;
	public GameObject spawnParticleDeath;

	public void killMe(){
		swipeAnim.SetActive (false);
		swipeMessage.SetActive (false);

		tut.UnFreeze ();

		GameManager.Instance.mKillCount ++;

		gameObject.GetComponent<Animator> ().Play ("Muerte", 0, 0f);
		// Setting death stops Update from moving the enemy, and disabling the collider keeps a
		// second swipe from calling killMe again.
		death = true;


		StopAllCoroutines ();

		gameObject.GetComponent<BoxCollider> ().enabled = false;

		Invoke ("DeactiveMe", 0.7f);
        
    }

	void DeactiveMe(){
		myDeathParticle.SetActive (true);
		// Detaching the particle effect lets it survive the Destroy below.
		myDeathParticle.transform.parent = null;

		SoundFXManager.Instance.EnemyDeath ();


		tut.NormalGame ();
		Destroy (gameObject);

	}

}
