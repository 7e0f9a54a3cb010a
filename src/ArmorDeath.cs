/*
 * Breaks a three-piece armour off its parent, then resets it. Start records the local pose of the
 * root and of each piece, and makes the three rigidbodies kinematic. CutArmor detaches the root
 * and lets physics fling the pieces. DisableMe runs 0.3 s later: it reattaches the root, restores
 * every recorded pose and deactivates the object, so the next activation starts from the original
 * layout.
 */
using UnityEngine;

public class ArmorDeath : MonoBehaviour {

	public GameObject leftArmor, rightArmor, frontArmor;
	public Rigidbody leftCol, rightCol, frontCol;
	//POSICION INCIAL
	Vector3 origPosLeft, origPosRight, origPosFront, origPos;

	//ROTACION INCIAL
	Quaternion origRotLeft, origRotRight, origRotFront, origRot;

	Transform myParent;

	void Start () {
		myParent = transform.parent;
		origPos = transform.localPosition;
		origRot = transform.localRotation;

		//SET VALUES
		origPosFront = frontArmor.transform.localPosition;
		origPosLeft = leftArmor.transform.localPosition;
		origPosRight = rightArmor.transform.localPosition;

		origRotFront = frontArmor.transform.localRotation;
		origRotLeft = leftArmor.transform.localRotation;
		origRotRight = rightArmor.transform.localRotation;

		leftCol.isKinematic = true;
		rightCol.isKinematic = true;
		frontCol.isKinematic = true;
	}

	public void CutArmor(){
		transform.parent = null;
		leftCol.isKinematic = false;
		rightCol.isKinematic = false;
		frontCol.isKinematic = false;

		// The left piece goes along its own negative right axis, the right piece along positive
		// right and the front piece along forward. Each piece also gets an upward impulse of 5.
		leftCol.AddForce (-leftArmor.transform.right * 100);
		leftCol.AddForce (Vector3.up * 5, ForceMode.Impulse);

		rightCol.AddForce (rightArmor.transform.right * 100);
		rightCol.AddForce (Vector3.up * 5, ForceMode.Impulse);

		frontCol.AddForce (frontArmor.transform.forward * 100);
		frontCol.AddForce (Vector3.up * 5, ForceMode.Impulse);

		Invoke ("DisableMe", 0.3f);
	}

	void DisableMe () {
		// The parent is restored before localPosition and localRotation are set, because those
		// values were recorded relative to myParent.
		transform.parent = myParent;
		transform.localPosition = origPos;
		transform.localRotation = origRot;

		frontArmor.transform.localPosition = origPosFront;
		leftArmor.transform.localPosition = origPosLeft;
		rightArmor.transform.localPosition = origPosRight;

		frontArmor.transform.localRotation = origRotFront;
		leftArmor.transform.localRotation = origRotLeft;
		rightArmor.transform.localRotation = origRotRight;

		leftCol.isKinematic = true;
		rightCol.isKinematic = true;
		frontCol.isKinematic = true;

		gameObject.SetActive (false);
	}

	void OnEnable(){
	}

	void Update () {
		
	}
}
