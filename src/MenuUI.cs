/*
 * Opens customization on every Start after the first, since FirstTime is set to 1 after being
 * checked, and forwards the start and settings buttons.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour {

	public GameObject customization;

	public GameObject settingsUI;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("FirstTime") == 1) {
			customization.SetActive (true);
		}
		PlayerPrefs.SetInt ("FirstTime", 1);
	}

	public void StartGameButton(){
		GameManager.Instance.StartGame ();
		UIManager.Instance.InGameUI ();
	}
	public void SettingButton(){
		settingsUI.SetActive (true);
	}
}
