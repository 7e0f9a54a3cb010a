using UnityEngine;

/// <summary>
/// An arrow of the arrow waves; a swipe cuts it.
/// </summary>
public class Obstacle : MonoBehaviour {

	public bool imDead;

	public void playDeath () {
		imDead = true;
		gameObject.SetActive (false);
	}
}
