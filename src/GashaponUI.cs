/*
 * Runs a capsule-machine prize draw as a timed chain of Invoke calls: ClickGashapon starts it, and
 * each step schedules the next until StatusQuo resets the scene. The working flag is set at the
 * start and cleared only in StatusQuo, so a second draw cannot start mid-chain. GetPrize rolls the
 * reward. It either adds coins to the PlayerPrefs "Coins" total or marks a weapon acquired in the
 * serialized weapon dictionary, keeping that weapon's names for EquipWeapon. DOTween moves,
 * rotates, shakes and fades the objects between steps.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class GashaponUI : MonoBehaviour {

	/// <summary>
	/// The machine tweens to targetPos when a draw starts and back to origPos afterward; the sphere
	/// is brought forward to targetPosGash.
	/// </summary>
	public Vector3 targetPos, origPos, targetPosGash;

	public GameObject gashaponHandle, gashaponMachine, gashaponSphere;

	public SpriteRenderer SpriteFondo;

	public GameObject explosion;

	public bool working;

	public GameObject gashaponButton;

	public GameObject coinIcon, coinText;

	public GameObject equipButton, weaponLabel, returnButton;

	/// <summary>
	/// Set by GetPrize only when a weapon is won, then written to PlayerPrefs by EquipWeapon.
	/// </summary>
	string equipableName, charName;

	/// <summary>
	/// Sphere's world position at Start, restored by StatusQuo so every draw starts the sphere from
	/// the same spot.
	/// </summary>
	Vector3 gashaponStart;

	GameObject objeto;

	// Use this for initialization
	void Start () {
		working = false;
		gashaponStart = gashaponSphere.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ClickHome(){
		SoundFXManagerGashapon.Instance.PlayBoton ();
		// Restart 0 makes UIManager.Start show the menu instead of starting a run as soon as Fase1
		// loads.
		PlayerPrefs.SetInt ("Restart", 0);
		Application.LoadLevel ("Fase1");
	}

	public void ClickGashapon(){
		if (!working) {
			SoundFXManagerGashapon.Instance.PlayBoton ();
			gashaponButton.SetActive (false);
			working = true;
			gashaponMachine.transform.DOMove (targetPos, 1f).SetEase (Ease.OutExpo);
			// The delay lets the 1 s machine move finish. Timeline from the click: handle turns at
			// 1.5 s, ball released at 3.5 s, ball brought forward at 4.7 s, background fades in at
			// 5.2 s, shake at 6.5 s, prize at 8.3 s, reset at 12.3 s.
			Invoke ("GiraGash", 1.5f);
		}
	}

	void GiraGash(){
		// LocalAxisAdd adds a full turn to the current rotation, so the handle spins once per draw
		// whatever angle it starts at.
		gashaponHandle.transform.DORotate (new Vector3 (0f, 0f, 360f), 2f, RotateMode.LocalAxisAdd);
		Invoke ("TiraPelota", 2f);
		SoundFXManagerGashapon.Instance.PlayCompra ();
	}

	void TiraPelota(){
		gashaponSphere.SetActive (true);
		// Unparenting lets the sphere move independently of the machine, which tweens back to
		// origPos next.
		gashaponSphere.transform.parent = null;
		Invoke ("RegresaGash", 1.2f);
		Invoke ("PrendeFondo", 1.7f);
	}

	void PrendeFondo(){
		SpriteFondo.DOFade (0.65f, 1f);
	}

	void RegresaGash(){
		// Kinematic keeps physics from fighting the position tween; StatusQuo turns physics back
		// on.
		gashaponSphere.GetComponent<Rigidbody> ().isKinematic = true;
		gashaponSphere.transform.DOMove (targetPosGash, 1.5f).SetEase (Ease.OutExpo);
		gashaponSphere.transform.DORotate (new Vector3 (-10f, 0f, 0f), 1f, RotateMode.Fast);
		gashaponMachine.transform.DOMove (origPos, 1.5f).SetEase (Ease.OutExpo);
		Invoke ("ShakeGashapon", 1.8f);
	}

	void ShakeGashapon(){
		SoundFXManagerGashapon.Instance.PlayTension ();
		// Shake lasts 2 s with strength 0.08, 30 vibrations and randomness 90; the explosion is
		// scheduled at 1.8 s, before the shake ends.
		gashaponSphere.transform.DOShakePosition (2f, 0.08f, 30, 90, false).SetEase (Ease.OutExpo);
		Invoke ("ExplosionGashapon", 1.8f);
	}

	void ExplosionGashapon(){
		SoundFXManagerGashapon.Instance.PlayHint ();
		explosion.transform.parent = gashaponSphere.transform;
		explosion.transform.localPosition = new Vector3 (0f, 0f, -0.3f);
		explosion.SetActive (true);
		objeto = GetPrize ();
		// Only the renderer is hidden, so the sphere and its child explosion stay active while the
		// prize shows.
		gashaponSphere.GetComponent<MeshRenderer> ().enabled = false;
		Invoke ("StatusQuo", 4f);
		returnButton.SetActive (true);
	}


	//70% = 10, 20% = 25, 5% = weapon, 5% = special

	GameObject GetPrize(){
		GameObject obtenido = null;
		// Int Random.Range excludes its maximum, so number runs 1 to 100 and each band's width is
		// its chance; for example, 85 falls in 71–90 and gives the 25-coin prize.
		int number = UnityEngine.Random.Range (1, 101);
		print (number);
		if (number <= 70) {
			//monedas regulares
			obtenido = Instantiate (Resources.Load ("10monedas")) as GameObject;
			// Coins are added to the stored total rather than replacing it; CoinGetter is passed
			// only the amount just won.
			int coinContainer = PlayerPrefs.GetInt ("Coins");
			coinContainer += 10;
			PlayerPrefs.SetInt ("Coins", coinContainer);
			coinIcon.SetActive(true);
			coinText.SetActive(true);
			coinText.GetComponent<CoinGetter> ().UpdateCoins (10);
		} else if (number <= 90) {
			print ("25 monedas");
			obtenido = Instantiate (Resources.Load ("25monedas")) as GameObject;
			int coinContainer = PlayerPrefs.GetInt ("Coins");
			coinContainer += 25;
			PlayerPrefs.SetInt ("Coins", coinContainer);
			coinIcon.SetActive(true);
			coinText.SetActive(true);
			coinText.GetComponent<CoinGetter> ().UpdateCoins (25);
		} else if (number <= 95) {
			//tres armas
			print ("basica");
			// The whole weapon table is loaded, one entry is changed, and the table is saved back
			// with Serializer.
			Dictionary<string, Permanent> weaponDictionary = Serializer.Load<Dictionary<string, Permanent>> ();

			int type = UnityEngine.Random.Range (0, 3);
			string normalWeaponKey = string.Empty;

			switch (type) {
			case 0:
				normalWeaponKey = "slashing";
				break;
			case 1:
				normalWeaponKey = "piercing";
				break;
			case 2:
				normalWeaponKey = "blunt";
				break;
			}

			int level = 0;
			if (normalWeaponKey.Equals ("piercing")) {
				// Levels 1 to 7 are rerolled until the excluded level is avoided, leaving six
				// possible levels; piercing excludes 6 and the other families exclude 4.
				level = 6;
				// -- eliminar el 6, porque es el basico.
				while (level == 6) {
					level = UnityEngine.Random.Range (1, 8);
				}
			} else {
				level = 4;
				//-- eliminar el 4, porque es el basico.
				while (level == 4) {
					level = UnityEngine.Random.Range (1, 8);
				}
			}

			// Builds the dictionary key; for example, "blunt" with level 2 gives "blunt2".
			normalWeaponKey += level.ToString ();

			Permanent currentPrize = null;

			if (weaponDictionary.TryGetValue (normalWeaponKey, out currentPrize)) {
				print ("Obtiene " + currentPrize.nombre);
				obtenido = Instantiate (Resources.Load ("ArmasAcomodadas/" + currentPrize.resourceName), new Vector3 (0f, 0.5f, -6.5f), Quaternion.identity) as GameObject;
				obtenido.transform.Rotate (0f, 0f, 45f);
				obtenido.AddComponent<RotationShowcase> ();
				// Marked acquired and saved immediately, so the win persists even if the player
				// never equips it.
				weaponDictionary [normalWeaponKey].acquired = true;
				Serializer.Save<Dictionary<string, Permanent>> (weaponDictionary);
				equipButton.SetActive (true);
				equipableName = currentPrize.resourceName;
				charName = currentPrize.personaje.ToString ();
				//show label
				weaponLabel.transform.GetChild (0).GetComponent<Text> ().text = currentPrize.nombrePantalla;
				// The label appears after 4 s, the same delay at which StatusQuo runs after the
				// prize step.
				Invoke ("PrenderLabel", 4f);
			} else {
				print ("Algo salió mal, no encontró: " + normalWeaponKey);
			}
		} else if (number <= 100) {
			//arma especial
			Dictionary<string,Permanent> weaponDictionary = Serializer.Load<Dictionary<string,Permanent>> ();

			// The family is chosen first, then one of three specials in that family, so each
			// special has a 1-in-9 chance within this band.
			int type = UnityEngine.Random.Range (0, 3);
			string specialWeaponKey = string.Empty;
			int number2 = 0;

			switch (type) {
			case 0:
				//slashing
				number2 = UnityEngine.Random.Range (0, 3);
				if (number2 == 0) {
					specialWeaponKey = "slashSpecial1";
				} else if (number2 == 1) {
					specialWeaponKey = "slashSpecial5";
				} else {
					specialWeaponKey = "slashSpecial6";
				}
				break;
			case 1:
				//piercing
				number2 = UnityEngine.Random.Range (0, 3);
				if (number2 == 0) {
					specialWeaponKey = "piercingSpecial2";
				} else if (number2 == 1) {
					specialWeaponKey = "piercingSpecial3";
				} else {
					specialWeaponKey = "piercingSpecial6";
				}
				break;
			case 2:
				//blunt
				specialWeaponKey = "bluntSpecial";
				number2 = UnityEngine.Random.Range (0, 3);
				if (number2 == 0) {
					specialWeaponKey = "bluntSpecial1";
				} else if (number2 == 1) {
					specialWeaponKey = "bluntSpecial4";
				} else {
					specialWeaponKey = "bluntSpecial5";
				}
				break;
			}

			Permanent currentPrize = null;

			if (weaponDictionary.TryGetValue (specialWeaponKey, out currentPrize)) {
				print ("Obtiene " + currentPrize.nombre);
				obtenido = Instantiate (Resources.Load ("ArmasAcomodadas/" + currentPrize.resourceName),new Vector3(0f, 0.5f, -6.5f), Quaternion.identity) as GameObject;
				obtenido.transform.Rotate (0f, 0f, 45f);
				obtenido.AddComponent<RotationShowcase> ();
				weaponDictionary [specialWeaponKey].acquired = true;
				Serializer.Save<Dictionary<string,Permanent>> (weaponDictionary);
				equipButton.SetActive (true);
				equipableName = currentPrize.resourceName;
				charName = currentPrize.personaje.ToString ();
				//show label
				weaponLabel.transform.GetChild (0).GetComponent<Text> ().text = currentPrize.nombrePantalla;
				Invoke ("PrenderLabel", 4f);
				PlayerPrefs.Save ();
			} else {
				print ("Algo salió mal, no encontró: " + specialWeaponKey);
			}
		}
		return obtenido;
	}

	void PrenderLabel(){
		weaponLabel.SetActive (true);
	}

	/// <summary>
	/// equipButton is shown only after a weapon win, which sets both stored names; this stores the
	/// last won weapon and its character.
	/// </summary>
	public void EquipWeapon(){
		equipButton.transform.GetChild (0).GetComponent<Text> ().text = "Equiped";
		PlayerPrefs.SetString ("CurrentCharacter", charName);
		PlayerPrefs.SetString ("CurrentWeapon", equipableName);

	}

	void StatusQuo(){
		// The explosion is detached before the sphere is deactivated, since deactivating a parent
		// also deactivates its children.
		explosion.transform.parent = null;
		// Position is restored before reparenting; the parent setter keeps the world position, so
		// the sphere sits back at its start inside the machine.
		gashaponSphere.transform.position = gashaponStart;
		gashaponSphere.transform.parent = gashaponMachine.transform;
		gashaponSphere.GetComponent<Rigidbody> ().isKinematic = false;
		gashaponSphere.GetComponent<MeshRenderer> ().enabled = true;
		gashaponSphere.SetActive (false);
		// Fades the background out over 0.5 s, undoing PrendeFondo's 0.65 alpha.
		SpriteFondo.DOFade (0f, 0.5f);
		working = false;
	}
}
