/*
 * Plays a short burst on this UISprite. It starts at a random spin, then fades and grows each
 * frame, sized from the game's tile, and destroys itself after 25 updates.
 */
using UnityEngine;

public class FruitSplitScript : MonoBehaviour {
    private UISprite _sprite;
    private const int LAST_FRAME = 24;
    private int frameIndex = 0;
    private const float SCALE_STEP_FLIP = 0.002f;

    private float scaleStep = 0.04f;
    private float scaleAmt = 0.8f;

    void Start() {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.transform.Rotate(new Vector3(0,0,1), Random.Range(1,360));
    }

    void Update() {
        frameIndex++;
        _sprite.alpha = 1.5f-(float)frameIndex*1.0f/LAST_FRAME;

        // The growth step shrinks by 0.002 per frame until it is about 0.002, then stays there, so
        // the sprite keeps growing but slows. On frame 1 the step is 0.038 and the scale factor
        // 0.838.
        if( scaleStep>SCALE_STEP_FLIP ) {
            scaleStep-=SCALE_STEP_FLIP;

        }

        scaleAmt+=scaleStep;

        _sprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth*scaleAmt, GameEngine.GetInstance().tileHeight*scaleAmt, 1);
        if( frameIndex>LAST_FRAME ) {
            //消除自身
            Destroy(gameObject);
        }
    }

}
