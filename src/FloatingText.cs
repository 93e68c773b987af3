using UnityEngine;

/// <summary>
/// Rises Y_STEP per frame for 80 frames and fades after frame 40.
/// </summary>
public class FloatingText : MonoBehaviour {

	private float Y_STEP = 0.4f;
	private int totalFrames;
	private int _frames;

	private const int TOTAL_LAST_FRAMES = 80;
	private const int TOTAL_DISAPPEAR_FRAMES = 40;

	private UILabel _label;

	// Use this for initialization
	void Start () {
		totalFrames = TOTAL_LAST_FRAMES;
		_frames = 0;

		_label = transform.Find("textLabel").GetComponent(typeof(UILabel)) as UILabel;
	}

	public void SetYStep(float step)
	{
		Y_STEP = step;
	}
	
	// Update is called once per frame
	void Update () {
		_frames ++;
		// Destroy takes effect at the end of the frame, so the move below still runs once.
		if (_frames > TOTAL_LAST_FRAMES)
			Destroy(gameObject);
		
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + Y_STEP,transform.localPosition.z);
		
		if (_frames > TOTAL_DISAPPEAR_FRAMES)
		{
			// Multiplying by 0.9 per frame leaves about 0.9^40≈0.015 of the alpha by frame 80.
			_label.alpha = _label.alpha * 0.9f;
		}
	}
}
