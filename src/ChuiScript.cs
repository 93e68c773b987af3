/*
 * Rocks its object back and forth forever between 90 and 0 degrees about the local z axis. Start
 * tweens to 90, and each completion handler starts the tween to the other angle, naming the other
 * handler as its onComplete. Each leg takes tweenTime, and nothing in the class stops the loop.
 * Start also stores the instance in a static field that GetInstance returns.
 */
using UnityEngine;

public class ChuiScript : MonoBehaviour
{

    private float tweenTime = 0.2f;

    /// <summary>
    /// Holds the instance whose Start ran last; it stays null until then.
    /// </summary>
    private static ChuiScript _instance = null;

    // Use this for initialization
    void Start()
    {
        _instance = this;

        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0.0f, 0.0f, 90f),
                                       "time", tweenTime,
                                       "islocal", true,
                                       "onComplete", "RotationFadeInComplete",
                                       "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Runs when the turn to 90 degrees ends and sends the object back to 0.
    /// </summary>
    private void RotationFadeInComplete()
    {
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0.0f, 0.0f, 0.0f),
                                             "time", tweenTime,
                                             "islocal", true,
                                             "onComplete", "RotationFadeOutComplete",
                                             "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Runs when the return to 0 ends and restarts the turn to 90, which closes the loop.
    /// </summary>
    private void RotationFadeOutComplete()
    {
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0.0f, 0.0f, 90f),
                                             "time", tweenTime,
                                             "islocal", true,
                                             "onComplete", "RotationFadeInComplete",
                                             "onCompleteTarget", gameObject));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns null if no instance has started yet.
    /// </summary>
    public static ChuiScript GetInstance()
    {
        return _instance;
    }
}
