using UnityEngine;

public class Cambiadif : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each button loads its difficulty scene by name; the name must be listed in the build
	/// settings.
	/// </summary>
	public void fase1(){
		Application.LoadLevel("Dif1");
	}
	public void fase2(){
		Application.LoadLevel("Dif2");
	}
	public void fase3(){
		Application.LoadLevel("Dif3");
	}
}
