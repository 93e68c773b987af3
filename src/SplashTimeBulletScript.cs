using UnityEngine;

/// <summary>
/// Splash-time bullet: flies from the top banner to the cube at its target cell, sets off that
/// cell's row and column there and removes itself. SetTarget comes before Start.
/// </summary>
public class SplashTimeBulletScript : MonoBehaviour {

	private const float FLY_TIME = 0.75f;

	private int _xCo;
	private int _yCo;

	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("position", GameEngine.GetInstance().GetCubeWorldPosition(_xCo, _yCo),
											"time", FLY_TIME,
											"islocal", false,
											"onComplete", "OnTweenComplete",
											"onCompleteTarget", gameObject));
	}

	public void SetTarget (int xCo, int yCo) {
		_xCo = xCo;
		_yCo = yCo;
	}

	void OnTweenComplete () {
		Destroy(gameObject);

		GameEngine.GetInstance().NotifySplashAt(_xCo, _yCo);
	}
}
