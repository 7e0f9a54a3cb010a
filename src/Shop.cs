/*
 * Runs the shop scene: it loads or builds a catalog of weapons, turns each entry into a button
 * under one of three character containers, and lets the player preview, buy and equip weapons or
 * buy coin packs and weapon bundles. Weapons cost either in-game coins, taken from the Coins
 * player pref, or real money through the Android in-app purchase manager, whose confirmation comes
 * back through ItemBought. Both tabs share one selection button, item tag and 3D preview slot.
 * currentItemKey holds a catalog key on the weapons tab but a store product ID on the store tab,
 * so SelectionButtonPressed checks the active panel before using it. Ownership is kept in each
 * entry's acquired flag and saved with Serializer, while the equipped weapon and character are
 * kept in PlayerPrefs as CurrentWeapon and CurrentCharacter.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it points at the Shop that woke last.
	/// </summary>
	public static Shop instance;

	public GameObject button;
	/// <summary>
	/// Catalog keyed by item key such as "slashing4". Each entry's acquired flag is the ownership
	/// state that gets serialized.
	/// </summary>
	private Dictionary<string, Permanent> permanentList;
	public Image imagenObjeto;
	/// <summary>
	/// Child 0 holds the coin price text and child 1 holds the label ("Equip", "Equipped", "Buy" or
	/// a store price). Every method below clears or fills these two children by index.
	/// </summary>
	public GameObject selectionButton;
	public GameObject itemTag;
	private Store tiendaManager;
	/// <summary>
	/// The 3D model currently on display. Each preview path destroys it before spawning a new one,
	/// so at most one exists at a time.
	/// </summary>
	private GameObject shownObject;
	/// <summary>
	/// On the weapons tab this is a permanentList key, set by BotonPresionadoDeLista. On the store
	/// tab it is a product ID, set by PackageSelectionButton. The tab loaders reset it to empty.
	/// </summary>
	private string currentItemKey = System.String.Empty;
	/// <summary>
	/// Button of the weapon last clicked in the list. It receives the equipped marker when that
	/// weapon is equipped or bought.
	/// </summary>
	private GameObject currentItemObject;
	/// <summary>
	/// Button that currently shows the equipped marker. ShowList sets it from CurrentWeapon, and
	/// each equip moves the marker from this button to currentItemObject.
	/// </summary>
	private GameObject lastCurrentItemObject;
	/// <summary>
	/// Maps each entry's nombre to its icon Image, so that store results can un-darken icons
	/// without searching the button hierarchy.
	/// </summary>
	private Dictionary<string, Image> panelesList;

	/// <summary>
	/// Where weapon previews appear. PackageSelectionButton moves its packs to (4, 0, -2) after
	/// spawning them here.
	/// </summary>
	private Vector3 spawnPosition = new Vector3(3f, .8f,-5f);

	public GameObject hintSinTienda;
	public GameObject hintRealizandoCompra;
	public Text shopInfo;

	public Sprite bananaSprite;
	public Sprite avocadoSprite;
	public Sprite tunaSprite;

	public Transform containerBanana;
	public Transform containerAvocado;
	public Transform containerTuna;

	public GameObject coinIcon;
	public CoinGetter coinShow;

	/// <summary>
	/// Set to true once FillListWithStore has applied store ownership to the catalog.
	/// </summary>
	private bool filledList;

	public GameObject weaponsPanel;
	public GameObject storePanel;

	public Button weaponButton;
	public Button storeButton;

	public GameObject waitPanel;

	public GameObject directionalLight;

	/// <summary>
	/// Also forces a 75 degree field of view on screens narrower than 1.7:1. For example, 4:3
	/// (1.33) gets 75, while 16:9 (1.78) keeps the camera's own value.
	/// </summary>
	void Awake()
	{
		instance = this;

		//Version for Bigger-than-iPad.
		if(Camera.main.aspect >= 1.7) {
			//Do nothing;
		} else {
			Camera.main.fieldOfView = 75f;
		}
	}

	/// <summary>
	/// Restores normal time in case the previous scene left the game paused. panelesList has to
	/// exist before FillList or ShowList runs, because both paths add every button's icon to it.
	/// </summary>
	void Start () 
	{
		Time.timeScale = 1;
		tiendaManager = GetComponent<Store> ();
		permanentList = Serializer.Load<Dictionary<string, Permanent>> ();
		panelesList = new Dictionary<string, Image> ();

		// No save file yet: FillList builds the default catalog, shows it and saves it, so the
		// next visit takes the ShowList branch instead.
		if (permanentList == null) {
			FillList();
		} else {
			ShowList();
		}

		// Starts the Android store 0.3 seconds after Start, once the list has been built.
		Invoke ("InitTiendaAndroid", .3f);
	}

	void InitTiendaAndroid()
	{
		StoreManagerAndroid.init ();
	}

	void Delay()
	{
		ShowList ();
	}

	/// <summary>
	/// Applies purchases recorded by the Android store to the catalog. It does nothing until the
	/// purchase manager reports a connection. The changes stay in memory until a later path calls
	/// Serializer.Save.
	/// </summary>
	public void FillListWithStore()
	{
		if (AndroidInAppPurchaseManager.instance.IsConnectd) {

			// Coin packs that the store still lists as purchased are consumed here, so the same
			// pack can be bought again.
			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.smallcoin"))
				StoreManagerAndroid.consume ("shiba.smallcoin");

			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.mediumcoinpack"))
				StoreManagerAndroid.consume ("shiba.mediumcoinpack");

			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.bigcoinpack"))
				StoreManagerAndroid.consume ("shiba.bigcoinpack");


			// A bundle marks its three weapons as owned. The keys used here must exist in
			// permanentList, or the indexer throws KeyNotFoundException.
			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.foodbundle"))
			{
				permanentList ["slashSpecial3"].acquired = true;
				permanentList ["piercingSpecial5"].acquired = true;
				permanentList ["bluntSpecial3"].acquired = true;
			}

			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.animebundle"))
			{
				permanentList ["slashSpecial4"].acquired = true;
				permanentList ["piercingSpecial4"].acquired = true;
				permanentList ["bluntSpecial6"].acquired = true;
			}

			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.elementalbundle"))
			{
				permanentList ["slashSpecial2"].acquired = true;
				permanentList ["piercingSpecial1"].acquired = true;
				permanentList ["bluntSpecial2"].acquired = true;
			}



			// For each real-money entry, either a store record of its own product ID or an
			// acquired flag set earlier (for example by a bundle just above) counts as owned. The
			// icon then turns from the black silhouette to full colour.
			foreach (KeyValuePair<string, Permanent> entry in permanentList) {
				if (entry.Value.modalidad.Equals (Permanent.Modalidad.Dinero)) {
					if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased (entry.Value.shopID) || entry.Value.acquired) {
						entry.Value.acquired = true;
						panelesList[entry.Value.nombre].color = new Color(1, 1, 1, 1);
					}
				}
			}

			filledList = true;

		}
	}

	/// <summary>
	/// Creates one list button per catalog entry. panelesList.Add throws if a nombre is already
	/// present, so every nombre must be unique and this method runs once per fresh panelesList.
	/// </summary>
	public void ShowList()
	{
		GameObject elemento;

		foreach (KeyValuePair<string, Permanent> entry in permanentList) {

			elemento = Instantiate (button) as GameObject;
			// The item key is kept as hidden text on child 0. The click listener reads it back
			// from there to know which entry the button stands for.
			elemento.transform.GetChild(0).GetComponent<Text>().text = entry.Key;
			elemento.transform.GetChild(0).GetComponent<Text>().enabled = false;
			elemento.transform.GetChild(1).GetComponent<Text>().text = entry.Value.personaje.ToString();
			elemento.transform.GetChild(1).GetComponent<Text>().enabled = false;
			// Any character other than Banana or Avocado falls into the Tuna container and gets
			// its sprite.
			if (entry.Value.personaje.Equals (Permanent.Personaje.Banana)) {
				elemento.transform.SetParent (containerBanana);
				elemento.GetComponent<Image>().sprite = bananaSprite;
			} else if (entry.Value.personaje.Equals (Permanent.Personaje.Avocado)) {
				elemento.transform.SetParent (containerAvocado);
				elemento.GetComponent<Image>().sprite = avocadoSprite;
			} else {
				elemento.transform.SetParent (containerTuna);
				elemento.GetComponent<Image>().sprite= tunaSprite;
			}
			Sprite img = Resources.Load<Sprite>("Icono/" + entry.Value.resourceName);
			elemento.transform.GetChild(2).GetComponent<Image>().sprite = img;
			panelesList.Add(entry.Value.nombre, elemento.transform.GetChild(2).GetComponent<Image>());
			// Items the player does not own show as a black silhouette. Buying one later sets the
			// colour back to white.
			if (!entry.Value.acquired) {
				elemento.transform.GetChild(2).GetComponent<Image>().color = new Color(0, 0, 0, 1);
			}

			// Only the entry whose resourceName equals the saved CurrentWeapon gets the equipped
			// marker. If no entry matches, lastCurrentItemObject stays unset.
			if (entry.Value.resourceName.Equals (PlayerPrefs.GetString ("CurrentWeapon"))) {
				elemento.transform.GetChild(2).GetChild(0).GetComponent<Image>().enabled = true;
				lastCurrentItemObject = elemento.gameObject;
			}
			else {
				elemento.transform.GetChild(2).GetChild(0).GetComponent<Image>().enabled = false;
			}

			// SetParent keeps the world transform by default, so the scale and depth inherited
			// from the canvas are reset here to (1, 1, 1) and z 0.
			RectTransform trans = elemento.GetComponent<RectTransform>();
			trans.localScale = new Vector3(1, 1, 1);
			trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, 0);

			Button botonRef = elemento.GetComponent<Button>();
			// botonRef is declared inside the loop body, so each closure captures its own button
			// rather than the last one.
			botonRef.onClick.AddListener (() => BotonPresionadoDeLista(botonRef.transform.GetChild(0).GetComponent<Text>().text, botonRef.gameObject));
		}

		CharacterEquipped ();
	}

	/// <summary>
	/// Restarts the Android store setup when either the Google Play connection or the store manager
	/// is not ready.
	/// </summary>
	void InitGooglePlay()
	{
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED || !StoreManagerAndroid.isInited) {
			StoreManagerAndroid.init ();
		}
	}

	/// <summary>
	/// Handles a click on a weapon in the list. It spawns a rotating preview of the weapon and sets
	/// the selection button to "Equipped", "Equip", a store price, "Buy" or a coin price. The
	/// directional light ends up on for owned items and off for items not yet owned.
	/// </summary>
	void BotonPresionadoDeLista(string itemKey, GameObject elemento)
	{
		currentItemObject = elemento;
		SoundFXStoreManager.Instance.PlayButton();
		directionalLight.SetActive(false);
		coinIcon.SetActive(false);
		selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
		selectionButton.transform.GetChild(1).GetComponent<Text>().text = System.String.Empty;
		if (selectionButton.activeSelf == false) {
			selectionButton.SetActive(true);
		}

		// Previews come from Resources/ArmasAcomodadas and share the entry's resourceName with the
		// list icon under Resources/Icono.
		string prefabName = "ArmasAcomodadas/" + permanentList[itemKey].resourceName;
		if (shownObject != null) {
			Destroy(shownObject);
			shownObject = null;
		}
		GameObject cloned = Instantiate(Resources.Load(prefabName), spawnPosition, Quaternion.identity) as GameObject;
		cloned.transform.localScale = new Vector3(1, 1, 1);

		cloned.transform.eulerAngles = new Vector3 (0, 0, 60);

		cloned.AddComponent<RotationShowcase> ();

		shownObject = cloned;

		if (itemTag.activeSelf == false) {
			itemTag.SetActive(true);
		}

		itemTag.transform.GetChild (0).GetComponent<Text> ().text = permanentList [itemKey].nombrePantalla;
		print ("tag = " + permanentList [itemKey].nombrePantalla);
		currentItemKey = itemKey;

		// The equipped weapon is checked first, so it reads "Equipped" whatever its purchase mode.
		if (permanentList [itemKey].resourceName.Equals (PlayerPrefs.GetString ("CurrentWeapon"))) {
			selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
			selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equipped";
			directionalLight.SetActive (true);
		} else {
			// Real-money item. While the store is connected, the store's records override the
			// saved acquired flag in both directions.
			if (permanentList[itemKey].modalidad.Equals(Permanent.Modalidad.Dinero)) { // En caso de compra por dinero en efectivo

				coinIcon.SetActive(false);
				selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
				if (AndroidInAppPurchaseManager.instance.IsConnectd) {
					hintSinTienda.SetActive(false);
					// Dependiendo de lo que se compre protegr al paquete
					if (permanentList [itemKey].shopID == "shiba.piercingspecial5" || permanentList [itemKey].shopID == "shiba.bluntspecial3" || permanentList [itemKey].shopID == "shiba.slashspecial3") {
						if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.foodbundle") || AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased (permanentList [itemKey].shopID)) {
							permanentList [itemKey].acquired = true;
							selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equip";
							directionalLight.SetActive (true);
							if (permanentList [itemKey].acquired == false) {
								permanentList [itemKey].acquired = true;
							}
						} else {
							// Not purchased in the store, so ownership is cleared and the label
							// shows the store's localized price for the product ID.
							permanentList [itemKey].acquired = false;
							string preci = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails (permanentList [itemKey].shopID).price;
							selectionButton.transform.GetChild(1).GetComponent<Text>().text = preci;
						}
					} else if (permanentList [itemKey].shopID == "shiba.bluntspecial2" || permanentList [itemKey].shopID == "shiba.piercingspecial1" || permanentList [itemKey].shopID == "shiba.slashspecial2") {
						if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.elementalbundle") || AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased (permanentList [itemKey].shopID)) {
							permanentList [itemKey].acquired = true;
							selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equip";
							directionalLight.SetActive (true);
							if (permanentList [itemKey].acquired == false) {
								permanentList [itemKey].acquired = true;
							}
						} else {
							permanentList [itemKey].acquired = false;
							string preci = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails (permanentList [itemKey].shopID).price;
							selectionButton.transform.GetChild(1).GetComponent<Text>().text = preci;
						}
					} else if (permanentList [itemKey].shopID == "shiba.bluntspecial6" || permanentList [itemKey].shopID == "shiba.piercingspecial4" || permanentList [itemKey].shopID == "shiba.slashspecial4") {
						if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased ("shiba.animebundle") || AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased (permanentList [itemKey].shopID)) {
							permanentList [itemKey].acquired = true;
							selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equip";
							directionalLight.SetActive (true);
							if (permanentList [itemKey].acquired == false) {
								permanentList [itemKey].acquired = true;
							}
						} else {
							permanentList [itemKey].acquired = false;
							string preci = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails (permanentList [itemKey].shopID).price;
							selectionButton.transform.GetChild(1).GetComponent<Text>().text = preci;
						}
					} else if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased (permanentList [itemKey].shopID)) {
						permanentList [itemKey].acquired = true;
						selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equip";
						directionalLight.SetActive (true);
						if (permanentList [itemKey].acquired == false) {
							permanentList [itemKey].acquired = true;
						}
					} else {
						permanentList [itemKey].acquired = false;
						string preci = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails (permanentList [itemKey].shopID).price;
						selectionButton.transform.GetChild(1).GetComponent<Text>().text = preci;
					}
				} else {
					// With no store connection, a hint is shown and the label falls back to the
					// saved acquired flag. The "Buy" label then leads to InitGooglePlay in
					// SelectionButtonPressed rather than to a purchase.
					hintSinTienda.SetActive(true);
					if (permanentList[itemKey].acquired == true) {
						selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equip";
						directionalLight.SetActive (true);
					} else {
						selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Buy";
					}
					currentItemKey = itemKey;
				}
			}
			else // En caso de compra por dinero dentro del juego
			{
				if (permanentList[itemKey].acquired == true) {
					selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equip";
					selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
					directionalLight.SetActive (true);
				} else {
					selectionButton.transform.GetChild(0).GetComponent<Text>().text = permanentList[itemKey].precio.ToString();
					coinIcon.SetActive(true);	
				}
				currentItemKey = itemKey;
			}
		}
	}

	/// <summary>
	/// Previews a coin pack or a bundle on the store tab and stores the pack's product ID in
	/// currentItemKey. SelectionButtonPressed later passes that ID straight to the purchase call.
	/// </summary>
	public void PackageSelectionButton(string size)
	{		
		SoundFXStoreManager.Instance.PlayButton();
		coinIcon.SetActive(false);
		selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
		selectionButton.transform.GetChild(1).GetComponent<Text>().text = System.String.Empty;
		if (selectionButton.activeSelf == false) {
			selectionButton.SetActive(true);
		}

		string prefabName = System.String.Empty;
		string itemTagName = System.String.Empty;

		bool compradoPaquete = false;

		directionalLight.SetActive (true);

		switch (size) {
		case "small": 
			prefabName = "small";
			itemTagName = "Small Coin Pack";
			currentItemKey = "shiba.smallcoin";
			break;

		case "medium":
			prefabName = "medium";
			itemTagName = "Medium Coin Pack";
			currentItemKey = "shiba.mediumcoinpack";
			break;

		case "big":
			prefabName = "big";
			itemTagName = "Big Coin Pack";
			currentItemKey = "shiba.bigcoinpack";
			break;

		case "food":
			prefabName = "food";
			itemTagName = "Food Weapon Bundle";
			currentItemKey = "shiba.foodbundle";
			// && binds tighter than ||, so this reads flag || (a && b && c). The saved bundle flag
			// alone is enough, and so is owning all three weapons. Owning two of the three is not.
			if (PlayerPrefsX.GetBool("foodBundle") || (permanentList ["slashSpecial3"].acquired) && (permanentList ["piercingSpecial5"].acquired) && (permanentList ["bluntSpecial3"].acquired)) {
				compradoPaquete = true;
			}
			else {
				directionalLight.SetActive(false); 
			}
			break;

		case "elemental":
			prefabName = "elemental";
			itemTagName = "Elemental Weapon Bundle";
			currentItemKey = "shiba.elementalbundle";
			if (PlayerPrefsX.GetBool("elementalBundle") || (permanentList ["slashSpecial2"].acquired) && (permanentList ["piercingSpecial1"].acquired) && (permanentList ["bluntSpecial2"].acquired)) {
				compradoPaquete = true;
			}
			else {
				directionalLight.SetActive(false); 
			}
			break;

		case "anime":
			prefabName = "anime";
			itemTagName = "Anime Weapon Bundle";
			currentItemKey = "shiba.animebundle";
			if (PlayerPrefsX.GetBool("animeBundle") || (permanentList ["slashSpecial4"].acquired) && (permanentList ["piercingSpecial4"].acquired) && (permanentList ["bluntSpecial6"].acquired)) {
				compradoPaquete = true;
			}
			else {
				directionalLight.SetActive(false); 
			}
			break;
		}

		if (shownObject != null) {
			Destroy(shownObject);
			shownObject = null;
		}
		GameObject cloned = Instantiate(Resources.Load(prefabName), spawnPosition, Quaternion.identity) as GameObject;
		// The pack preview is moved away from spawnPosition right after it is spawned, so its
		// final position is (4, 0, -2).
		cloned.transform.position = new Vector3(4, 0, -2);
		shownObject = cloned;
		if (itemTag.activeSelf == false) {
			itemTag.SetActive(true);
		}

		itemTag.transform.GetChild (0).GetComponent<Text> ().text = itemTagName;
		print ("itemtag2 = " + itemTagName);

		// The label shows the store's price for the product ID when connected, or "Buy" otherwise.
		// For an owned bundle the whole button is then hidden below.
		if (AndroidInAppPurchaseManager.instance.IsConnectd) {
			string preci = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(currentItemKey).price;
			selectionButton.transform.GetChild(1).GetComponent<Text>().text = preci;
		} else {
			selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Buy";
		}

		if (compradoPaquete) {
			selectionButton.SetActive(false);
		}
	}

	/// <summary>
	/// Acts on the shared selection button according to the active tab. On the weapons tab it
	/// expects BotonPresionadoDeLista to have set currentItemKey and currentItemObject. On the
	/// store tab, currentItemKey must hold the product ID that PackageSelectionButton stored.
	/// </summary>
	public void SelectionButtonPressed()
	{
		if (weaponsPanel.activeSelf == true) {
			print ("Detecta que quiere comprar o equipar");
			selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
			selectionButton.transform.GetChild(1).GetComponent<Text>().text = System.String.Empty;
			// Owned weapon: equipping only writes PlayerPrefs and moves the marker. Nothing is
			// serialized, because ownership did not change.
			if (permanentList [currentItemKey].acquired) {
				//Equipar
				PlayerPrefs.SetString ("CurrentWeapon", permanentList [currentItemKey].resourceName); //Cambia el ítem equipado y lo guarda
				print ("Se equipo " + permanentList[currentItemKey].nombre);
			
				PlayerPrefs.SetString ("CurrentCharacter", permanentList [currentItemKey].personaje.ToString ());
				print ("Está usando a: " + permanentList [currentItemKey].personaje.ToString ());
			
				selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equipped";
				lastCurrentItemObject.transform.GetChild (2).GetChild (0).GetComponent<Image> ().enabled = false;
				currentItemObject.transform.GetChild (2).GetChild (0).GetComponent<Image> ().enabled = true;
				lastCurrentItemObject = currentItemObject;

				CharacterEquipped ();
			} else {
				//Le puso comprar
				print ("Va a checar la tienda");
				// Real-money purchase: the wait panel covers the screen while the store works. The
				// result arrives later in ItemBought, which finishes the equip.
				if (permanentList [currentItemKey].modalidad.Equals (Permanent.Modalidad.Dinero)) { // Es compra de dinero
					print ("Dinero");
					hintRealizandoCompra.SetActive(true);
					if (AndroidInAppPurchaseManager.instance.IsConnectd) {
						LockScreen();
						StoreManagerAndroid.purchase (permanentList [currentItemKey].shopID);
					} else {
						InitGooglePlay ();
					}
				} else {
					// Coin purchase done locally. For example, 500 coins with a price of 300
					// leaves 200. With 250 coins the purchase is refused and the NoCoins animation
					// plays.
					int currentAmount = PlayerPrefs.GetInt ("Coins");
					if (currentAmount >= permanentList [currentItemKey].precio) {
						currentAmount -= permanentList [currentItemKey].precio;
						PlayerPrefs.SetInt ("Coins", currentAmount);
						permanentList [currentItemKey].acquired = true;
						coinShow.UpdateCoins ();
						coinIcon.SetActive(false);
						selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
						selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equipped";
						directionalLight.SetActive (true);
						PlayerPrefs.SetString ("CurrentWeapon", permanentList [currentItemKey].resourceName); //Cambia el ítem equipado y lo guarda
						PlayerPrefs.SetString ("CurrentCharacter", permanentList [currentItemKey].personaje.ToString ());
						// The new acquired flag is written to disk right away, together with the
						// equip, so the purchase survives a restart.
						Serializer.Save<Dictionary<string, Permanent>> (permanentList);
						SoundFXStoreManager.Instance.CompraButton();
						lastCurrentItemObject.transform.GetChild (2).GetChild (0).GetComponent<Image> ().enabled = false;
						currentItemObject.transform.GetChild (2).GetChild (0).GetComponent<Image> ().enabled = true;
						currentItemObject.transform.GetChild (2).GetComponent<Image> ().color = new Color (1, 1, 1, 1);
						lastCurrentItemObject = currentItemObject;
						CharacterEquipped ();
					} else {
						coinShow.gameObject.GetComponent<Animator> ().SetTrigger ("NoCoins");
						// Puts the price back, since child 0 was cleared at the top of this
						// branch.
						selectionButton.transform.GetChild(0).GetComponent<Text>().text = permanentList [currentItemKey].precio.ToString ();
					}
				}
			}
		} else if (storePanel.activeSelf == true) {
			// The store tab only sells through the Android store. Without a connection the button
			// just retries the store setup.
			if (AndroidInAppPurchaseManager.instance.IsConnectd) {
				LockScreen();
				StoreManagerAndroid.purchase(currentItemKey);	
			} else {
				InitGooglePlay();
			}
		}
	}

	void Apagar()
	{
		hintRealizandoCompra.SetActive(false);
	}

	/// <summary>
	/// Completes a real-money purchase for the product ID SKU. What it unlocks depends on which tab
	/// is open when the callback arrives.
	/// </summary>
	public void ItemBought(string SKU)
	{
		SoundFXStoreManager.Instance.CompraButton();
		directionalLight.SetActive (true);

		if (weaponsPanel.activeSelf == true) {
			// The purchase is applied only if SKU matches the product ID of the weapon currently
			// selected. Otherwise only a message is printed.
			if (permanentList [currentItemKey].shopID.Equals(SKU)) {
				permanentList[currentItemKey].acquired = true;
				print ("Item comprado " + permanentList[currentItemKey].nombre);
				PlayerPrefs.Save();
				PlayerPrefs.SetString ("CurrentWeapon", permanentList [currentItemKey].resourceName);
				PlayerPrefs.SetString ("CurrentCharacter", permanentList [currentItemKey].personaje.ToString ());
				Serializer.Save<Dictionary<string, Permanent>> (permanentList);
				selectionButton.transform.GetChild(1).GetComponent<Text>().text = "Equipped";
				selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
				AndroidMessage.Create ("¡Gracias!", "Adquirió " + AndroidInAppPurchaseManager.instance.inventory.GetProductDetails (SKU).title);
				lastCurrentItemObject.transform.GetChild (2).GetChild (0).GetComponent<Image> ().enabled = false;
				currentItemObject.transform.GetChild (2).GetChild (0).GetComponent<Image> ().enabled = true;
				// Resets the colour of the bought weapon's icon from black silhouette to full
				// colour, as the coin path does.
				currentItemObject.transform.GetChild (2).GetComponent<Image> ().color = new Color (1, 1, 1, 1);
				lastCurrentItemObject = currentItemObject;
				CharacterEquipped ();
			} else {
				print ("Hubo un problema con la compra, ocurrió lo inocurrible y deberías sentirte mal.");
			}

			if (GoogleAnalytics.instance) {
				GoogleAnalytics.instance.LogScreen ("Compró: " + SKU);
			}
		} else if (storePanel.activeSelf == true) {
			// Coin packs add a fixed amount to the saved balance. For example, 200 coins plus the
			// medium pack gives 200 + 400 = 600.
			int currentAmount = PlayerPrefs.GetInt("Coins");
			switch (SKU) {
			case "shiba.smallcoin":
				currentAmount += 150;
				PlayerPrefs.SetInt("Coins", currentAmount);
				AndroidMessage.Create ("¡Gracias!", "Thanks!", "You've acquired 150 coins");
				coinShow.UpdateCoins();
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen ("Paquete monedas pequeñas.");
				}
				break;
			case "shiba.mediumcoinpack":
				currentAmount += 400;
				PlayerPrefs.SetInt("Coins", currentAmount);
				AndroidMessage.Create ("Thanks!", "You've acquired 400 coins, a total bargain!");
				coinShow.UpdateCoins();
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen ("Paquete monedas mediano.");
				}
				break;
			case "shiba.bigcoinpack":
				currentAmount += 3000;
				PlayerPrefs.SetInt("Coins", currentAmount);
				AndroidMessage.Create ("Thanks!", "You've acquired 3000 coins! Go buy everything!");
				coinShow.UpdateCoins();
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen ("Paquete monedas grande.");
				}
				break;
			// Bundles set a PlayerPrefsX flag and the three acquired flags. PackageSelectionButton
			// accepts either one as proof of ownership. The button is hidden because an owned
			// bundle cannot be bought again.
			case "shiba.foodbundle":
				PlayerPrefsX.SetBool("foodBundle", true);
				permanentList["slashSpecial3"].acquired = true;
				permanentList["piercingSpecial5"].acquired = true;
				permanentList["bluntSpecial3"].acquired = true;
				Serializer.Save<Dictionary<string, Permanent>>(permanentList);
				selectionButton.SetActive(false);
				AndroidMessage.Create("Thanks!", "You've acquired the food weapon bundle! Eat them all!");
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen ("Paquete food.");
				}
				break;
			case "shiba.elementalbundle":
				PlayerPrefsX.SetBool("elementalBundle", true);
				permanentList["slashSpecial2"].acquired = true;
				permanentList["piercingSpecial1"].acquired = true;
				permanentList["bluntSpecial2"].acquired = true;
				Serializer.Save<Dictionary<string, Permanent>>(permanentList);
				selectionButton.SetActive(false);
				AndroidMessage.Create("Thanks!", "You've acquired the elemental weapon bundle! Earth, Fire and Ice!");
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen ("Paquete elemental.");
				}
				break;
			case "shiba.animebundle":
				PlayerPrefsX.SetBool("animeBundle", true);
				permanentList["slashSpecial4"].acquired = true;
				permanentList["piercingSpecial4"].acquired = true;
				permanentList["bluntSpecial6"].acquired = true;
				Serializer.Save<Dictionary<string, Permanent>>(permanentList);
				selectionButton.SetActive(false);
				AndroidMessage.Create("Thanks!", "You've acquired the anime weapon bundle! Notice me senpai!");
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen ("Paquete anime.");
				}
				break;
			}
		}
	}

	/// <summary>
	/// Switches to the coin and bundle tab. It clears the shared selection state and preview, and
	/// it hides the selection button until a pack is picked.
	/// </summary>
	public void LoadStorePanel()
	{
		SoundFXStoreManager.Instance.PlayButton();
		directionalLight.SetActive (false);
		weaponsPanel.SetActive (false);
		storePanel.SetActive (true);
		storeButton.interactable = false;
		weaponButton.interactable = true;
		itemTag.transform.GetChild (0).GetComponent<Text> ().text = System.String.Empty;
		// Emptied so that a weapon key cannot be mistaken for a product ID on this tab.
		currentItemKey = System.String.Empty;
		selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
		selectionButton.transform.GetChild(1).GetComponent<Text>().text = System.String.Empty;
		coinIcon.SetActive(false);
		if (shownObject != null) {
			Destroy(shownObject);
			shownObject = null;
		}
		selectionButton.SetActive(false);
	}

	/// <summary>
	/// Switches back to the weapon list. It clears the same shared state as LoadStorePanel and
	/// disables its own tab button, so it cannot be pressed twice.
	/// </summary>
	public void LoadWeaponpanel()
	{
		SoundFXStoreManager.Instance.PlayButton();
		directionalLight.SetActive (false);
		weaponsPanel.SetActive (true);
		storePanel.SetActive (false);
		storeButton.interactable = true;
		weaponButton.interactable = false;
		itemTag.transform.GetChild (0).GetComponent<Text> ().text = System.String.Empty;
		currentItemKey = System.String.Empty;
		selectionButton.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
		selectionButton.transform.GetChild(1).GetComponent<Text>().text = System.String.Empty;
		coinIcon.SetActive(false);
		if (shownObject != null) {
			Destroy(shownObject);
			shownObject = null;
		}
	}

	/// <summary>
	/// Builds the default catalog on first run. The three basic weapons start owned and the rest
	/// start locked.
	/// </summary>
	void FillList()
	{
		permanentList = new Dictionary<string, Permanent> ();

		//Armas básicas
		permanentList.Add ("slashing4", new Permanent ("slashing4", "Katana", Permanent.Personaje.Banana, "slash_katana_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("piercing6", new Permanent ("piercing6", "Spear", Permanent.Personaje.Avocado, "piercing_Normal_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("blunt4", new Permanent ("blunt4", "Kunai", Permanent.Personaje.Tuna, "blunt_Kunai_SET1", Permanent.Modalidad.Normal));
		permanentList ["slashing4"].acquired = true;
		permanentList ["piercing6"].acquired = true;
		permanentList ["blunt4"].acquired = true;

		// Armas Coins
		permanentList.Add ("slashing1", new Permanent ("slashing1", "Bamboo Sword", Permanent.Personaje.Banana, "slash_bamboo_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("piercing1", new Permanent ("piercing1", "Bo", Permanent.Personaje.Avocado, "piercing_Bo_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("blunt1", new Permanent ("blunt1", "Giant Axe", Permanent.Personaje.Tuna, "blunt_axe_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("slashing2", new Permanent ("slashing2", "Fish Stick", Permanent.Personaje.Banana, "slash_fish_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("piercing2", new Permanent ("piercing2", "Cavalier", Permanent.Personaje.Avocado, "piercing_Cavalier_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("blunt2", new Permanent ("blunt2", "Asgardian Hammer", Permanent.Personaje.Tuna, "blunt_Hammer_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("slashing3", new Permanent ("slashing3", "Flintstone", Permanent.Personaje.Banana, "slash_flintStone_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("piercing3", new Permanent ("piercing3", "Double Edge Spear", Permanent.Personaje.Avocado, "piercing_doubleEdge_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("blunt3", new Permanent ("blunt3", "Kanabo", Permanent.Personaje.Tuna, "blunt_Kanabo_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("slashing5", new Permanent ("slashing5", "BF Sword", Permanent.Personaje.Banana, "slash_BFSword_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("piercing5", new Permanent ("piercing5", "Piercing Laser", Permanent.Personaje.Avocado, "piercing_Laser_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("blunt5", new Permanent ("blunt5", "Macana", Permanent.Personaje.Tuna, "blunt_Macana_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("slashing6", new Permanent ("slashing6", "Pirate Sword", Permanent.Personaje.Banana, "slash_pirate_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("piercing4", new Permanent ("piercing4", "Halberd", Permanent.Personaje.Avocado, "piercing_Halberd_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("blunt6", new Permanent ("blunt6", "Morning Star", Permanent.Personaje.Tuna, "blunt_morningStar_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("slashing7", new Permanent ("slashing7", "Scabard", Permanent.Personaje.Banana, "slash_scabard_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("piercing7", new Permanent ("piercing7", "Shanker", Permanent.Personaje.Avocado, "piercing_Shark_SET1", Permanent.Modalidad.Normal));
		permanentList.Add ("blunt7", new Permanent ("blunt7", "Pipe", Permanent.Personaje.Tuna, "blunt_Pipe_SET1", Permanent.Modalidad.Normal));

		//Armas Dolares
		permanentList.Add ("slashSpecial1", new Permanent ("slashSpecial1", "Shibe Sword", Permanent.Personaje.Banana, "slash_dogeSword_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("piercingSpecial2", new Permanent ("piercingSpecial2", "Fountain Pen", Permanent.Personaje.Avocado, "piercing_plumaFuente_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("bluntSpecial1", new Permanent ("bluntSpecial1", "Shibson Special", Permanent.Personaje.Tuna, "blunt_guitar_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("slashSpecial6", new Permanent ("slashSpecial6", "Star Shiba", Permanent.Personaje.Banana, "slash_laser_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("piercingSpecial6", new Permanent ("piercingSpecial6", "Yummi Spear", Permanent.Personaje.Avocado, "piercing_fork_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("bluntSpecial4", new Permanent ("bluntSpecial4", "Ragdoll Mace", Permanent.Personaje.Tuna, "blunt_ragdoll_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("slashSpecial5", new Permanent ("slashSpecial5", "{ñ´345´}´´ñ5}23´ll5´}l", Permanent.Personaje.Banana, "slash_glitch_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("piercingSpecial3", new Permanent ("piercingSpecial3", "Sakura Spear", Permanent.Personaje.Avocado, "piercing_sakura_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("bluntSpecial5", new Permanent ("bluntSpecial5", "Wooden Mallet", Permanent.Personaje.Tuna, "blunt_martilloMadera_SET2", Permanent.Modalidad.Especial));
		permanentList.Add ("slashSpecial2", new Permanent ("slashSpecial2", "Fire Sword", Permanent.Personaje.Banana, "slash_fireSword_SET3", "shiba.slashspecial2"));
		permanentList.Add ("piercingSpecial1", new Permanent ("piercingSpecial1", "Thunder Spear", Permanent.Personaje.Avocado, "piercing_thunderSpear_SET2", "shiba.piercingspecial1"));
		permanentList.Add ("bluntSpecial2", new Permanent ("bluntSpecial2", "Ice Mace", Permanent.Personaje.Tuna, "blunt_iceHammer_SET2", "shiba.bluntspecial2"));
		permanentList.Add ("slashSpecial3", new Permanent ("slashSpecial3", "Tempura Sword", Permanent.Personaje.Banana, "slash_TempuraTransform_SET2", "shiba.slashspecial3"));
		permanentList.Add ("piercingSpecial5", new Permanent ("piercingSpecial5", "Takoyaki Spear", Permanent.Personaje.Avocado, "piercing_takoyakiTransform_SET2", "shiba.piercingspecial5"));
		permanentList.Add ("bluntSpecial3", new Permanent ("bluntSpecial3", "Tuna Mace", Permanent.Personaje.Tuna, "blunt_fishTransform_SET2", "shiba.bluntspecial3"));
		permanentList.Add ("slashSpecial4", new Permanent ("slashSpecial4", "Umbrella", Permanent.Personaje.Banana, "slash_umbrella_SET2", "shiba.slashspecial4"));
		permanentList.Add ("piercingSpecial4", new Permanent ("piercingSpecial4", "Lantern", Permanent.Personaje.Avocado, "piercing_farol_SET2", "shiba.piercingspecial4"));
		permanentList.Add ("bluntSpecial6", new Permanent ("bluntSpecial6", "Spooky Weapon", Permanent.Personaje.Tuna, "blunt_evilWeapon_SET2", "shiba.bluntspecial6"));

		// ShowList runs before the save, using the panelesList that Start created.
		ShowList ();

		Serializer.Save<Dictionary<string, Permanent>> (permanentList);
		PlayerPrefs.Save ();

		// Registers each real-money product ID with the purchase manager, so that its inventory
		// and details can be queried. This loop runs only when the catalog is first built.
		foreach (KeyValuePair<string, Permanent> entry in permanentList) {
			if (entry.Value.modalidad.Equals (Permanent.Modalidad.Dinero)) {
				AndroidInAppPurchaseManager.instance.addProduct(entry.Value.shopID);
			}
		}
	}

	/// <summary>
	/// Leaves the shop by loading the LoadingScreen scene.
	/// </summary>
	public void Return()
	{
		SoundFXStoreManager.Instance.PlayButton();
		Application.LoadLevel("LoadingScreen");
	}

	/// <summary>
	/// Raises a full-screen wait panel while a store purchase is running. UnlockScreen is the only
	/// method here that hides it.
	/// </summary>
	public void LockScreen()
	{
		waitPanel.SetActive(true);
	}

	public void UnlockScreen()
	{
		waitPanel.SetActive(false);
	}

	public Image bananaEquipped;
	public Image tunaEquipped;
	public Image avocadoEquipped;
	
	/// <summary>
	/// Shows the marker of the character whose Personaje name matches the saved CurrentCharacter.
	/// All three markers are cleared first, so an empty or unknown value leaves none shown.
	/// </summary>
	void CharacterEquipped()
	{
		string personajeActual = PlayerPrefs.GetString ("CurrentCharacter");

		bananaEquipped.enabled = false;
		tunaEquipped.enabled = false;
		avocadoEquipped.enabled = false;

		if (personajeActual == "Banana") {
			bananaEquipped.enabled = true;
		}
		else if (personajeActual == "Avocado") {
			avocadoEquipped.enabled = true;
		}
		else if (personajeActual == "Tuna") {
			tunaEquipped.enabled = true;
		}
	}

}
