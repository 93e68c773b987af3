/*
 * Keeps one live copy of the pause window prefab: Show replaces any existing copy and Hide
 * destroys it.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour
{
	public GameObject pauseWindowPrefab;
	
	GameObject _currentWindow;
	private static PauseWindow _instance;

	// Use this for initialization
	void Start ()
	{
		// GetInstance returns null until this has run.
		_instance = this;
	}

	public static PauseWindow GetInstance(){
		return _instance;
	}
	
	public void Show ()
	{
		if (_currentWindow != null) {
			Destroy (_currentWindow);
			_currentWindow = null;
		}
		
		_currentWindow = Instantiate (pauseWindowPrefab);
	}
	
	public void Hide ()
	{
		if (_currentWindow != null) {
			Destroy (_currentWindow);
			_currentWindow = null;
		}
	}
}
