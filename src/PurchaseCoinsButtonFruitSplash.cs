/*
 * Turns a shop button's click into the IAPConnection purchase call for the product set in
 * _purchaseType. While a purchase is already in progress, it shows a wait warning and starts no
 * new request. Only the remove-ad button swaps its sprite on press and release.
 */
using UnityEngine;

public class PurchaseCoinsButtonFruitSplash : MonoBehaviour {

	/// <summary>
	/// Unity stores enum fields by their numeric value. The entries after 5 take 6 to 10 in order,
	/// so inserting or reordering entries changes what buttons already placed in scenes will buy.
	/// </summary>
	public enum PurchaseType{
		PURCHASE_COINS_2000=0,
		PURCHASE_COINS_5000=1,
		PURCHASE_COINS_12000=2,
		PURCHASE_COINS_21000=3,
		PURCHASE_COINS_32000=4,
		PURCHASE_COINS_45000=5,
		PURCHASE_COINS_99999,
		
		PURCHASE_EXT_2MIN,
		PURCHASE_EXT_5MIN,
		PURCHASE_FULL,
		REMOVE_AD,
	}
	public PurchaseType _purchaseType;
	
	private UISprite _sprite;	
	// Use this for initialization
	void Start () {
	 	_sprite=this.GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void CheckExtLife(){
	}
	void CheckRemoveAD(){
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		// This guard keeps a second purchase from starting while IAPConnection still reports one
		// in progress.
		if(IAPConnection.GetInstance().Purchasing){
			MessageWindow.GetInstance().ShowWarning("Processing previous request. Please wait!");
			return;
		}
		switch (this._purchaseType) {
		case PurchaseType.PURCHASE_COINS_2000:
			IAPConnection.GetInstance().Buy2000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_5000:
			IAPConnection.GetInstance().Buy5000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_12000:
			IAPConnection.GetInstance().Buy12000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_21000:
			IAPConnection.GetInstance().Buy21000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_32000:
			IAPConnection.GetInstance().Buy32000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_45000:
			IAPConnection.GetInstance().Buy45000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_99999:
			IAPConnection.GetInstance().Buy99999Corns();
			break;
		case PurchaseType.PURCHASE_EXT_2MIN:
			IAPConnection.GetInstance().Buy2Minutes();
			break;
		case PurchaseType.PURCHASE_EXT_5MIN:
			IAPConnection.GetInstance().Buy5Minutes();
			break;
		case PurchaseType.REMOVE_AD:
			IAPConnection.GetInstance().BuyDisableAD();
			break;
		case PurchaseType.PURCHASE_FULL:
			IAPConnection.GetInstance().BuyFPackage();
			break;
		}
	}
	
	/// <summary>
	/// The pressed and released sprite names apply only to REMOVE_AD. Every other button type
	/// returns at once and keeps its sprite.
	/// </summary>
	void OnPress(bool pressed){
		
		PurchaseType c_purchaseType = this._purchaseType;
		if (c_purchaseType != PurchaseType.REMOVE_AD) {
			return;
		}
		if(pressed){
			_sprite.spriteName="SettingUIShop1";
		}else{
			_sprite.spriteName="SettingUIShop2";
		}
	}

}
