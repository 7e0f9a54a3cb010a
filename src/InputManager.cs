using UnityEngine;

public class InputManager : MonoBehaviour {

	public static InputManager Instance { get; private set; }

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Whether the first touch is on obj: its ray from the main camera hits obj first.
	/// </summary>
	public bool touching3D (GameObject obj) {
		if (Input.touchCount == 0) {
			return false;
		}
		Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
		RaycastHit hit;
		return Physics.Raycast (ray, out hit) && hit.collider.gameObject == obj;
	}
}
