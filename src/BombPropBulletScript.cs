/*
 * Flies this object to the target cube over 0.9 seconds, then removes itself, shakes the screen
 * and triggers a bomb square at that cube's coordinates.
 */
using UnityEngine;

public class BombPropBulletScript : MonoBehaviour
{
	private GameCube targetCube;
	// Use this for initialization
	void Start ()
	{
		// SetTargetCube must be called before Start runs, because the cube's position is read
		// here; the end z is 0.2 below the cube's z.
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", new Vector3 (targetCube.transform.position.x, targetCube.transform.position.y, targetCube.transform.position.z-0.2f), 
			"time", 0.9f, 
			"islocal", false, 
			"onComplete", "OnTweenComplete", 
			"onCompleteTarget", gameObject));
	}

	void OnTweenComplete ()
	{
		Destroy (gameObject);

		GameEngine.GetInstance ().Shake (5);
		GameEngine.GetInstance().InvokeBombSquare(targetCube.GetCOX(),targetCube.GetCOY());
	}

	public void SetTargetCube (GameCube target) {
		targetCube = target;	
	}	

}
