/*
 * Holds four on/off boosts, all on at start, and their combined price. SwitchClick forwards a
 * switch index to NotifySwitchClick, which flips that boost, redraws the four switch sprites and
 * the price label, and plays a click sound. Other code reads the selection and TotalPrice through
 * the getters and GetInstance, which stays null until Start runs.
 */
using UnityEngine;

public class BoostPanel : MonoBehaviour {
	public UISprite switch1;
	public UISprite switch2;
	public UISprite switch3;
	public UISprite switch4;

	public UILabel totalPriceLabel;

	private bool _scoreFactorSelected = true;
	private bool _10SecondsSelected = true;
	private bool _brushSelected = true;
	private bool _bombSelected = true;

	/// <summary>
	/// Prices for boosts 1 to 4 in switch order; with all four selected the total is
	/// 200+200+150+150 = 700.
	/// </summary>
	private int price1 = 200;
	private int price2 = 200;
	private int price3 = 150;
	private int price4 = 150;
	private static BoostPanel _instnace;

	public BoostPanel(){

	}
	// Use this for initialization
	void Start () {
		_instnace = this;
		//updata switch status
		UpdateSwitchStatus();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static BoostPanel GetInstance(){
		return _instnace;
	}

	public int TotalPrice{
		get{
			int ret = 0;
			if(_scoreFactorSelected){
				ret += price1;
			}
			if(_10SecondsSelected){
				ret += price2;
			}
			if(_brushSelected){
				ret += price3;
			}
			if(_bombSelected){
				ret += price4;
			}
			return ret;
		}
	}

	public bool ScoreFactorSelected{
		get{
			return _scoreFactorSelected;
		}
	}
	public bool MoreSecondsSelected{
		get{
			return _10SecondsSelected;
		}
	}
	public bool BrushSelected{
		get{
			return _brushSelected;
		}
	}
	public bool BombSelected{
		get{
			return _bombSelected;
		}
	}

	/// <summary>
	/// Index 1 to 4 picks a boost; any other index changes nothing but still redraws and plays the
	/// sound.
	/// </summary>
	public  void NotifySwitchClick(int index){
		switch(index){
		case 1:
			_scoreFactorSelected= !_scoreFactorSelected;
			break;
		case 2:
			_10SecondsSelected=!_10SecondsSelected;
			break;
		case 3:
			_brushSelected=!_brushSelected;
			break;
		case 4:
			_bombSelected=!_bombSelected;
			break;
		}
		//update switch icons
		UpdateSwitchStatus();
		//click audio
		MusicManager.GetInstance().PlaySE(19,2,1);
	}
	private void UpdateSwitchStatus(){

		if(_scoreFactorSelected){
			switch1.spriteName="switchOn";
		}else{
			switch1.spriteName="switchOff";
		}
		if(_10SecondsSelected){
			switch2.spriteName="switchOn";
		}else{
			switch2.spriteName="switchOff";
		}
		if(_brushSelected){
			switch3.spriteName="switchOn";
		}else{
			switch3.spriteName="switchOff";
		}
		if(_bombSelected){
			switch4.spriteName="switchOn";
		}else{
			switch4.spriteName="switchOff";
		}
		// MarkAsChanged asks NGUI to rebuild each sprite so the new sprite names show.
		switch1.MarkAsChanged();
		switch2.MarkAsChanged();
		switch3.MarkAsChanged();
		switch4.MarkAsChanged();
		totalPriceLabel.text= this.TotalPrice.ToString();
	}
}
