/*
 * Rotates this object to 45 degrees over 0.1 seconds, then destroys the target cube if one was
 * set, removes itself, shakes the screen and plays a sound effect.
 */
using UnityEngine;

public class ChuiPropBulletScript : MonoBehaviour
{
	private GameCube targetCube;
	
	// Use this for initialization
	void Start ()
	{
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0f, 0f, 45f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "RotationComplete", "onCompleteTarget", gameObject));
	}
	
	void RotationComplete ()
	{

		// With no target set, the object is still destroyed and the shake and sound still happen.
		if (targetCube != null) {
			targetCube.DestroyMe (0);
		}
		Destroy (gameObject);
		
		GameEngine.GetInstance ().Shake (3);
		MusicManager.GetInstance().PlaySE(3,100,1);
	}
	
	public void SetTargetCube (GameCube target)
	{
		targetCube = target;	
	}	
}
