/*
 * Scrolls the parent UIPanel upward at a fixed speed until it reaches a set height, moving the
 * panel's clip range the opposite way so the visible area stays put while the content moves. Start
 * records the starting position and clip, ScrollFromStart rewinds to them and begins scrolling,
 * and Update advances the scroll each frame.
 */
using UnityEngine;


public class AutoScrollLabel : MonoBehaviour {
	private static AutoScrollLabel _instance;

	private bool scrolling = false;
	/// <summary>
	/// Units per second; it is multiplied by Time.deltaTime, so at 60 frames per second each step
	/// is about 0.33 units.
	/// </summary>
	private float scrollSpeed = 20.0f;
	private float scrollYLevel = 2624.0f;

	private Vector3 _panelOrigPosition;
	private UIPanel _panel;
	private float _origClipY;
	private float _yGap;

	// Use this for initialization
	void Start () {
		_instance = this;

		_panelOrigPosition = transform.parent.localPosition;
		_panel = transform.parent.GetComponent( typeof(UIPanel) ) as UIPanel;
		_origClipY = _panel.clipRange.y;

		_yGap = _panelOrigPosition.y - _origClipY;
	}
	
	// Update is called once per frame
	void Update () {
		if (scrolling)
		{
			Vector3 currentPos = transform.parent.localPosition;
			if(currentPos.y > scrollYLevel)
			{
				transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, scrollYLevel ,transform.parent.localPosition.z);
				scrolling = false;
			}
			else
			{
				transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y + scrollSpeed*Time.deltaTime ,transform.parent.localPosition.z);
				_panel.clipRange = new Vector4(_panel.clipRange.x, _origClipY - (transform.parent.localPosition.y - _panelOrigPosition.y)   , _panel.clipRange.z, _panel.clipRange.w);
			}
		}
	}

	public static AutoScrollLabel GetInstance()
	{
		return _instance;
	}

	public void ScrollFromStart()
	{
		transform.parent.localPosition = _panelOrigPosition;
		_panel.clipRange = new Vector4(_panel.clipRange.x, _origClipY   , _panel.clipRange.z, _panel.clipRange.w);
		scrolling = true;

	}

}
