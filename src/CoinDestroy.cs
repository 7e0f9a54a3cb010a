using UnityEngine;

public class CoinDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Coins that fall below y -3.5 are destroyed.
		if (transform.position.y < -3.5f) {
			Object.Destroy(gameObject);
		}
	}
}
