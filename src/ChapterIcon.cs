using UnityEngine;

/// <summary>
/// Shows the chapter sprite for the current stage.
/// </summary>
public class ChapterIcon : MonoBehaviour {

	UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Integer division groups stages by eight, offset by two: stages 0 to 5 give "city0",
		// stages 6 to 13 give "city1".
		int chapter = (UserManager.GetInstance().Stage + 2) / 8;
		
		_sprite.spriteName = "city"+chapter;
	
	}
}
