using UnityEngine;

public class SpawnSpot : MonoBehaviour {
	/// <summary>
	/// Marks whether a spawn spot is taken; Start only sets it to false.
	/// </summary>
	public bool ocupado;

	// Use this for initialization
	void Start () {
		ocupado = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
