/*
 * Pops a spinning coin up once per activation. OnEnable resets its local position, detaches it and
 * tweens it 2.3 units up over 0.3 s. QuitaMoneda then reparents and hides it at 0.35 s.
 */
using UnityEngine;
using DG.Tweening;

public class Coin : MonoBehaviour {
	Vector3 origPos;
	Transform origParent;

	void Awake(){
		origPos = transform.localPosition;
		origParent = transform.parent;
	}

	void OnEnable () {
		transform.localPosition = origPos;
		transform.parent = null;
		transform.DOLocalMove (new Vector3 (transform.position.x, transform.position.y + 2.3f, transform.position.z), 0.3f);
		Invoke ("QuitaMoneda", 0.35f);
	}

	void QuitaMoneda(){
		transform.parent = origParent;
		gameObject.SetActive (false);
	}

	void Update () {
		transform.Rotate(0f, 500 * Time.deltaTime, 0f);
	}
}
