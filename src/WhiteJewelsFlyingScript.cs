using UnityEngine;

/// <summary>
/// A white jewel sent out by a white mine: flies from the mine to its target cube, turns it into a
/// white jewel, tells the engine it has landed and removes itself. SetTarget comes before Start.
/// </summary>
public class WhiteJewelsFlyingScript : MonoBehaviour {

	private const float FLY_TIME = 0.5f;

	private int _targetXCo;
	private int _targetYCo;
	private GameCube _targetCube;

	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("position", GameEngine.GetInstance().GetCubePosition(_targetXCo, _targetYCo),
											"time", FLY_TIME,
											"islocal", true,
											"onComplete", "OnFlyComplete",
											"onCompleteTarget", gameObject));
	}

	public void SetTarget (int x, int y, GameCube target) {
		_targetXCo = x;
		_targetYCo = y;
		_targetCube = target;
	}

	/// <summary>
	/// The engine counts every flight, so WhiteJewelsFlyFinish is called even if the target cube
	/// is gone.
	/// </summary>
	void OnFlyComplete () {
		Destroy(gameObject);

		if (_targetCube != null) {
			_targetCube.ChangeToWhiteJewel();
		}

		GameEngine.GetInstance().WhiteJewelsFlyFinish();
	}
}
