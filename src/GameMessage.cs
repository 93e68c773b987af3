/*
 * Shows a message on this UILabel, holds it for 81 frames, then fades it by 0.01 alpha per frame.
 * Once it is invisible, each frame has a 1-in-300 chance to show a random tip, which restarts the
 * cycle.
 */
using UnityEngine;

public class GameMessage : MonoBehaviour {
    private static GameMessage _instance;
    private UILabel _label;
    private int _frameIndex = 0;

    void Start() {
        _instance = this;
        _label = GetComponent(typeof(UILabel)) as UILabel;
    }

    void Update() {
        if (_frameIndex > 80) {
            if (_label.alpha > 0.0f) {
                _label.alpha -= 0.01f;
            } else {
                if (HitRandom()) {
                    ShowMessage(GameTipManager.GetInstance().GetRandomTip());
                }
            }
        } else {
            _frameIndex++;
        }
    }

    private bool HitRandom() {
        int _rand = Random.Range(0, 300);

        if (_rand == 5) {
            return true;
        } else {
            return false;
        }
    }

    public static GameMessage GetInstance() {
        return _instance;
    }

    public void ShowMessage(string s) {

        // Calls made before Start has fetched the label are ignored.
        if (_label == null) {
            return;
        }

        _label.alpha = 1.0f;
        _frameIndex = 0;
        _label.text = s;

    }

    public void Clear() {

        if (_label == null) {
            return;
        }

        // Only empties the text. The alpha and frame count keep running, so a tip can still appear
        // later.
        _label.text = string.Empty;
    }

}
