using UnityEngine;

/// <summary>
/// A text sprite (child "s") that grows in from nothing while rising InYOffsetPos to the spot it
/// was placed at, holds there for LastTime seconds, then sinks InYOffsetPos while shrinking away
/// and destroys itself. The fields are set right after Instantiate, before Start.
/// </summary>
public class SpriteUpInDownOut1 : MonoBehaviour {

	public string SpriteName;
	public int Depth;
	public int InYOffsetPos;
	public float LastTime;

	private const float TWEEN_TIME = 0.3f;

	void Start () {
		UISprite sprite = transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		sprite.spriteName = SpriteName;
		sprite.depth = Depth;
		sprite.MakePixelPerfect();

		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, pos.y - InYOffsetPos, pos.z);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", TWEEN_TIME, "islocal", true));
		iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", TWEEN_TIME, "islocal", true,
											"onComplete", "OnInComplete", "onCompleteTarget", gameObject));
	}

	void OnInComplete () {
		Vector3 pos = transform.localPosition;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", TWEEN_TIME, "delay", LastTime, "islocal", true));
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(pos.x, pos.y - InYOffsetPos, pos.z), "time", TWEEN_TIME, "delay", LastTime, "islocal", true,
											"onComplete", "OnOutComplete", "onCompleteTarget", gameObject));
	}

	void OnOutComplete () {
		Destroy(gameObject);
	}
}
