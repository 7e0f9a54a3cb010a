using UnityEngine;

public class StoreManager {

	static bool productsRetrieved;

	/// <summary>
	/// Gives back every product the billing inventory holds as purchased, then unlocks the screen.
	/// Until billing is connected and its products retrieved the inventory is empty, so it connects
	/// first, as StoreManagerAndroid.init does, and restores when the products have come.
	/// </summary>
	public static void restorePurchase () {
		if (AndroidInAppPurchaseManager.instance.IsConnectd && (productsRetrieved || StoreManagerAndroid.isInited)) {
			Restore ();
			return;
		}
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		AndroidInAppPurchaseManager.instance.loadStore ();
		GooglePlayConnection.instance.connect ();
	}

	static void OnBillingConnected (BillingResult result) {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if (result.isSuccess) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinished;
			AndroidInAppPurchaseManager.instance.retrieveProducDetails ();
		} else {
			UIManager.Instance.UnlockScreen ();
		}
	}

	static void OnRetrieveProductsFinished (BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinished;
		productsRetrieved = result.isSuccess;
		if (result.isSuccess) {
			Restore ();
		} else {
			UIManager.Instance.UnlockScreen ();
		}
	}

	static void Restore () {
		foreach (GooglePurchaseTemplate purchase in AndroidInAppPurchaseManager.instance.inventory.purchases.ToArray ()) {
			UIManager.Instance.ItemComprado (purchase.SKU);
		}
		UIManager.Instance.UnlockScreen ();
	}

	public static void checkPrices () {
		foreach (GoogleProductTemplate product in AndroidInAppPurchaseManager.instance.inventory.products) {
			Debug.Log (product.SKU + ": " + product.price);
		}
	}
}
