/*
 * Moves a UISlider toward the jewel count's progress through the current score-factor band, at
 * most 0.001 per frame, and snaps to the exact value once within one step.
 */
using UnityEngine;

public class JewelsCountSlider : MonoBehaviour {
	private UISlider _slider;
	private const float step = 0.001f;
	
	void Start () {
		_slider = GetComponent(typeof(UISlider)) as UISlider;
		_slider.sliderValue = 0;
	}
	
	void Update () {
		float v = CaculateValue();
		if(Mathf.Abs(_slider.sliderValue - v) <= step){
			_slider.sliderValue = v;
		}else if(_slider.sliderValue > v){
			_slider.sliderValue -= step;
		}else {
			_slider.sliderValue += step;
		}
	}
	
	/// <summary>
	/// The band runs from ScoreFactor² × magic to (ScoreFactor+1)² × magic, except at factor 1,
	/// where it starts at 0. With magic 10 and factor 2, 60 jewels give (60-40)/(90-40) = 0.4.
	/// </summary>
	private float CaculateValue(){
		int shootNum = GameEngine.GetInstance().TotalJewels;
		int nextFactor = GameEngine.GetInstance().ScoreFactor + 1;
		int prevAmount = (nextFactor - 1) * (nextFactor - 1) * GameEngine.GetInstance().ScoreFactorMagic;
		if(nextFactor == 2){
			prevAmount = 0;
		}
		return 1.0f * (shootNum - prevAmount) / (nextFactor * nextFactor * GameEngine.GetInstance().ScoreFactorMagic - prevAmount);
	}
}
