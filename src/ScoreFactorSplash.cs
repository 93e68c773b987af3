/*
 * Flashes the sprite while splashing is on, making it white on one frame in four and tinted blue
 * on the others.
 */
using UnityEngine;

public class ScoreFactorSplash : MonoBehaviour {
	
	private int _splashIndex = 0;
	UISprite _sprite;
	private bool _splash = false;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_splash = false;
	}
	
	// Update is called once per frame
	void Update () {
		if ( !_splash ) {
			return;
		}
		
		_splashIndex++;
		
		// Example: counter values 4, 8 and 12 show white, while 5 to 7 are blue. The counter is
		// never reset, and turning splashing off keeps the last color.
		if ( _splashIndex % 4 == 0 ) {
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}else{
			_sprite.color = new Color(0.5f, 0.5f, 1.0f, 1.0f);
		}
	}
	
	
	public void Splash(bool on){
		_splash = on;
	}
}
