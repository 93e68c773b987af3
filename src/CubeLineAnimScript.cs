/*
 * Cycles a UISprite through the names CubeLine1 to CubeLine8, moving to the next name on every
 * fourth Update frame. A full loop therefore takes 32 frames before it wraps back to 1.
 */
using UnityEngine;

public class CubeLineAnimScript : MonoBehaviour {


	private UISprite _sprite;
	private int frameIndex;

	private const int MAX_AMIN_CLIPS = 8;
	private const int ANIM_FRAME_PER_CLIP = 4;

	private int clipIndex = 1;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		frameIndex++;
		if ((frameIndex  % ANIM_FRAME_PER_CLIP) != 0)
			return;
		
		_sprite.spriteName = "CubeLine" + clipIndex;
		
		clipIndex ++;
		if (clipIndex > MAX_AMIN_CLIPS)
			clipIndex = 1;

	}
}
