/*
 * Drives a power effect that glows in place and then flies onto a fruit to give it a power. While
 * idle, Start and the two scale handlers pulse light 3 between 1.2x and 0.8x and light 4 between
 * 0.82x and 0.7x, and Update spins lights 1 and 2 in opposite directions. FlyToRandomFruit or
 * FlyToRandomFruitEx shrinks the effect and tweens it a short hop. FlyUpTweenCompleteHandle then
 * picks a random fruit from the engine and flies onto it, and FlyDownTweenCompleteHandle hands
 * PowerType to the fruit's GameCube and destroys itself. The engine is told the flight started,
 * and each exit of either handler tells it the flight stopped.
 */
using System;
using UnityEngine;

public class CubePowerScript : MonoBehaviour
{
    public bool magicFlag = false;
 
    private UISprite spriteLight1;
    private UISprite spriteLight2;
    private UISprite spriteLight3;
    private UISprite spriteLight4;

    /// <summary>
    /// Degrees per second, because Update multiplies by Time.deltaTime. The opposite signs turn the
    /// two lights in opposite directions.
    /// </summary>
    const int LIGHT_1_SPEED = 50;
    const int LIGHT_2_SPEED= -30;
    const float SCALE_TWEEN_TIME_3 = 0.8f;

    Vector3 sprite3OrigScale;
    Vector3 sprite4OrigScale;

    Quaternion sprite4OrigRotation;

    int _powerType;

    /// <summary>
    /// Set by FlyUpTweenCompleteHandle and read when the down flight ends; it stays null if no
    /// fruit was found.
    /// </summary>
    GameObject targetCubeObj;       //果子变身为特效后的 飞入果子对象
    private bool scaleFlag3 = true;

    private const float FLY_UP_TWEEN_TIME = 1.8f;
    private const float FLY_DOWN_TWEEN_TIME = 0.2f;
    private const int FLY_OFFSET_Y = 100;

    /// <summary>
    /// Write-only. It must be set before the landing handler passes it to the fruit.
    /// </summary>
    public int PowerType
    {
        set { _powerType = value; }
    }

