/*
 * Exposes the last GameWindow to run Start through the static GetInstance, which returns null
 * before then.
 */
using UnityEngine;

public class GameWindow : MonoBehaviour {
	private static GameWindow _instance;
	
	void Start () {
		_instance = this;
	}

	public static GameWindow GetInstance(){
		return _instance;
	}
	
	public void DisplaySystemMenuPanel(bool flag){
		if(flag){
		}else{
		}
	}
}
