using UnityEngine;

/// <summary>
/// Uses the "Title" sprite for Chinese and "Title-en" for every other language.
/// </summary>
public class GameTitle : MonoBehaviour {
	
	UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		if ( LangManager.GetInstance().IsChinese() ) {
			_sprite.spriteName = "Title";
		}else{
			_sprite.spriteName = "Title-en";
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
