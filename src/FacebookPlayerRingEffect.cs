/*
 * Pulses a ring sprite. Each frame it grows the transform by 1.5% and lowers alpha by a decaying
 * step. Once the ring is nearly transparent, it resets alpha to 1 and calls MakePixelPerfect
 * again.
 */
using UnityEngine;

public class FacebookPlayerRingEffect : MonoBehaviour {

	private UISprite _sprite;

	private const int MIN_SIZE = 80;
	private const int MAX_SIZE = 120;

	private float alphaStep;
	private const float ALPHA_INIT_STEP = 0.15f;
	private const float ALPHA_MIN_STEP = 0.02f;
	private const float ALPHA_STEP_DECAY = 0.4f;

	private const float SCALE_STEP = 1.015f;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = 1;
		alphaStep = ALPHA_INIT_STEP;
		_sprite.MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () {
		_sprite.alpha -= alphaStep;
		// Trace: alpha goes 0.85, 0.79, 0.766 while the step goes 0.15, 0.06, 0.024, and then the
		// step clamps at 0.02.
		alphaStep = alphaStep * ALPHA_STEP_DECAY;
		if (alphaStep < ALPHA_MIN_STEP)
			alphaStep = ALPHA_MIN_STEP;

		transform.localScale = transform.localScale * SCALE_STEP;

		if (_sprite.alpha <= 0.05f)
		{
			_sprite.alpha = 1;
			alphaStep = ALPHA_INIT_STEP;
			_sprite.MakePixelPerfect();
		}
		else if (_sprite.alpha <= 0.2f)
		{
			// This is reassigned after the decay and clamp, so below 0.2 each later frame
			// subtracts 0.01.
			alphaStep = 0.01f;
		}
	}
}
