/*
 * A prop button that reports its Inspector-set __index to GameBottomViewBanner on click, and shows
 * or hides its two light sprites for focus by setting their alpha to 1 or 0.
 */
using UnityEngine;

public class PropItemScript : MonoBehaviour {
	private UISprite light1Sprite;
	private UISprite light2Sprite;
	
	public int __index;
	
	void Start () {
		light1Sprite = transform.Find("propLight1").GetComponent(typeof(UISprite)) as UISprite;
		light2Sprite = transform.Find("propLight2").GetComponent(typeof(UISprite)) as UISprite;
	}

	void Update () {
	}
	
	void OnClick (){
		GameBottomViewBanner.GetInstance().NotifyPropClicked(__index);
	}
	
	public void EnableFocus(){
		light1Sprite.alpha = 1;
		light2Sprite.alpha = 1;
	}
	
	public void DisableFocus(){
		light1Sprite.alpha = 0;
		light2Sprite.alpha = 0;
	}
}
