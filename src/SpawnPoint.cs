/*
 * Finds the neighbouring spawn point in one of eight directions along this point's own axes. Each
 * finder casts a ray 100 units long and skips this object's collider. It returns the first hit
 * tagged SpawnPoint, or null when there is none. SpawnObstacleTest chains these calls to build a
 * line of points.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public GameObject findNextRight() {
		RaycastHit[] hits;
		// RaycastAll does not sort hits by distance. The point returned is the first one in the
		// array, which may not be the closest.
		hits = Physics.RaycastAll(transform.position, transform.right, 100);
		for (int i = 0; i < hits.Length; i++) {
			// The point's own collider is passed over in case the ray reports it.
			if(hits[i].collider.gameObject != this.gameObject) {
				if (hits[i].collider.tag == "SpawnPoint")
				{
					return hits[i].collider.gameObject;
				}
			}
		}
		return null;
	}
	public GameObject findNextLeft() {
        RaycastHit[] hits;
        // Left is the negated right axis. findNextDown likewise negates up.
        hits = Physics.RaycastAll(transform.position, -transform.right, 100);
		for (int i = 0; i < hits.Length; i++) {
			if(hits[i].collider.gameObject != this.gameObject) {
				if (hits[i].collider.tag == "SpawnPoint")
				{
					return hits[i].collider.gameObject;
				}
			}
		}
		return null;
	}

	public GameObject findNextUp() {
        RaycastHit[] hits;
        hits = Physics.RaycastAll(transform.position, transform.up, 100);
		for (int i = 0; i < hits.Length; i++) {
			if(hits[i].collider.gameObject != this.gameObject) {
				if (hits[i].collider.tag == "SpawnPoint")
				{
					return hits[i].collider.gameObject;
				}
			}
		}
		return null;
	}

	public GameObject findNextDown() {
        RaycastHit[] hits;

        hits = Physics.RaycastAll(transform.position, -transform.up, 100);
		for (int i = 0; i < hits.Length; i++) {
			if(hits[i].collider.gameObject != this.gameObject) {
				if (hits[i].collider.tag == "SpawnPoint")
				{
					Debug.Log ("Encontre objecto");
					return hits[i].collider.gameObject;
				}
			}
		}
		Debug.Log ("No encontre nada");
		return null;
	}

	public GameObject findNextRightDown() {
        RaycastHit[] hits;

        // Diagonals add two unit axes, giving a ray at 45 degrees between them in the point's
        // local plane, here right and down.
        hits = Physics.RaycastAll(transform.position, -transform.up + transform.right, 100);
		for (int i = 0; i < hits.Length; i++) {
			if(hits[i].collider.gameObject != this.gameObject) {
				if (hits[i].collider.tag == "SpawnPoint")
				{
					return hits[i].collider.gameObject;
				}
			}
		}
		return null;
	}

	public GameObject findNextLeftDown() {
        RaycastHit[] hits;

		// Both axes are negated here, so the ray aims left and down.
		hits = Physics.RaycastAll(transform.position, -transform.up - transform.right, 100);
		for (int i = 0; i < hits.Length; i++) {
			if(hits[i].collider.gameObject != this.gameObject) {
				if (hits[i].collider.tag == "SpawnPoint")
				{
					Debug.Log ("Encontre objecto");
					return hits[i].collider.gameObject;
				}
			}
		}
		Debug.Log ("No encontre nada");
		return null;
	}
	
	public GameObject findNextLeftUp() {
        RaycastHit[] hits;

		// Up minus right aims up and to the left.
		hits = Physics.RaycastAll(transform.position, transform.up - transform.right, 100);
		for (int i = 0; i < hits.Length; i++) {
			if(hits[i].collider.gameObject != this.gameObject) {
				if (hits[i].collider.tag == "SpawnPoint")
				{
					return hits[i].collider.gameObject;
				}
			}
		}
		return null;
	}

	public GameObject findNextRightUp() {
        RaycastHit[] hits;

        // Up plus right aims up and to the right.
        hits = Physics.RaycastAll(transform.position, transform.up + transform.right, 100);
		for (int i = 0; i < hits.Length; i++) {
			if(hits[i].collider.gameObject != this.gameObject) {
				if (hits[i].collider.tag == "SpawnPoint")
				{
					return hits[i].collider.gameObject;
				}
			}
		}
		return null;
	}
}
