/*
 * Plays a one-shot blast effect: the object starts at scale 0.2, tweens over TWEEN_TIME to a size
 * set by TargetMatrix and the engine's tile width, then destroys itself when the tween completes.
 * TargetMatrix has to be set before Start runs, or the default of 3 is used.
 */
using UnityEngine;

public class BombPowerScript : MonoBehaviour
{

    private int targetMatrix = 3;      //影响范围

    private const float MAX_SCALE = 1.5f;       //当targetMatrix为3时
    private const float MAX_SCALE_1 = 1.6875f;       //当targetMatrix为4时
    private const float MAX_SCALE_2 = 2.84375f;       //当targetMatrix为5时

    private const float TWEEN_TIME = 0.3f;      //爆炸效果时长

    public int TargetMatrix
    {
        get { return targetMatrix; }
        set { targetMatrix = value; }
    }

    // Use this for initialization
    void Start()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        // The size grows with both the blast width and the tile width. With targetMatrix 3 and
        // tileWidth 80, scale is 3 * 80 / 160 = 1.5.
        float scale = targetMatrix * GameEngine.GetInstance().tileWidth * 1.0f / 160.0f;

        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(scale, scale, scale),
                                                  "time", TWEEN_TIME,
                                                  "islocal", true,
                                                  "onComplete", "ScaleTweenCompleteHandle",
                                                  "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// iTween calls this by name through onComplete, so renaming it silently breaks the
    /// self-destroy.
    /// </summary>
    private void ScaleTweenCompleteHandle()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
