/*
 * Wraps Google Play billing behind a lazily created singleton. Each Buy method names one product
 * ID and hands it to GoogleIAB. The outcome arrives later as a GoogleIABManager event rather than
 * as a return value, so none of these calls reports success itself.
 */
using UnityEngine;

public class IAPConnection  {

	private const int IAP_CONNECTION_TIME_OUT = 60;
	
	private bool _purchasing;


	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern bool CanPurchase();

	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy2000C();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy5000C();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy12000C();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy21000C();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy32000C();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy45000C();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy99999C();

	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy2Min();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void Buy5Min();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void BuyRemoveAD();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void BuyFullPack();

	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void RestorePurchase();
	private static IAPConnection _instance;

	private IAPConnection(){

	}

	/// <summary>
	/// Creates the single instance on the first call; the private constructor keeps other code from
	/// making a second one.
	/// </summary>
	public static IAPConnection GetInstance() {
		if (_instance == null) {
			_instance = new IAPConnection();
		}
		
		return _instance;
	}


	
	public string GetFURL()
	{
		return string.Empty;
	}

	public string GetFSourceApp() {
		
		return string.Empty;
	}
	
	public void ReadProductInfo() 
	{
		
		
	}
	


	public bool NetworkActive() {
		
		return true;
	}

	/// <summary>
	/// Consuming first clears any earlier, still-owned copy of this managed product, because Google
	/// Play will not sell an owned product again until it is consumed. The purchase request then
	/// opens the billing flow. The ID string must match the one the success handler checks and the
	/// list queried when billing starts.
	/// </summary>
	public void Buy2000Corns()
	{
		
		GoogleIAB.consumeProduct("gqs_2000coins");
		GoogleIAB.purchaseProduct("gqs_2000coins");
	}
	
	public void Buy5000Corns()
	{

		
		GoogleIAB.consumeProduct("gqs_5000coins");
		GoogleIAB.purchaseProduct("gqs_5000coins");
	}
	
	public void Buy12000Corns()
	{

		GoogleIAB.consumeProduct("gqs_12000coins");
		GoogleIAB.purchaseProduct("gqs_12000coins");
	}
	
	public void Buy21000Corns()
	{
		
		GoogleIAB.consumeProduct("gqs_21000coins");
		GoogleIAB.purchaseProduct("gqs_21000coins");
	}
	
	public void Buy32000Corns()
	{
		
		GoogleIAB.consumeProduct("gqs_32000coins");
		GoogleIAB.purchaseProduct("gqs_32000coins");
	}
	
	public void Buy45000Corns()
	{
		
		GoogleIAB.consumeProduct("gqs_45000coins");
		GoogleIAB.purchaseProduct("gqs_45000coins");
	}
	
	public void Buy99999Corns()
	{

		GoogleIAB.consumeProduct("gqs_99999coins");
		GoogleIAB.purchaseProduct("gqs_99999coins");
	}
	
	public void Buy2Minutes()
	{
		
		GoogleIAB.consumeProduct("gqs_2min");
		GoogleIAB.purchaseProduct("gqs_2min");
	}
	
	public void Buy5Minutes()
	{
		
		GoogleIAB.consumeProduct("gqs_5min");
		GoogleIAB.purchaseProduct("gqs_5min");
	}
	public void BuyDisableAD()
	{
		
		GoogleIAB.consumeProduct("gqs_removead");
		GoogleIAB.purchaseProduct("gqs_removead");
	}
	
	public void BuyFPackage()
	{
		
		GoogleIAB.consumeProduct("gqs_fullpack");
		GoogleIAB.purchaseProduct("gqs_fullpack");
	}
	
	public void RestorePurchaseEx()
	{
		
	}

	/// <summary>
	/// A plain stored flag. Its value does not change what the Buy methods here do; they send their
	/// requests either way.
	/// </summary>
	public bool Purchasing {
		get {
			return this._purchasing;
		}
		set {
			_purchasing = value;
		}
	}
}
