using UnityEngine;

public class StoreManager {

	/// <summary>
	/// Gives back every product the billing inventory holds as purchased, then unlocks the screen.
	/// </summary>
	public static void restorePurchase () {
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
