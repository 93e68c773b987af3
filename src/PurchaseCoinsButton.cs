/*
 * Opens the gold corn purchase window on click, and darkens and shrinks a child sprite while the
 * button is pressed.
 */
using UnityEngine;

public class PurchaseCoinsButton : MonoBehaviour {
	
	UISprite _targetSprite;

	// Use this for initialization
	void Start () {
		// Needs a child named exactly "Sprite (purchaseButton)"; without it Find returns null and
		// Start throws.
		_targetSprite = transform.Find("Sprite (purchaseButton)").GetComponent(typeof(UISprite))as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
			
		MessageWindow.GetInstance().PurchaseGoldCorns();
	}
	
	void OnPress(bool pressed){
		// While pressed the sprite is 40% grey at scale 37; on release it goes back to white at
		// scale 40.
		if ( pressed ) {
			_targetSprite.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
			_targetSprite.transform.localScale = new Vector3(37, 37, 1);
		}else{
			_targetSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_targetSprite.transform.localScale = new Vector3(40, 40, 1);
		}
	}
}
