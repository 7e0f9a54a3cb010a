/*
 * Closes the settings panel by playing a button sound, showing the menu object again and hiding
 * its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUI : MonoBehaviour {

	public GameObject MenuUI;

	public void CloseSettings(){
		SoundFXManager.Instance.PlayButton ();
		this.MenuUI.SetActive(true);
		this.gameObject.SetActive (false);
	}

	public void ClickMusic(){

	}

	public void ClickSFX(){
	}


	public void ClickPurchases(){
	}

	public void ClickCreditos(){

	}
}
