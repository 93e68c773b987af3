/*
 * Each frame switches between a free-continue look (icon plus countdown from ShareManager) and a
 * paid look (price plus coin icon) by setting alphas. Updates stop while the grandparent popup is
 * closing.
 */
using UnityEngine;

public class FreeContinueIconObj : MonoBehaviour {

	private UISprite _sprite;
	public UISprite _cornsSprite;
	public UILabel _priceLabel;
	public UILabel _timeLabel;
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		

		// Looked up every frame; a missing popup script does not stop the update.
		PopupWindowBodyScript pWindow = transform.parent.parent.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
		//reduce update cost
		if((pWindow != null)&&pWindow.ClosingFlag){
			return;
		}
		if(ShareManager.GetInstance().IsFreeContinue){
			_sprite.alpha=1.0f;
			_timeLabel.alpha=1.0f;
			_priceLabel.alpha=0.0f;
			_cornsSprite.alpha=0.0f;
			_timeLabel.text = ShareManager.GetInstance().GetFreeContinueTimeString();
		}else{
			_sprite.alpha=0.0f;
			_timeLabel.alpha=0.0f;
			_priceLabel.alpha=1.0f;
			_cornsSprite.alpha=1.0f;
		}
	}
}
