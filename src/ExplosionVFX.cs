/*
 * Explosion group that starts inactive. Each enable turns on its direct children, plays the impact
 * sound and turns itself off after 1.5 s; disabling turns the children off again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionVFX : MonoBehaviour {

	List<GameObject> myChilds;
	// Use this for initialization

	void Awake(){
		myChilds = new List<GameObject>();
		foreach(Transform child in transform){
			myChilds.Add(child.gameObject);
		}
		gameObject.SetActive(false);
	}

	void OnEnable(){
		foreach (GameObject child in myChilds) {
			child.SetActive(true);
		}
		Invoke("Apaga",1.5f);
		SoundFXManager.Instance.PlayImpact();

			
	}

	void Apaga () {
		gameObject.SetActive(false);
	}

	void OnDisable () {		
		foreach (GameObject child in myChilds) {
			child.SetActive(false);
		}
	}
}
