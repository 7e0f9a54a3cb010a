using UnityEngine;

/// <summary>
/// Remembers the local pose the object had when this was added; Acomodate puts it back.
/// </summary>
public class PosRot : MonoBehaviour {

	Vector3 origPos;
	Quaternion origRot;

	void Awake () {
		origPos = transform.localPosition;
		origRot = transform.localRotation;
	}

	public void Acomodate () {
		transform.localPosition = origPos;
		transform.localRotation = origRot;
	}
}
