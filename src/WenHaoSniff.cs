/*
 * Bobs the sprite up by 5 units and back while sniffing is on, using iTween completion callbacks
 * to chain each leg to the next. Sniff(true) starts the rise; MoveUpFinish brings the sprite back,
 * and while sniff stays true, MoveDownFinish starts the next rise. FadeInFinish and FadeOutFinish
 * form a separate chain: once either runs, the scale alternates between scaleMin and scaleMax
 * indefinitely.
 */
using UnityEngine;

public class WenHaoSniff : MonoBehaviour
{

	private float tweenTime ;
	UISprite _sprite;
	private float rotateSpeed;
	private Vector3 origPosition;

	/// <summary>
	/// Both sizes keep the same aspect, 120:84 = 130:91, so the pulse scales evenly.
	/// </summary>
	private Vector3 scaleMin=new Vector3(120f,84f,1f);
	private Vector3 scaleMax=new Vector3(130f,91f,1f);
	private bool sniff;

	// Use this for initialization
	void Start ()
	{
		tweenTime=0.2f;
		rotateSpeed=100f;
		_sprite=GetComponent(typeof(UISprite)) as UISprite;

		// Captured once, so every bob returns to the local position the sprite had at Start.
		origPosition=transform.localPosition;

		sniff=false;
	
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void FadeInFinish ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", scaleMin, "time", tweenTime, "islocal", true, "onComplete", "FadeOutFinish", "onCompleteTarget", gameObject));
	}

	void FadeOutFinish ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", scaleMax, "time", tweenTime, "islocal", true, "onComplete", "FadeInFinish", "onCompleteTarget", gameObject));
	}

	void MoveUpFinish ()
	{
		// Turning sniff off stops the bob loop at the next tween end; a raised sprite still moves
		// back.
		if (sniff) {
			iTween.MoveTo (gameObject, iTween.Hash ("position", origPosition, "time", tweenTime, "islocal", true, "onComplete", "MoveDownFinish", "onCompleteTarget", gameObject));
		} else {
			iTween.MoveTo (gameObject, iTween.Hash ("position", origPosition, "time", tweenTime, "islocal", true));
		}
	}

	void MoveDownFinish ()
	{
		if (sniff) {
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (origPosition.x, origPosition.y + 5f, origPosition.z), "time", tweenTime, "islocal", true, "onComplete", "MoveUpFinish", "onCompleteTarget", gameObject));
		} else {
			return;
		}
	}

	public void Sniff (bool on)
	{
		sniff = on;
		if (on) {

			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (origPosition.x, origPosition.y + 5f, origPosition.z), "time", tweenTime, "islocal", true, "onComplete", "MoveUpFinish", "onCompleteTarget", gameObject));
		}
	}

	
}
