// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB): billing answers unpaid.
// init reports billing supported, queryInventory answers with no purchases, purchaseProduct fails,
// consumeProduct fails for a product not owned. Only a test's own call to testPurchaseSucceeds
// makes a purchase succeed. Each call is logged; answers come at once, inside the call.
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	static List<string> _owned = new List<string>();

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init " + publicKey);
		if (GoogleIABManager.billingSupportedEvent != null)
			GoogleIABManager.billingSupportedEvent();
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB.queryInventory " + string.Join(",", skus));
		if (GoogleIABManager.queryInventorySucceededEvent != null)
			GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("GoogleIAB.purchaseProduct " + productId + ": unpaid");
		if (GoogleIABManager.purchaseFailedEvent != null)
			GoogleIABManager.purchaseFailedEvent("unpaid: " + productId);
	}

	public static void consumeProduct(string productId)
	{
		Debug.Log("GoogleIAB.consumeProduct " + productId);
		if (_owned.Remove(productId))
		{
			if (GoogleIABManager.consumePurchaseSucceededEvent != null)
				GoogleIABManager.consumePurchaseSucceededEvent(new GooglePurchase(productId));
		}
		else if (GoogleIABManager.consumePurchaseFailedEvent != null)
			GoogleIABManager.consumePurchaseFailedEvent("not owned: " + productId);
	}

	// For tests only (nothing in src or host calls it): the store answers this product paid.
	public static void testPurchaseSucceeds(string productId)
	{
		Debug.Log("GoogleIAB.testPurchaseSucceeds " + productId);
		_owned.Add(productId);
		if (GoogleIABManager.purchaseSucceededEvent != null)
			GoogleIABManager.purchaseSucceededEvent(new GooglePurchase(productId));
	}
}
