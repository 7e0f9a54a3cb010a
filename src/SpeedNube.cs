using UnityEngine;

public class SpeedNube : MonoBehaviour {
	float speedX;
	public float limitXRight;
	public float spawnPointX;
	// Use this for initialization
	void Start () {
		// Integer overload with exclusive max, so speed is a whole number from 1 to 9.
		speedX = Random.Range (1, 10);
	}

	// Update is called once per frame
	void Update () {
		transform.Translate (speedX * Time.deltaTime, 0, 0);

		if (transform.position.x > limitXRight) {
			restartNube ();
		}
	}

	void restartNube(){
		// Only x resets; the cloud keeps its height and depth.
		transform.position = new Vector3 (spawnPointX, transform.position.y, transform.position.z);
		speedX = Random.Range (1, 10);
	}
}
