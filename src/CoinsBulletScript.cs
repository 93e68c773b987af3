/*
 * Moves a coin to the top banner's coin target over 1.5 seconds while shrinking it every frame,
 * then removes it and adds one coin.
 */
using UnityEngine;

public class CoinsBulletScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", new Vector3 (GameTopBannerView.GetInstance().coinsBulletTargetObj.transform.position.x, GameTopBannerView.GetInstance().coinsBulletTargetObj.transform.position.y, this.transform.position.z), 
			"time", 1.5f, 
			"islocal", false,
			"onComplete", "OnTweenComplete2", 
			"onCompleteTarget", gameObject));
	}
	
	void OnTweenComplete2 ()
	{
		Destroy (gameObject);
		
		UserManager.GetInstance ().AddCorns (1);

	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 scale = this.transform.localScale;
		// Each frame multiplies x by 0.98 and copies the result to y, down to a floor of 40; for
		// example, 100 becomes 98, then 96.04.
		if (scale.x <= 40) {
			this.transform.localScale = new Vector3 (40, 40, 1);
		} else {
			this.transform.localScale = new Vector3 (this.transform.localScale.x * 0.98f, this.transform.localScale.x * 0.98f, 1);
		}
		  
	}
}
