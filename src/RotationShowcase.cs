using UnityEngine;

/// <summary>
/// Spins a shown weapon about the vertical axis.
/// </summary>
public class RotationShowcase : MonoBehaviour {

	public float speed = 60f;

	void Update () {
		transform.Rotate (new Vector3 (0f, speed * Time.deltaTime, 0f), Space.World);
	}
}
