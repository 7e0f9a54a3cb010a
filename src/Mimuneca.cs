/*
 * Holds a single inspector GameObject field, mano; both update methods are empty.
 */
using UnityEngine;

public class Mimuneca : MonoBehaviour {

	public GameObject mano;

	void Start () {
	
	}

	void Update () {
	
	}
}
