/*
 * Runs a spinning enemy that pays out coins when slashed. Each activation resets speed, scale,
 * model and collider, draws a coin budget and a self-destruct delay, and starts a shake tween.
 * SlashMe spends one coin per hit and may reverse or speed up the spin. killMe is reached either
 * from the timer or from an empty budget; it plays the death effect and deactivates the object one
 * second later.
 */
using UnityEngine;
using DG.Tweening;

public class Happosai : MonoBehaviour {

	public float speed;
	public GameObject modeloHappo;
	public GameObject deathParticle;
	public GameObject coin, coin2, coin3;
	public GameObject head;
	int maxCoins;
	Tween myTween;
	int timetoKill;

	BoxCollider myCol;
	Quaternion origRot;
	bool dead;

	void Awake(){
		myCol = GetComponent<BoxCollider> ();
		origRot = modeloHappo.transform.localRotation;
		// In Awake, since a first activation runs OnEnable, and its big head, before Start.
		ResetHeadScale();
	}

	void Start () {
	}

	void OnEnable(){
        if (PlayerPrefs.GetString ("CurrentWeapon") == "piercing_fork_SET2") {
            SetBigHeadMode();
		}

		dead = false;
		// Clears timers left over from a previous life, such as a pending killMe or DeactiveMe.
		CancelInvoke ();
		speed = 2f;
		// Integer Random.Range excludes the upper bound, so the budget is 10 or 11 and timetoKill
		// is 7 to 15 seconds.
		maxCoins = Random.Range (10, 12);

		transform.localScale = new Vector3 (1, 1, 1);
		modeloHappo.transform.localRotation = origRot;
		deathParticle.SetActive (false);
		modeloHappo.SetActive (true);
		Invoke ("StartTween", 0.1f);

		timetoKill = Random.Range(7,16);
		Invoke ("killMe", timetoKill);
		myCol.enabled = true;
	}

	void StartTween(){
		myTween = modeloHappo.transform.DOShakeScale (0.4f, 0.8f, 10, 90);
	}

	void Update () {
		transform.Rotate(new Vector3(0f, speed*30 * Time.deltaTime, 0f));
	}

	public void SlashMe(){
		SoundFXManager.Instance.PlayMoneda ();

		GameManager.Instance.numMoneda++;
		maxCoins--;

		if (maxCoins <= 0) {
			killMe ();
		} else {
			// One draw in ten reverses the spin and turns the model 180 degrees. Speed then grows
			// by 10% and is clamped to ±5, e.g. 2 becomes 2.2 (66 degrees per second).
			int ranRevert = Random.Range (0, 10);
			if (ranRevert == 0) {
				speed = -speed;
				modeloHappo.transform.localEulerAngles = new Vector3(0f, modeloHappo.transform.localEulerAngles.y + 180, 0f);
			}
			speed *= 1.1f;
			if (speed < -5) {
				speed = -5;
			} else if (speed > 5) {
				speed = 5;
			}

			if (myTween.IsActive ()) {
				myTween.Restart (true);
			} else {
				myTween = modeloHappo.transform.DOShakeScale (0.4f, 0.8f, 10, 90);
			}

			// The first inactive coin of the three is shown; if all three are already active, no
			// coin appears for this hit.
			if (!coin.activeSelf) {
				coin.SetActive (true);
			} else if (!coin2.activeSelf) {
				coin2.SetActive (true);
			} else if (!coin3.activeSelf) {
				coin3.SetActive (true);
			}
		}
	}

	public void killMe(){
		// The dead flag makes killMe run once per life, whether it is reached from the timer or
		// from SlashMe.
		if (!dead) {
			speed = 0;
			modeloHappo.SetActive (false);
			deathParticle.SetActive (true);
			myCol.enabled = false;
			dead = true;
			Invoke ("DeactiveMe", 1f);
		}
	}

	void DeactiveMe ()
	{
		gameObject.SetActive (false);
	}

	void ResetHeadScale ()
	{
        print("ResetScale");

		head.transform.localScale = new Vector3 (1, 1, 1);
	}

	void SetBigHeadMode ()
	{
        print("BigHead");

		head.transform.localScale = new Vector3 (2, 2, 2);
	}
}
