/*
 * Drives the main scene's screens through a static Instance set in Awake. MenuUI, InGameUI,
 * ResultsUI and AdUI each activate one of four root panels and deactivate the others. Start reads
 * the "Restart" preference, which ReplayButton sets to 1, to jump straight into a run, then clears
 * it. Sound and music toggles are stored with PlayerPrefsX and mirrored onto every matching
 * button's sprites. ItemComprado maps purchase codes to weapon entries in the dictionary saved
 * through Serializer. Scene changes go through Application.LoadLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;

public class UIManager : MonoBehaviour {

	public GameObject customization, settingsUI, results;

	public GameObject menu_UI, results_UI, inGame_UI, ad_UI;

	public Image addBanner;

	public Text score, coins, wave;

	public GameObject tutCamera, crossFade;
	public GameObject pausePanel, drawTouchContainer;

	public Image[] soundFxButton;
	public Image[] musicButton;

	public Sprite soundEnabled, soundEnabledPressed, soundDisabled, soundDisabledPressed,
	musicEnabled, musicEnabledPressed, musicDisabled, musicDisabledPressed;

	private InGameUI ingameScript;

	public GameObject botonPausa;

	//Trofelistos
	public GameObject trofeoShiba;
	public Material oro, plata, bronce;
	public GameObject luzTrofeo;

	//Pausa
	bool condicionGashapon;
	bool isGamePaused;

	Animator crossFadeAnim;

	bool addAvailable;

	static Dictionary<string, int> rd;

	//Ads
	public AdUI adManager;

	//Purchasses
	public GameObject restorePurchaseButton;
	public GameObject restoringPurchasesPanel;

	/// <summary>
	/// Set in Awake so other objects can reach it from their Start; if several instances exist, the
	/// last one to wake replaces the earlier ones.
	/// </summary>
	public static UIManager Instance { get; private set; }

	void Awake(){
		UIManager.Instance = this;
		// Below 1.5, for example 4:3 at 1.33, the field of view narrows to 33°; 16:9 at 1.78 keeps
		// the camera's default.
		if (Camera.main.aspect < 1.5) {
			Camera.main.fieldOfView = 33f;
		}
	}

	// Use this for initialization
	void Start () {
		isGamePaused = false;
		condicionGashapon = true;
		addAvailable = false;

		ingameScript = inGame_UI.GetComponent<InGameUI> ();
		crossFadeAnim = crossFade.GetComponent<Animator> ();

		// FirstTime is checked before it is set, so customization opens from the second Start
		// onward; GetInt returns 0 for a missing key.
		if (PlayerPrefs.GetInt ("FirstTime") == 1) {
			customization.SetActive (true);
		}
		PlayerPrefs.SetInt ("FirstTime", 1);

		int activeRestart = PlayerPrefs.GetInt ("Restart");
		// Equals 1 only after ReplayButton: the fade-out plays and a run starts without showing
		// the menu.
		if (activeRestart == 1) {
			crossFade.SetActive (true);
			crossFadeAnim.Play ("CrossFadeOutAnim",0);
			InGameUI ();
			GameManager.Instance.StartGame ();
		} else {
			MenuUI ();
			AskRating ();
		}
		// Cleared so a later load of this scene, for example through Home, shows the menu.
		PlayerPrefs.SetInt ("Restart", 0);

		//Update Settings
		if (PlayerPrefsX.GetBool ("SoundFXAvailable")) {
			foreach (Image iterate in soundFxButton) {
				iterate.sprite = soundEnabled;
				Button buttonFeedback = iterate.gameObject.GetComponent<Button> ();
				SpriteState ss;
				ss = new SpriteState ();
				ss.disabledSprite = soundEnabledPressed;
				ss.highlightedSprite = soundEnabled;
				ss.pressedSprite = soundEnabledPressed;
				buttonFeedback.spriteState = ss;
			}
		} else {
			foreach (Image iterate in soundFxButton) {
				iterate.sprite = soundDisabled;
				Button buttonFeedback = iterate.gameObject.GetComponent<Button> ();
				SpriteState ss;
				ss = new SpriteState ();
				ss.disabledSprite = soundDisabledPressed;
				ss.highlightedSprite = soundDisabled;
				ss.pressedSprite = soundDisabledPressed;
				buttonFeedback.spriteState = ss;
			}
		}

		if (PlayerPrefsX.GetBool ("MusicAvailable")) {
			foreach (Image iterate in musicButton) {
				iterate.sprite = musicEnabled;
				Button buttonFeedback = iterate.gameObject.GetComponent<Button> ();
				SpriteState ss;
				ss = new SpriteState ();
				ss.disabledSprite = musicEnabledPressed;
				ss.highlightedSprite = musicEnabled;
				ss.pressedSprite = musicEnabledPressed;
				buttonFeedback.spriteState = ss;
			}
		} else {
			foreach (Image iterate in musicButton) {
				iterate.sprite = musicDisabled;
				Button buttonFeedback = iterate.gameObject.GetComponent<Button> ();
				SpriteState ss;
				ss = new SpriteState ();
				ss.disabledSprite = musicDisabledPressed;
				ss.highlightedSprite = musicDisabled;
				ss.pressedSprite = musicDisabledPressed;
				buttonFeedback.spriteState = ss;
			}
		}
	}

	void AskRating(){
	}

	public void MenuUI () {
		menu_UI.SetActive (true);
		results_UI.SetActive (false);
		inGame_UI.SetActive (false);
		ad_UI.SetActive (false);
	}
	public void Home(){
		SoundFXManager.Instance.PlayButton ();
		Application.LoadLevel ("Fase1");
	}

	public void ResultsUI () {
		tutCamera.SetActive (false);
		// When no ad is available, the banner drops to alpha 0.08 and stops taking clicks.
		addAvailable = adManager.AddAvailable ();
		if (!addAvailable) {
			addBanner.color = new Color (addBanner.color.r, addBanner.color.g, addBanner.color.b, 0.08f);
			addBanner.GetComponent<Button>().interactable = false;
		}

		int coinGame = GameManager.Instance.GetMonedas ();
		int coinContainer = PlayerPrefs.GetInt ("Coins");
		// The stored total already includes this run's coins, so subtracting gives the split: 150
		// stored and 30 earned display "120 + 30" until MonedasFinales shows 150.
		int storageCoins = coinContainer - coinGame;

		score.text = GameManager.Instance.GetScore ().ToString();
		coins.text = storageCoins.ToString()+" + " + coinGame.ToString ();

		// Invoke runs on scaled time, so the timescale must be 1 for MonedasFinales to fire if the
		// game was paused.
		Time.timeScale = 1f;
		Invoke ("MonedasFinales", 2f);

		wave.text = GameManager.Instance.wave.ToString ();

		drawTouchContainer.SetActive (false);

		results_UI.SetActive (true);
		menu_UI.SetActive (false);
		inGame_UI.SetActive (false);
		ad_UI.SetActive (false);

		//Shiba Trofeos
		int puntos = GameManager.Instance.GetScore ();
		// Bronze starts at 200 points and is replaced by silver at 400–799 or gold at 800 and
		// above. For example, 500 sets both the Bronce and Plata flags and shows silver.
		if (puntos > 199) {
			GameObject trofeoGanado = Instantiate (trofeoShiba) as GameObject;
			MeshRenderer render = trofeoGanado.GetComponent<MeshRenderer> ();
			render.material = bronce;
			luzTrofeo.SetActive (true);
			PlayerPrefsX.SetBool ("Bronce", true);
			if (puntos >= 400 && puntos <= 799) {
				render.material = plata;
				PlayerPrefsX.SetBool ("Plata", true);
			} else if (puntos >= 800) {
				render.material = oro;
				PlayerPrefsX.SetBool ("Oro", true);
			}
		}

		// Aspects under 1.7 widen the view to 41°; 16:9 keeps its current field of view.
		if (Camera.main.aspect >= 1.7) {		
		} else {
			Camera.main.fieldOfView = 41f;
		}


	}

	//Desplegado final de las monedas ganadas
	void MonedasFinales(){
		coins.text = PlayerPrefs.GetInt ("Coins").ToString();
	}

	public void InGameUI () {
		inGame_UI.SetActive (true);
		results_UI.SetActive (false);
		menu_UI.SetActive (false);
		ad_UI.SetActive (false);
	}

	public void AdUI(){
		drawTouchContainer.SetActive (false);
		inGame_UI.SetActive (false);
		results_UI.SetActive (false);
		menu_UI.SetActive (false);
		ad_UI.SetActive (true);
	}

	public void UpdateScore(){
		ingameScript.UpdateScore ();
	}

	public void Gashapon(){
		SoundFXManager.Instance.PlayButton ();
		Application.LoadLevel ("Gashapon");
	}

	public void Store(){
		Time.timeScale = 1.0f;
	}

	public void StartGameButton(){
		// Reset first, because StartGame is delayed with Invoke, which would not fire at timescale
		// 0.
		Time.timeScale = 1.0f;
		SoundFXManager.Instance.PlayButton ();
		SoundFXManager.Instance.LowMenuMusic ();
		crossFade.SetActive (true);
		crossFadeAnim.Play ("CrossFaceAnim", 0);
		// The 1 s delay lets the fade animation play before the run starts and the fade-out
		// begins.
		Invoke ("StartGame", 1.0f);
	}

	void StartGame(){
		GameManager.Instance.StartGame ();
		Instance.InGameUI ();
		crossFadeAnim.Play ("CrossFadeOutAnim", 0);
	}

	public void SettingButton(){
		SoundFXManager.Instance.PlayButton ();
		settingsUI.SetActive (true);
	}

	public void CustomizeButton(){
		SoundFXManager.Instance.PlayButton ();
		Application.LoadLevel ("Tienda");
	}

	public void ReplayButton(){
		SoundFXManager.Instance.PlayButton ();
		Time.timeScale = 1.0f;
		// Start of this class reads the flag and skips the menu.
		PlayerPrefs.SetInt ("Restart", 1);
		Application.LoadLevel ("LoadingScreen");
	}

	public void GashaponButton(){
		SoundFXManager.Instance.PlayButton ();
	}

	public void ShowResults(){
		results.SetActive (true);
	}

	//****************
	//SETTINGS BUTTONS
	//****************

	public void MusicButton(){
		SoundFXManager.Instance.PlayButton ();
		// Toggles the stored flag, mutes or unmutes music through SoundFXManager, and swaps the
		// sprites on every music button.
		bool wasActive = PlayerPrefsX.GetBool ("MusicAvailable");
		bool selection = !wasActive;
		PlayerPrefsX.SetBool ("MusicAvailable", selection);
		if (selection) {
			SoundFXManager.Instance.RemoveMuteMusic ();
			//change to enable
			foreach (Image iterate in musicButton) {
				iterate.sprite = musicEnabled;
				Button buttonFeedback = iterate.gameObject.GetComponent<Button> ();
				SpriteState ss;
				ss = new SpriteState ();
				ss.disabledSprite = musicEnabledPressed;
				ss.highlightedSprite = musicEnabled;
				ss.pressedSprite = musicEnabledPressed;
				buttonFeedback.spriteState = ss;
			}
		} else {
			SoundFXManager.Instance.MuteMusic ();
			//change to disable
			foreach (Image iterate in musicButton) {
				iterate.sprite = musicDisabled;
				Button buttonFeedback = iterate.gameObject.GetComponent<Button> ();
				SpriteState ss;
				ss = new SpriteState ();
				ss.disabledSprite = musicDisabledPressed;
				ss.highlightedSprite = musicDisabled;
				ss.pressedSprite = musicDisabledPressed;
				buttonFeedback.spriteState = ss;
			}
		}
	}

	public void SoundFXButton(){
		bool wasActive = PlayerPrefsX.GetBool ("SoundFXAvailable");
		bool selection = !wasActive;
		PlayerPrefsX.SetBool ("SoundFXAvailable", selection);

		if (selection) {
			SoundFXManager.Instance.RemoveMuteSFX ();
			//change to enable
			foreach (Image iterate in soundFxButton) {
				iterate.sprite = soundEnabled;
				Button buttonFeedback = iterate.gameObject.GetComponent<Button> ();
				SpriteState ss;
				ss = new SpriteState ();
				ss.disabledSprite = soundEnabledPressed;
				ss.highlightedSprite = soundEnabled;
				ss.pressedSprite = soundEnabledPressed;
				buttonFeedback.spriteState = ss;
			}
		} else {
			SoundFXManager.Instance.MuteSFX ();
			//change to disable
			foreach (Image iterate in soundFxButton) {
				iterate.sprite = soundDisabled;
				Button buttonFeedback = iterate.gameObject.GetComponent<Button> ();
				SpriteState ss;
				ss = new SpriteState ();
				ss.disabledSprite = soundDisabledPressed;
				ss.highlightedSprite = soundDisabled;
				ss.pressedSprite = soundDisabledPressed;
				buttonFeedback.spriteState = ss;
			}
		}
		// Unlike MusicButton, this plays the click after the mute state has changed.
		SoundFXManager.Instance.PlayButton ();
	}

	//FIN DE SETTINGS

	public void PauseGameButton(){
		SoundFXManager.Instance.PlayButton ();
		// Pausing also stops music and disables swiping; resuming restores both. GetPauseState
		// reports the flag.
		if (!isGamePaused) {
			pausePanel.SetActive (true);
			SoundFXManager.Instance.StopMusic ();
			Time.timeScale = 0;
			SwipeManager.Instance.canSwipe = false;
		} else {
			pausePanel.SetActive (false);
			SoundFXManager.Instance.PlayMusic ();
			Time.timeScale = 1.0f;
			SwipeManager.Instance.canSwipe = true;
		}
		isGamePaused = !isGamePaused;
	}

	public void QuitarBotonPausa(){
		botonPausa.SetActive (false);
	}

	public void PonerBotonPausa(){
		botonPausa.SetActive (true);
	}


	public void AddFinished(){
		Application.LoadLevel ("Gashapon");
	}

	public void RestorePurchases(){
		// The panel is shown before the restore request starts; UnlockScreen hides it.
		LockScreen ();
		StoreManager.restorePurchase ();
	}

	public void ItemComprado(string codigo){
		Dictionary<string,Permanent> weaponDictionary = Serializer.Load<Dictionary<string,Permanent>> ();

		// Each bundle code sets its PlayerPrefsX flag and marks three specials acquired. Those
		// keys must exist in the saved dictionary, or the indexer throws KeyNotFoundException
		// before anything is saved.
		switch (codigo) {
		case "shiba.foodbundle":
			PlayerPrefsX.SetBool ("foodBundle", true);
			weaponDictionary ["slashSpecial3"].acquired = true;
			weaponDictionary ["piercingSpecial5"].acquired = true;
			weaponDictionary ["bluntSpecial3"].acquired = true;
			Serializer.Save<Dictionary<string,Permanent>> (weaponDictionary);
			AndroidMessage.Create("Thanks!","You've acquired the food weapon bundle! Eat them all!");
			break;
		case "shiba.elementalbundle":
			PlayerPrefsX.SetBool ("elementalBundle", true);
			weaponDictionary ["slashSpecial2"].acquired = true;
			weaponDictionary ["piercingSpecial1"].acquired = true;
			weaponDictionary ["bluntSpecial2"].acquired = true;
			Serializer.Save<Dictionary<string,Permanent>> (weaponDictionary);
			AndroidMessage.Create("Thanks!","You've acquired the elemental weapon bundle! Earth, Fire and Ice!");
			break;
		case "shiba.animebundle":
			PlayerPrefsX.SetBool ("animeBundle", true);
			weaponDictionary ["slashSpecial4"].acquired = true;
			weaponDictionary ["piercingSpecial4"].acquired = true;
			weaponDictionary ["bluntSpecial6"].acquired = true;
			Serializer.Save<Dictionary<string,Permanent>> (weaponDictionary);
			AndroidMessage.Create("Thanks!","You've acquired the anime weapon bundle! Notice me senpai!");
			break;
		default:
			print ("Codigo: " + codigo);
			// Any other code marks every weapon whose shopID matches it; if none match, the table
			// is saved unchanged.
			foreach (KeyValuePair<string,Permanent> iterate in weaponDictionary) {
				if (iterate.Value.shopID.Equals (codigo)) {
					iterate.Value.acquired = true;
				}
			}
			print ("Arma Restaurada: " + codigo);
			Serializer.Save<Dictionary<string,Permanent>> (weaponDictionary);
			break;
		}
		// Writes PlayerPrefs to disk so the bundle flags persist immediately.
		PlayerPrefs.Save ();
	}

	public void LockScreen(){
		restoringPurchasesPanel.SetActive (true);
	}

	public void UnlockScreen(){
		restoringPurchasesPanel.SetActive (false);
	}

	public bool GetPauseState(){
		return isGamePaused;
	}
}
