/*
 * On click, calls GameView.NextStage only when the game timer is stopped and Ready is set, and
 * clears Ready so further clicks wait until GameView sets it again.
 */
using UnityEngine;

public class NextStagePanelClickScript : MonoBehaviour {
	private static NextStagePanelClickScript _instance;
		
	private bool _ready = true;
	
	void Start () {
		_instance = this;
		Ready = true;
	}
	
	void Update () {
	}
	
	void OnClick (){
		if(GameEngine.GetInstance().GameTimePlaying()){
			return;
		}
		if(!Ready){
			return;
		}
		Ready = false;
		GameView.GetInstance().NextStage();
	}
	
	public static NextStagePanelClickScript GetInstance(){
		return _instance;
	}
	
	public bool Ready{
	  get{return _ready;}
	  set{
		  _ready = value;
	  }
	}

}
