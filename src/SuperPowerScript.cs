using UnityEngine;

/// <summary>
/// A super-bomb piece: flies to TargetPos (local to the game panel) and removes itself. The engine
/// sweeps the target cubes once no piece named "SuperPower" is left.
/// </summary>
public class SuperPowerScript : MonoBehaviour {

	private const float FLY_TIME = 0.5f;

	public Vector3 TargetPos;
	public int PowerFlag;
	public GameObject CubeObj;

	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("position", TargetPos,
											"time", FLY_TIME,
											"islocal", true,
											"onComplete", "OnFlyComplete",
											"onCompleteTarget", gameObject));
	}

	void OnFlyComplete () {
		Destroy(gameObject);
	}
}
