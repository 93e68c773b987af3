/*
 * Animates a bonus pickup. It drifts upward for a random number of frames, then eases toward the
 * fixed local point (90, 700). On frame FLY_FRAMES it adds one second through the game engine and
 * destroys itself. All timing counts frames, not seconds, so the speed depends on the frame rate.
 */
using UnityEngine;

public class ClockBulet : MonoBehaviour
{

    int _frames;

    float _targetX;
    float _targetY;

    Vector3 _targetPos;

    const int FLY_FRAMES = 60;

    float _speedFacter;

    int _aiIndex;

    int WAIT_FRAMES = 20;

    // Use this for initialization
    void Start()
    {
        _frames = 0;

        _targetX = 90.0f;
        _targetY = 700.0f;

        // Integer Random.Range leaves out the upper bound, so the rise lasts 10 to 19 frames at 2
        // units per frame.
        WAIT_FRAMES = Random.Range(10, 20);

        _targetPos = new Vector3(_targetX, _targetY, transform.localPosition.z);
    }

    // Update is called once per frame
    void Update()
    {
        _frames ++;

        if (_frames < WAIT_FRAMES)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 2.0f, transform.localPosition.z);
        }
        else
            if (_frames < FLY_FRAMES)
            {
                // _speedFacter starts at 0 and rises by 0.01 each easing frame. The object covers
                // 1%, then 2%, then 3% of the remaining gap, so the approach speeds up.
                _speedFacter += 0.01f;
                float stepX = (_targetPos.x - transform.localPosition.x) * _speedFacter;
                float stepY = (_targetPos.y - transform.localPosition.y) * _speedFacter;

                transform.localPosition = new Vector3(transform.localPosition.x + stepX, transform.localPosition.y + stepY, transform.localPosition.z);
            }
            else
            {
                ScoreBulet bulet = GetComponent (typeof(ScoreBulet)) as ScoreBulet;

                // Reached on frame 60. Destroy stops later updates, so the time is added once.
                GameEngine.GetInstance().AddTime(1.0f);

                Destroy(gameObject);
            }
    }
}
