/*
 * Bridges Google Play billing events to the game. OnEnable subscribes a handler to each
 * GoogleIABManager event and OnDisable removes them, so events reach this object only while it is
 * enabled. When billing is reported as supported, it queries the shop's product IDs. A successful
 * purchase is translated into a code for GameEngine.PurchaseCorns and then consumed, and a failed
 * purchase sends the code "FAIL". The remaining handlers only write to the log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;


public class MyGoogleIABEventListener : MonoBehaviour
{
	
	void OnEnable()
	{
		// listen to all the events so we can log them
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// Unsubscribing mirrors OnEnable exactly. Without it, the static events would keep a reference
	/// to a disabled or destroyed component and still call it.
	/// </summary>
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	void billingSupportedEvent()
	{
		Debug.Log( GetType().ToString() + "billingSupportedEvent");
		
		// This list has to stay in sync with the product IDs used by the Buy methods and with the
		// branches in purchaseSucceededEvent; an ID missing here is not returned by the inventory
		// query.
		string[] skus = { "gqs_2000coins","gqs_5000coins","gqs_12000coins","gqs_21000coins","gqs_32000coins","gqs_45000coins","gqs_99999coins","gqs_2min","gqs_5min","gqs_removead","gqs_fullpack" };
		GoogleIAB.queryInventory( skus );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( GetType().ToString() + "billingNotSupportedEvent: " + error );
	}
	
	
	/// <summary>
	/// Only logs what the store returned; owned purchases found here are neither granted nor
	/// consumed.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( GetType().ToString() + string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		for( int i = 0; i < skus.Count; i++ )
		{
			Debug.Log( GetType().ToString() + " sku[" + i + "].productId=" + skus[i].productId );
			Debug.Log( GetType().ToString() + " sku[" + i + "].title=" + skus[i].title );
			Debug.Log( GetType().ToString() + " sku[" + i + "].price=" + skus[i].price );
		}
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( GetType().ToString() + "queryInventoryFailedEvent: " + error );
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( GetType().ToString() + "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( GetType().ToString() + "purchaseSucceededEvent: " + purchase );
		
		// Each branch compares the exact product ID and maps it to its own GameEngine code, for
		// example gqs_2min to "2MIN" and gqs_fullpack to "FULL". At most one branch matches, and
		// an ID that is not listed grants nothing and is left unconsumed.
		if(purchase.productId.Equals("gqs_2000coins"))
		{
			// The reward is granted before the consume request is sent, so the game state changes
			// even if that consume later fails, in which case only consumePurchaseFailedEvent logs
			// it.
			GameEngine.GetInstance().PurchaseCorns("2000C");
			GoogleIAB.consumeProduct("gqs_2000coins");
		}
		if(purchase.productId.Equals("gqs_5000coins"))
		{
			GameEngine.GetInstance().PurchaseCorns("5000C");
			GoogleIAB.consumeProduct("gqs_5000coins");
		}
		if(purchase.productId.Equals("gqs_12000coins"))
		{
			GameEngine.GetInstance().PurchaseCorns("12000C");
			GoogleIAB.consumeProduct("gqs_12000coins");
		}
		if(purchase.productId.Equals("gqs_21000coins"))
		{
			GameEngine.GetInstance().PurchaseCorns("21000C");
			GoogleIAB.consumeProduct("gqs_21000coins");
		}
		if(purchase.productId.Equals("gqs_32000coins"))
		{
			GameEngine.GetInstance().PurchaseCorns("32000C");
			GoogleIAB.consumeProduct("gqs_32000coins");
		}
		if(purchase.productId.Equals("gqs_45000coins"))
		{
			GameEngine.GetInstance().PurchaseCorns("45000C");
			GoogleIAB.consumeProduct("gqs_45000coins");
		}
		if(purchase.productId.Equals("gqs_99999coins"))
		{
			GameEngine.GetInstance().PurchaseCorns("99999C");
			GoogleIAB.consumeProduct("gqs_99999coins");
		}
		if(purchase.productId.Equals("gqs_2min"))
		{
			GameEngine.GetInstance().PurchaseCorns("2MIN");
			GoogleIAB.consumeProduct("gqs_2min");
		}
		if(purchase.productId.Equals("gqs_5min"))
		{
			GameEngine.GetInstance().PurchaseCorns("5MIN");
			GoogleIAB.consumeProduct("gqs_5min");
		}
		if(purchase.productId.Equals("gqs_removead"))
		{
			GameEngine.GetInstance().PurchaseCorns("REMOVEAD");
			GoogleIAB.consumeProduct("gqs_removead");
		}
		if(purchase.productId.Equals("gqs_fullpack"))
		{
			GameEngine.GetInstance().PurchaseCorns("FULL");
			GoogleIAB.consumeProduct("gqs_fullpack");
		}

		
	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( GetType().ToString() + "purchaseFailedEvent: " + error );

		// Every failure reaches the game as the same "FAIL" code; the error text is only logged
		// and is not passed on.
		GameEngine.GetInstance().PurchaseCorns("FAIL");
		
	}
	
	
	/// <summary>
	/// Consume results are only logged, because the reward was already granted in
	/// purchaseSucceededEvent.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( GetType().ToString() + "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( GetType().ToString() + "consumePurchaseFailedEvent: " + error );
	}
}
