/*
 * Store front for the Android billing code: checkInit reports whether StoreManagerAndroid has
 * finished loading products. The Buy methods forward a product id to StoreManagerAndroid.purchase.
 */
using UnityEngine;


public class Store : MonoBehaviour
{	
    public const string COINPACK            = "com.packCoins1";
    public const string ARMA1               = "com.arma1";


    public const string COINPACKANDROID = "shiba.monedas1";
	public const string ARMA1ANDROID     = "shiba.arma1";



    // Use this for initialization
    void Start ()
    {	   

    }

    public bool checkInit()
    {
        if (StoreManagerAndroid.isInited)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void checkP()
    {
        StoreManager.checkPrices ();
    }

    // Update is called once per frame
    void Update () {
	
	}


    public void BuyCoins()
    {
		StoreManagerAndroid.purchase (COINPACKANDROID);
    }


    public void BuyWeapon(string SKU)
    { 
		// Shows a native message before sending the SKU on; the result arrives later through
		// StoreManagerAndroid's purchase callbacks.
		AndroidMessage.Create("Store Invoked", "Sending purchase to StoreManagerAndroid");
		StoreManagerAndroid.purchase(SKU);
    }


    public void RestorePurchases()
    {
    }
}
