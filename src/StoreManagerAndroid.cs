/*
 * Wraps Google Play in-app billing in static methods and callbacks. init subscribes handlers,
 * loads the store and connects, and billing setup then requests product details. When those
 * arrive, isInited becomes true and the Shop list is filled. The three coin SKUs are consumed
 * before being credited, other SKUs are credited at once, and each outcome unlocks the Shop
 * screen.
 */
using UnityEngine;


public class StoreManagerAndroid : MonoBehaviour
{
	public const string COINPACK            = "com.packCoins1";
	public const string ARMA1               = "com.arma1";

	/// <summary>
	/// Set to true only after product details load successfully, and nothing resets it.
	/// </summary>
	private static bool _isInited = false;
	public static void init() {
		
		
		AndroidInAppPurchaseManager.ActionProductPurchased 		+= OnProductPurchased;	
		AndroidInAppPurchaseManager.ActionProductConsumed+= OnProductConsumed;	
		AndroidInAppPurchaseManager.ActionBillingSetupFinished 	+= OnBillingConnected;			
		
		
		AndroidInAppPurchaseManager.instance.loadStore();
		GooglePlayConnection.instance.connect();

	}

	public static void purchase(string SKU)
	{
		AndroidInAppPurchaseManager.instance.purchase(SKU);
	}

	public static void consume(string SKU){
		AndroidInAppPurchaseManager.instance.consume(SKU);
	}



	public static bool isInited {
		get{
			return _isInited;
		}
	}
	
	static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		
		Shop.instance.ItemBought (purchase.SKU);
		Shop.instance.UnlockScreen ();
	}
	
	static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		
		Shop.instance.ItemBought (purchase.SKU);
		Shop.instance.UnlockScreen ();


	}
	
	
	
	
	static void OnProductPurchased(BillingResult result)	{
		
		if(result.isSuccess) {


			// Coin packs are credited only once the consume succeeds, in OnProductConsumed; any
			// other SKU goes straight to ItemBought.
			switch (result.purchase.SKU) {
				
				case "shiba.smallcoin":
					consume(result.purchase.SKU);
					break;
				case "shiba.mediumcoinpack":
					consume(result.purchase.SKU);
					break;
				case "shiba.bigcoinpack":
					consume(result.purchase.SKU);
					break;
				default:
					OnProcessingPurchasedProduct(result.purchase);
					Shop.instance.UnlockScreen ();
					break;

			}
			
			
			
		} else {
			
			Shop.instance.UnlockScreen ();
			
		}
		
		
		
		Debug.Log ("Purchased Responce: " + result.response  + " " + result.message);
		
		Debug.Log (result.purchase.originalJson);
	}
	
	static void OnProductConsumed(BillingResult result) 	{
		if(result.isSuccess) {
			
			OnProcessingConsumeProduct(result.purchase);
			
		}
		
		Shop.instance.UnlockScreen ();
	}
	
	
	
	static void OnBillingConnected(BillingResult result) 	{
		// The handler removes itself, as OnRetrieveProductsFinised does, so it runs for one setup
		// result only.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if(result.isSuccess) {
			
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished 	+= OnRetrieveProductsFinised;			
			
		}
		
		Debug.Log ("Connection Responce: " +  result.response  + " " + result.message);
	}
	
	static void OnRetrieveProductsFinised(BillingResult result) 	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;



		
		if(result.isSuccess) {

			// Stays false when retrieval fails, so Store.checkInit keeps reporting not ready.
			_isInited = true;
			
			Debug.Log ("Loaded products names");

			foreach(GoogleProductTemplate template in AndroidInAppPurchaseManager.instance.inventory.products)  {
				Debug.Log (template.title);
				Debug.Log (template.originalJson);
			}

			Shop.instance.FillListWithStore ();


			
		}
		Debug.Log ("Connection Responce: " + result.response  + " " + result.message);
	}
}
