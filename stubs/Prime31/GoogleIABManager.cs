// Stand-in for Prime31's GoogleIABManager: the billing events the game listens to.
// They are plain delegate fields, so GoogleIAB (the stand-in) can raise them. A fresh player
// (EngineLoop.Reset) starts with no listeners, as a new process would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;

	static GoogleIABManager()
	{
		EngineLoop.Cleared += () =>
		{
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
			purchaseCompleteAwaitingVerificationEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null;
			consumePurchaseFailedEvent = null;
		};
	}
}
