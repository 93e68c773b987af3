/*
 * Opens an app store page chosen by a numeric app id when this object is clicked. The id is set
 * through SetAppID by whatever code builds the entry, and stays 0 until then.
 */
using UnityEngine;

public class AdsAppClick : MonoBehaviour {

	public const int APP_ID_POP_STONE = 1; 
	public const int APP_ID_POP_STAR = 2;
	public const int APP_ID_GALACTIC_GEM = 3;
	public const int APP_ID_SUPER_JEWEL_QUEST = 4;
	public const int APP_ID_JEWELSQUEST = 5;
	public const int APP_ID_HEX_MAZE = 6;
	
	/// <summary>
	/// Zero matches no case in OnClick, so a click before SetAppID does nothing.
	/// </summary>
	private int appid = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Accepts any int unchecked; only OnClick decides whether the value means anything.
	/// </summary>
	public void SetAppID(int id){
		appid =  id;
	}
	
	void OnClick(){
		// Each of the six constants maps to one fixed store URL; any other value falls through the
		// switch with no action.
		switch(appid){
		case APP_ID_POP_STONE:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=601229245");
			break;
		case APP_ID_POP_STAR:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=627935167");
			break;
		case APP_ID_GALACTIC_GEM:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=639101756");
			break;
		case APP_ID_SUPER_JEWEL_QUEST:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=616727645");
			break;
		case APP_ID_JEWELSQUEST:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=622336282");
			break;
		case APP_ID_HEX_MAZE:
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=645553475");
			break;
		}
	}
}
