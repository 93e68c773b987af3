/*
 * Handles clicks on the next-stage panel and draws its two-sprite stage number. Ready lets one
 * click through per arming, and clicks are ignored while the game timer runs.
 */
using UnityEngine;

public class NextStageClick : MonoBehaviour {
	private static NextStageClick _instance;
		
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
	
	public static NextStageClick GetInstance(){
		return _instance;
	}
	
	public bool Ready{
	  get{return _ready;}
	  set{
		  Debug.Log("NextStageClick   Ready="+value);
		  _ready = value;
	  }
	}

	/// <summary>
	/// Splits the stage into a group of eight and a position in that group, both counted from 1:
	/// stage 8 gives 1 and 8, stage 9 gives 2 and 1, and stage 17 gives 3 and 1.
	/// </summary>
	public void SetStage(int stage){
		UISprite num1 = transform.Find("Number1").GetComponent(typeof(UISprite)) as UISprite;
		UISprite num2 = transform.Find("Number2").GetComponent(typeof(UISprite)) as UISprite;
		int groupNumber = (stage -1)/8+1;
		int numberInGroup = stage%8;
		if(numberInGroup==0){
			numberInGroup = 8;
		}
		num1.spriteName =  groupNumber.ToString();
		num2.spriteName =  numberInGroup.ToString();
	}
}
