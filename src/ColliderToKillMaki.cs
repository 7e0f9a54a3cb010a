using UnityEngine;

public class ColliderToKillMaki : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only colliders tagged Trooper react. They must carry a Trooper component.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if (other.tag == "Trooper") {
			other.GetComponent<Trooper> ().Attack ();
		}
	}
}
