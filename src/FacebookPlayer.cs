using UnityEngine;

/// <summary>
/// The player's Facebook avatar; _playerMDefault is the avatar material shown where no picture
/// is loaded.
/// </summary>
public class FacebookPlayer : MonoBehaviour {

	private static FacebookPlayer _instance;

	public Material _playerMDefault;

	void Start () {
		_instance = this;
	}

	public static FacebookPlayer GetInstance(){
		return _instance;
	}
}
