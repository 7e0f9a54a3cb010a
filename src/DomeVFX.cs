using UnityEngine;

public class DomeVFX : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Switches this object off; nothing in this class calls it.
	/// </summary>
	void ApagaVFX(){
		gameObject.SetActive(false);
	}
}
