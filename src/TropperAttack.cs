using UnityEngine;

public class TropperAttack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Trigger on the hero side that tells a soldier tagged Trooper it has arrived.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if (other.tag == "Trooper") {
			other.GetComponent<Trooper>().Attack();
		}
	}

}
