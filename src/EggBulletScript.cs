/*
 * Flies an egg sprite onto a target cube and makes that cube grow. SetType and FlyTo must be
 * called before Start. Start picks the sprite by type, tweens to the cube over FLY_UP_TWEEN_TIME
 * and plays a sound. When the tween ends, EggGrow is called on the cube. The engine's FlyEggNumber
 * counts eggs in flight: it goes up in Start and down when the flight ends.
 */
using UnityEngine;

public class EggBulletScript : MonoBehaviour
{

    UISprite _sprite;

    GameObject targetCubeObj;

    int targetType;

    private const float FLY_UP_TWEEN_TIME = 0.5f;

    float speed = 10f;
    float SPPED_STEP_PER_FRAME = 1f;
    float SPPED_STEP_PER_FRAME_ACC = 0.75f;

    // Use this for initialization
    void Start()
    {
        _sprite = GetComponent (typeof(UISprite)) as UISprite;

        // Type 31 shows cubeEgg1; every other value shows cubeEgg2.
        if (targetType == 31)
        {
            _sprite.spriteName = "cubeEgg1";
        }
        else
        {
            _sprite.spriteName = "cubeEgg2";
        }

        _sprite.MakePixelPerfect();

        // Without a target the egg is destroyed before it is counted, so FlyEggNumber stays
        // balanced.
        if (targetCubeObj == null)
        {
            Destroy(gameObject);
            return;
        }

        GameEngine.GetInstance().FlyEggNumber += 1;

        iTween.MoveTo(gameObject, iTween.Hash("position", targetCubeObj.transform.localPosition,
                                                        "time", FLY_UP_TWEEN_TIME,
                                                        "islocal", true,
                                                        "onComplete", "FlyUpTweenCompleteHandle",
                                                       "onCompleteTarget", gameObject));

        MusicManager.GetInstance ().PlaySE( 32, 100, 3);
    }

    private void FlyUpTweenCompleteHandle()
    {
        // Destroy is deferred to the end of the frame, so the lines below still run.
        Destroy(gameObject);

        // If the cube was destroyed during the flight, the growth is skipped but the counter is
        // still lowered.
        if (targetCubeObj != null)
        {
            GameCube targetCube = targetCubeObj.GetComponent(typeof(GameCube)) as GameCube;
            targetCube.EggGrow();
        }

        GameEngine.GetInstance().FlyEggNumber -= 1;
    }

    public void SetType(int type)
    {
        targetType = type;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Takes the cube's game object, so the tween follows that object's local position as it is at
    /// Start.
    /// </summary>
    public void FlyTo(GameCube cubeScript)
    {
        targetCubeObj = cubeScript.gameObject;
    }

}
