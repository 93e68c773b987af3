/*
 * Grows the sprite by 0.1 of its starting scale each frame while fading alpha by 0.04, then
 * destroys the object.
 */
using UnityEngine;

public class StarScaleOutEffect : MonoBehaviour {
	
	private const float ALPHA_STEP = 0.04f;
	private const float SCALE_STEP = 0.1f;
	
	private Vector3 origScale;
	
	private float scaleAmt = 1.0f;
	private float alphaAmt = 1.0f;
	
	private UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		origScale = transform.localScale;
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	
		scaleAmt += SCALE_STEP;
		alphaAmt -= ALPHA_STEP;
		
		// Example: alpha reaches zero after about 25 frames, when scale is about 3.5; Destroy is
		// deferred, so that frame's values still apply.
		if ( alphaAmt <= 0.0f) {
			Destroy(gameObject);
		}
		
		transform.localScale = new Vector3(origScale.x * scaleAmt, origScale.y * scaleAmt, origScale.z * scaleAmt);
		_sprite.alpha = alphaAmt;
	}
}
