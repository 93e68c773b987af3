/*
 * Fades this object's UILabel frame by frame, then destroys the object.
 */
using UnityEngine;

public class FruitScoreScript : MonoBehaviour {
    private UILabel _label;
    private const int LAST_FRAME = 16;
    private int frameIndex = 0;

    void Start() {
        _label = GetComponent(typeof(UILabel)) as UILabel;
    }

    void Update() {
        frameIndex++;
        // Alpha falls by 1/16 per frame: 1.4375 on frame 1 and 1.0 on frame 8. Frame 17 passes
        // LAST_FRAME and destroys the object.
        _label.alpha = 1.5f-(float)frameIndex*1.0f/LAST_FRAME;
        if( frameIndex>LAST_FRAME ) {
            //消除自身
            Destroy(gameObject);
        }
    }

}
