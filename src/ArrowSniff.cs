/*
 * Makes a sprite pulse while sniffing is on by raising its alpha each frame and wrapping it back
 * to a 0.6 floor. Sniff turns the pulse on or off. The two iTween callbacks chain into each other
 * as a fade ping-pong that continues only while sniffing is on.
 */
using UnityEngine;

public class ArrowSniff : MonoBehaviour {
	
	private float tweenTime;
	private UISprite _sprite;
	private bool sniff;
	
	private float alphaLevel = 0.6f;
	private float alphaStep = 0.03f;
	
	// Use this for initialization
	void Start () {
		tweenTime = 0.2f;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		sniff = false;
	}
	
	// Update is called once per frame
	void Update () {
		if ( sniff ) {
			_sprite.alpha += alphaStep;
			
			// Example: starting at 0.6 and rising 0.03 per frame, alpha passes 1.0 after 14 frames
			// (1.02) and snaps back to 0.6, so the pulse speed depends on frame rate.
			if ( _sprite.alpha > 1.0f ) {
				_sprite.alpha = alphaLevel;
			}
			
			_sprite.MarkAsChanged();
		}
	}

	
	void FadeInFinish(){
		// Returning when off breaks the FadeIn and FadeOut callback chain.
		if ( !sniff ) {
			return;
		}
		
		Debug.Log("Arrow sniff pang");
		iTween.ColorTo(gameObject, iTween.Hash("color", new Color(1, 1, 1, 1), "time", tweenTime, "onComplete", "FadeOutFinish", "onCompleteTarget", gameObject));
	}
	
	void FadeOutFinish(){
		if ( !sniff ) {
			return;
		}
		
		Debug.Log("Arrow sniff ping");
		iTween.ColorTo(gameObject, iTween.Hash("color", new Color(1, 1, 1, 0.6f), "time", tweenTime, "onComplete", "FadeInFinish", "onCompleteTarget", gameObject));
	}
	
	public void Sniff(bool on){
		sniff = on;
		// Turning off puts the sprite back at the 0.6 resting alpha instead of leaving it wherever
		// the pulse stopped.
		if ( !on ) {
			_sprite.alpha = alphaLevel;
		}
	}
}
