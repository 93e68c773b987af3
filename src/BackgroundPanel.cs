/*
 * Drives a background sprite through three modes. ShowMainBg, ShowGameBg and ShowMapBg each set a
 * status and a starting color, and Update then moves the sprite's alpha by gameBgAlphaStep each
 * frame toward that mode's target, rewriting the color as white. Other code reaches the component
 * through the static instance set in Start.
 */
using UnityEngine;

public class BackgroundPanel : MonoBehaviour {
	
	private static BackgroundPanel _instance;

	int status;
	const int STATUS_MAIN = 1;
	const int STATUS_GAME = 2;
	const int STATUS_MAP = 3;

	UISprite _sprite;

	float mainBgAlpha = 1.0f;
	float gameBgAlpha = 0.4f;
	float mapBgAlpha = 1.0f;
	/// <summary>
	/// At 0.004 per frame, the game-mode fade from 1.0 down to 0.4 takes 150 frames.
	/// </summary>
	float gameBgAlphaStep = 0.004f;
	// Use this for initialization
	void Start () {
		// GetInstance returns null until this Start has run.
		_instance = this;	
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;

		ShowMainBg();
		status = STATUS_MAIN;
	}
	
	// Update is called once per frame
	void Update () {
		if (_sprite == null)
			return;

		if (status == STATUS_MAIN)
		{
			// ShowMainBg already sets alpha to 1, so in main mode the clamp keeps it at
			// mainBgAlpha.
			float a = _sprite.alpha + gameBgAlphaStep;
			if (a > mainBgAlpha)
				a = mainBgAlpha;
			
			_sprite.color = new Color(1,1,1,a);
		}
		else if (status == STATUS_MAP)
		{
			// mapBgAlpha is 1.0, so after ShowMapBg sets alpha 0 this clamp lifts it to 1 on the
			// next frame.
			float a = _sprite.alpha - gameBgAlphaStep;
			if (a < mapBgAlpha)
				a = mapBgAlpha;
			
			_sprite.color = new Color(1,1,1,a);

		}
		else
		{
			float a = _sprite.alpha - gameBgAlphaStep;
			if (a < gameBgAlpha)
				a = gameBgAlpha;
			
			_sprite.color = new Color(1,1,1,a);
			
		}
	}
	
	public static BackgroundPanel GetInstance()
	{
		return _instance;
	}
	
	public void ShowMapBg()
	{
		Debug.Log("ShowMapBg  enter");

		status = STATUS_MAP;
		
		_sprite.color = new Color(0,0,0,0);
	}

	public void ShowMainBg()
	{
		Debug.Log("ShowMainBg  enter");
		
		status = STATUS_MAIN;
		
		transform.localPosition = new Vector3(0,0,8);
		_sprite.color = new Color(0,0,0,1);
		// Sets the sprite size to the screen's pixel size times MyUIRoot's UICameraSize factor.
		transform.localScale = new Vector3(Screen.width * MyUIRoot.GetInstance().UICameraSize(),Screen.height * MyUIRoot.GetInstance().UICameraSize(),1);
	}
	
	public void ShowGameBg()
	{
		Debug.Log("ShowGameBg  enter");
		
		status = STATUS_GAME;
			
		transform.localPosition = new Vector3(0,0,8);
		_sprite.color = new Color(0,0,0,1);
		transform.localScale = new Vector3(768,1024,1);

		transform.localScale = new Vector3(Screen.width * MyUIRoot.GetInstance().UICameraSize(),Screen.height * MyUIRoot.GetInstance().UICameraSize(),1);
	}
}
