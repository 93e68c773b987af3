using UnityEngine;

/// <summary>
/// Only plays the click sound; it starts nothing else.
/// </summary>
public class RestoreButton : MonoBehaviour {

	// Use this for initialization
	private UISprite _targetSprite;
	void Start () {
		_targetSprite=this.GetComponent(typeof(UISprite)) as UISprite;	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
	}
	
}
