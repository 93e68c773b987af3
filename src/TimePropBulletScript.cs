/*
 * Moves this object to the top banner's moves target over 0.75 seconds, then removes itself, plays
 * a sound and adds 60 to the game time.
 */
using UnityEngine;

public class TimePropBulletScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", new Vector3 (GameTopBannerView.GetInstance().targetMovesObj.transform.position.x, GameTopBannerView.GetInstance().targetMovesObj.transform.position.y, GameTopBannerView.GetInstance().targetMovesObj.transform.position.z-0.2f), 
			"time", 0.75f, 
			"islocal", false, 
			"onComplete", "OnTweenComplete", 
			"onCompleteTarget", gameObject));
	}

	void OnTweenComplete ()
	{
		Destroy (gameObject);

		 MusicManager.GetInstance().PlaySE(7,100,2);

		GameEngine.GetInstance ().AddTime (60);
	}
}
