/*
 * Shrinks a star sprite from three times TargetScale down to TargetScale while fading it in, then
 * notifies StagePassPanel and destroys itself. The creator must set TargetScale before the first
 * Update, or the scale stays at zero.
 */
using UnityEngine;

public class StarScaleInEffect : MonoBehaviour {
	
	private const float SCALE_STEP = 0.1f;
	private const float ALPHA_STEP = 0.05f;
	
	private float scaleAmt = 3.0f;
	private float alphaAmt = 0.0f;
	
	private Vector3 targetScale;
	
	UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		scaleAmt -= SCALE_STEP;
		
		// Alpha follows scale: it is 0.5 at scale 2 and 1 at scale 1.
		alphaAmt = (3.0f - scaleAmt) / 2.0f;
			
		
		// Scale reaches about 1 after 20 steps of 0.1, though float rounding may add a frame.
		// Destroy is deferred, so this frame's alpha and scale are still applied.
		if ( scaleAmt <= 1.0f ) {
			StagePassPanel.GetInstance().StageStarScaleFinish();
			Destroy( gameObject );
		}
		
		_sprite.alpha = alphaAmt;
		
		transform.localScale = new Vector3(targetScale.x * scaleAmt, targetScale.y * scaleAmt, targetScale.z * scaleAmt);
		
	}
	
	
	public Vector3 TargetScale{
		set{
			targetScale = value;
		}
		
		get{
			return targetScale;
		}
	}
}
