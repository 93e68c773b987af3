using UnityEngine;

/// <summary>
/// The UI root keeps the 640 x 960 design on screen: 960 units high, or higher on a tall screen so
/// that 640 units still fit across. Banners move out by the magic height on a tall screen.
/// </summary>
public class MyUIRoot : MonoBehaviour {

	private static MyUIRoot _instance;

	private const int MANUAL_WIDTH = 640;
	private const int MANUAL_HEIGHT = 960;
	/// <summary>
	/// The board sits this much higher while an ad banner shows, the same 42 that GameView and
	/// MessageWindow add.
	/// </summary>
	private const int AD_BANNER_HEIGHT = 42;

	public GameObject gameEngineObj;

	private Vector3 _gameEngineOrigPos;

	// Use this for initialization
	void Start () {
		_instance = this;

		// Captured once, so each reset offsets from the original position.
		_gameEngineOrigPos = gameEngineObj.transform.localPosition;
		ResetGameEnginePos();
	}

	/// <summary>
	/// MainView, MapPanel and BackgroundPanel call this in their Start, which may run before this
	/// Start, so the root is looked up then.
	/// </summary>
	public static MyUIRoot GetInstance(){
		if(_instance == null){
			_instance = Object.FindObjectOfType(typeof(MyUIRoot)) as MyUIRoot;
		}
		return _instance;
	}

	/// <summary>
	/// UI units per screen pixel: 1 on a 640 x 960 screen.
	/// </summary>
	public float UICameraSize(){
		return Mathf.Max((float)MANUAL_HEIGHT / Screen.height, (float)MANUAL_WIDTH / Screen.width);
	}

	/// <summary>
	/// Half the height above 960 units, one half for the top and one for the bottom: 88 on a 640 x
	/// 1136 screen, 0 on a screen that is not taller than 2:3.
	/// </summary>
	public int GetMagicHeight(){
		return (int)((Screen.height * UICameraSize() - MANUAL_HEIGHT) / 2);
	}

	public void ResetGameEnginePos(){
		gameEngineObj.transform.localPosition = new Vector3(_gameEngineOrigPos.x, _gameEngineOrigPos.y + (AdBannerManager.WillDisplayAD() ? AD_BANNER_HEIGHT : 0), _gameEngineOrigPos.z);
	}
}