    // Use this for initialization
    void Start()
    {
        spriteLight1 = transform.Find("powerLight1").GetComponent( typeof (UISprite)) as UISprite;
        spriteLight2 = transform.Find("powerLight2").GetComponent( typeof (UISprite)) as UISprite;
        spriteLight3 = transform.Find("powerLight3").GetComponent( typeof (UISprite)) as UISprite;
        spriteLight4 = transform.Find("powerLight4").GetComponent( typeof (UISprite)) as UISprite;

        spriteLight1.depth = 0;
        spriteLight2.depth = 0;
        spriteLight3.depth = 0;
        // Light 4 draws above the other lights but stays hidden at alpha 0 until the effect lands
        // on a fruit.
        spriteLight4.depth = 1;

        spriteLight4.alpha = 0;
        sprite3OrigScale = spriteLight3.transform.localScale;
        sprite4OrigScale = spriteLight4.transform.localScale;
        sprite4OrigRotation = spriteLight4.transform.localRotation;

        // Only light 3's tweens name a completion handler, so its handlers also restart light 4.
        // Both use SCALE_TWEEN_TIME_3, which keeps them in step.
        iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale", sprite3OrigScale * 1.2f,
                                                               "time", SCALE_TWEEN_TIME_3,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear,
                                                               "onComplete", "ScaleTweenCompleteHandle1",
                                                          "onCompleteTarget", gameObject));

        iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale", sprite4OrigScale * 0.82f,
                                                               "time", SCALE_TWEEN_TIME_3,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear
                                                          ));
    }

    /// <summary>
    /// Second half of the pulse: shrinks light 3 to 0.8x and light 4 to 0.7x, then hands over to
    /// ScaleTweenCompleteHandle2.
    /// </summary>
    private void ScaleTweenCompleteHandle1()
    {
        iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale", sprite3OrigScale * 0.8f,
                                                               "time", SCALE_TWEEN_TIME_3,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear,
                                                               "onComplete", "ScaleTweenCompleteHandle2",
                                                          "onCompleteTarget", gameObject));

        iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale", sprite4OrigScale * 0.7f,
                                                               "time", SCALE_TWEEN_TIME_3,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear
                                                          ));
    }

    /// <summary>
    /// Grows the lights back to their Start targets and points onComplete at
    /// ScaleTweenCompleteHandle1 again, so the pulse repeats until the object is destroyed.
    /// </summary>
    private void ScaleTweenCompleteHandle2()
    {
        iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale", sprite3OrigScale * 1.2f,
                                                               "time", SCALE_TWEEN_TIME_3,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear,
                                                               "onComplete", "ScaleTweenCompleteHandle1",
                                                          "onCompleteTarget", gameObject));
        iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale", sprite4OrigScale * 0.82f,
                                                               "time", SCALE_TWEEN_TIME_3,
                                                               "islocal", true,
                                                               "easetype", iTween.EaseType.linear
                                                          ));
    }

    // Update is called once per frame
    void Update()
    {
        spriteLight1.transform.Rotate(new Vector3(0, 0, 1), LIGHT_1_SPEED * Time.deltaTime);
        spriteLight2.transform.Rotate(new Vector3(0, 0, 1), LIGHT_2_SPEED * Time.deltaTime);
    }

    /// <summary>
    /// Goes to a fixed height tied to the engine's top row instead of hopping relative to the
    /// current position.
    /// </summary>
    public void FlyToRandomFruitEx()
    {

        Debug.Log("FlyToRandomFruitEx  enter");

        // Lights move to depth 60 for the flight, and light 4 is hidden and reset to the rotation
        // saved in Start.
        spriteLight1.depth = 60;
        spriteLight2.depth = 60;
        spriteLight3.depth = 60;
        spriteLight4.alpha = 0;
        spriteLight4.transform.localRotation = sprite4OrigRotation;

        GameEngine.GetInstance().NotifyCubePowerFlyStarted();

        // SCALE_TWEEN_TIME_3 (0.8) also serves as the target scale, so the effect shrinks to 0.8
        // over 0.8 seconds.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3),
                                                            "time", SCALE_TWEEN_TIME_3,
                                                            "islocal", true,
                                                            "easetype", iTween.EaseType.linear));

        // Example: CurrentTopRow 10 with tileHeight 80 gives 10 * 80 - 100 = 700.
        float nextY = (GameEngine.GetInstance().CurrentTopRow * GameEngine.GetInstance().tileHeight - FLY_OFFSET_Y);

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, nextY, transform.localPosition.z),
                                                        "time", FLY_UP_TWEEN_TIME,
                                                        "islocal", true,
                                                        "easetype", iTween.EaseType.linear,
                                                         "onComplete", "FlyUpTweenCompleteHandle",
                                                        "onCompleteTarget", gameObject));
    }

    public void FlyToRandomFruit()
    {

        // The child sprites are looked up again here, so this works even if Start has not assigned
        // them yet.
        spriteLight1 = transform.Find("powerLight1").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight2 = transform.Find("powerLight2").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight3 = transform.Find("powerLight3").GetComponent(typeof(UISprite)) as UISprite;
        spriteLight4 = transform.Find("powerLight4").GetComponent(typeof(UISprite)) as UISprite;

        spriteLight1.depth = 60;
        spriteLight2.depth = 60;
        spriteLight3.depth = 60;
        spriteLight4.alpha = 0;
        spriteLight4.transform.localRotation = sprite4OrigRotation;

        GameEngine.GetInstance().NotifyCubePowerFlyStarted();

        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3, SCALE_TWEEN_TIME_3),
                                                            "time", SCALE_TWEEN_TIME_3,
                                                            "islocal", true,
                                                            "easetype", iTween.EaseType.linear));

        // The hop is 100 units up, unless the effect is already above the threshold below, in
        // which case it hops 100 down.
        float nextY = transform.localPosition.y + FLY_OFFSET_Y;

        // Example: tileHeight 80 and panel y -200 give 720 + 200 - 60 = 860, so an effect at y 900
        // hops down to 800.
        if (transform.localPosition.y > GameEngine.GetInstance().tileHeight * 9 - GameEngine.GetInstance().GamePanel.transform.localPosition.y - 60)
        {
            nextY = transform.localPosition.y - FLY_OFFSET_Y;
        }


        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, nextY, transform.localPosition.z),
                                                       "time", FLY_UP_TWEEN_TIME,
                                                       "islocal", true,
                                                       "easetype", iTween.EaseType.linear,
                                                        "onComplete", "FlyUpTweenCompleteHandle",
                                                       "onCompleteTarget", gameObject));
    }

    private void FlyUpTweenCompleteHandle()
    {
        int xCo, yCo;

        // The engine fills xCo and yCo with the fruit's cell, which GetCubePosition turns back
        // into a local position.
        targetCubeObj = GameEngine.GetInstance().GetARandomFruit(out xCo, out yCo);

        // When no fruit is available the effect ends here, and the flight is reported stopped.
        if (targetCubeObj == null)
        {
            GameEngine.GetInstance().NotifyCubePowerFlyStopped();

            Destroy(gameObject);

            return;
        }
        
        // The move takes 0.2 seconds but the rescale takes 0.8, so the landing handler runs before
        // the scale reaches 1.
        iTween.MoveTo(gameObject, iTween.Hash("position", GameEngine.GetInstance().GetCubePosition(xCo, yCo),
                                                "time", FLY_DOWN_TWEEN_TIME,
                                                "islocal", true,
                                                "easetype", iTween.EaseType.linear,
                                                     "onComplete", "FlyDownTweenCompleteHandle",
                                                "onCompleteTarget", gameObject));

        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1),
                                                    "time", SCALE_TWEEN_TIME_3,
                                                    "islocal", true,
                                                    "easetype", iTween.EaseType.linear));
    }

    private void FlyDownTweenCompleteHandle()
    {
        // The fruit can be destroyed during the flight. Unity's == treats a destroyed object as
        // null, so this check catches that case.
        if (targetCubeObj == null)
        {
            GameEngine.GetInstance().NotifyCubePowerFlyStopped();

            Destroy(gameObject);

            return;
        }

        // The effect is placed at the fruit's origin, and light 4 is shown on top at depth 62.
        transform.parent = targetCubeObj.transform;
        transform.localPosition = new Vector3(0, 0, 0);

        spriteLight4.alpha = 1;
        spriteLight1.depth = 0;
        spriteLight2.depth = 0;
        spriteLight3.depth = 0;
        spriteLight4.depth = 62;

        GameCube targetCube = targetCubeObj.GetComponent(typeof(GameCube)) as GameCube;

        // Random.Range(1, 21) gives 1 to 20, so variant is 1 or 2 with even odds.
        int roll = UnityEngine.Random.Range(1, 21);

        // An even roll gives variant 1 and an odd roll gives variant 2.
        int variant = roll % 2 == 0 ? 1 : 2;

        Debug.Log ("FlyDownTweenCompleteHandle   stage=" + UserManager.GetInstance ().Stage);
        Debug.Log ("FlyDownTweenCompleteHandle   stage=" + GameEngine.GetInstance ().Stage3PowerFlag);

        // On stage 3, when the engine's Stage3PowerFlag is set, variant 2 is forced.
        if (UserManager.GetInstance().Stage == 3 && GameEngine.GetInstance ().Stage3PowerFlag )
        {
            variant = 2;
        }

        // Variant 2 turns light 4 by 90 degrees about z.
        if (variant == 2)
        {
            spriteLight4.transform.Rotate(new Vector3(0, 0, 1), 90);
        }


        // The fruit must carry a GameCube component; otherwise targetCube is null and this call
        // throws.
        targetCube.NotifyCubePowerGenEx(_powerType);

        // The engine is told the flight stopped only after the fruit has received its power.
        GameEngine.GetInstance().NotifyCubePowerFlyStopped();

        Destroy(gameObject);
    }
}
