using UnityEngine;

public class BorraVaina : MonoBehaviour {

    public GameObject vaina;
	// Use this for initialization
	void Start () {

		// Checked once at Start, so a later weapon change leaves the sheath as it is.
		if (PlayerPrefs.GetString ("CurrentWeapon") == "slash_glitch_SET2") {
			Destroy (vaina);
		}

		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
