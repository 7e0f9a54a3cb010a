// Stand-ins for the Android native plug-in the game calls: Google Play billing
// (AndroidInAppPurchaseManager and its result types, GooglePlayConnection), the native dialog
// (AndroidMessage) and GoogleAnalytics. No store is reached. Billing connects, and its callbacks
// come on a later frame as a real service's do; it knows the products asked for and answers UNPAID:
// nothing is purchased and a purchase fails. Only a test's own call (MarkPurchased) may change that.
// What a player owns is held on the store's side; the inventory learns it when the products are
// retrieved, or from a successful purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_CONNECTING, STATE_CONNECTED, STATE_DISCONNECTED }

public class GooglePlayConnection
{
	public static GooglePlayConnection instance { get; private set; } = new GooglePlayConnection ();
	public static GPConnectionState state { get; private set; } = GPConnectionState.STATE_UNCONFIGURED;
	public void connect ()
	{
		state = GPConnectionState.STATE_CONNECTING;
		UnityHost.Later (() => state = GPConnectionState.STATE_CONNECTED);
	}
	internal static void Reset () { instance = new GooglePlayConnection (); state = GPConnectionState.STATE_UNCONFIGURED; }
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string originalJson;
}

public class GoogleProductTemplate
{
	public string SKU, title, price, originalJson;
}

public class BillingResult
{
	public bool isSuccess;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	internal BillingResult (bool ok, string sku)
	{
		isSuccess = ok;
		response = ok ? 0 : 1;
		message = ok ? "OK" : "Unpaid";
		purchase = new GooglePurchaseTemplate { SKU = sku, originalJson = sku == null ? "" : AndroidInventory.Json (sku) };
	}
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate> ();
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate> ();
	public bool IsProductPurchased (string SKU) => purchases.Any (p => p.SKU == SKU);
	internal static string Json (string SKU) => "{\"productId\":\"" + SKU + "\"}";
	public GoogleProductTemplate GetProductDetails (string SKU)
	{
		GoogleProductTemplate p = products.FirstOrDefault (x => x.SKU == SKU);
		if (p == null) products.Add (p = new GoogleProductTemplate { SKU = SKU, title = SKU, price = "US$0.99", originalJson = Json (SKU) });
		return p;
	}
}

public class AndroidInAppPurchaseManager
{
	public static AndroidInAppPurchaseManager instance { get; private set; } = new AndroidInAppPurchaseManager ();
	public static Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;
	public AndroidInventory inventory = new AndroidInventory ();
	public bool IsConnectd { get; private set; }
	// The store's side: the products paid for and not consumed.
	readonly HashSet<string> owned = new HashSet<string> ();

	public void addProduct (string SKU) => inventory.GetProductDetails (SKU);
	public void loadStore () => UnityHost.Later (() => { IsConnectd = true; ActionBillingSetupFinished?.Invoke (new BillingResult (true, null)); });
	public void retrieveProducDetails () => UnityHost.Later (() => {
		foreach (string sku in owned) AddPurchase (sku);
		ActionRetrieveProducsFinished?.Invoke (new BillingResult (true, null));
	});

	/// <summary>Fails (unpaid) unless a test has marked the product purchased.</summary>
	public void purchase (string SKU)
	{
		Debug.Log ("[billing] purchase " + SKU);
		UnityHost.Later (() => {
			bool paid = owned.Contains (SKU);
			if (paid) AddPurchase (SKU);
			ActionProductPurchased?.Invoke (new BillingResult (paid, SKU));
		});
	}
	public void consume (string SKU) => UnityHost.Later (() => {
		owned.Remove (SKU);
		bool had = inventory.purchases.RemoveAll (p => p.SKU == SKU) > 0;
		ActionProductConsumed?.Invoke (new BillingResult (had, SKU));
	});

	void AddPurchase (string SKU)
	{
		if (!inventory.IsProductPurchased (SKU)) inventory.purchases.Add (new GooglePurchaseTemplate { SKU = SKU, originalJson = AndroidInventory.Json (SKU) });
	}

	/// <summary>For tests only: the store holds the product as paid for and owned.</summary>
	public void MarkPurchased (string SKU) => owned.Add (SKU);

	internal static void Reset ()
	{
		instance = new AndroidInAppPurchaseManager ();
		ActionProductPurchased = ActionProductConsumed = ActionBillingSetupFinished = ActionRetrieveProducsFinished = null;
	}
}

/// <summary>The native dialog: logs its title and message.</summary>
public static class AndroidMessage
{
	public static void Create (string title, string message) => Debug.Log ("[dialog] " + title + " " + message);
	public static void Create (string title, string message, string ok) => Debug.Log ("[dialog] " + title + " " + message + " [" + ok + "]");
}

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;
	void Awake () { instance = this; }
	public void LogScreen (string title) => Debug.Log ("[analytics] " + title);
}
