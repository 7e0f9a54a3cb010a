/*
 * Shakes the attached Camera's position through DOTween, using duration and strength.
 */
using UnityEngine;
using DG.Tweening;

public class ShakeCamera : MonoBehaviour {

	public float duration = 0.3f;
	public float strength = 0.3f;

	public void Shake () {
		GetComponent<Camera> ().DOShakePosition (duration, strength, 10, 90);
	}
}
