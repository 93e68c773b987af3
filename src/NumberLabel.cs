/*
 * Counts a displayed integer toward a target by one step per frame, sized by the gap, and passes
 * each new value to the top banner's stars.
 */
using UnityEngine;

public class NumberLabel : MonoBehaviour {
	private int _number;
	private int _targetNumber;

	private UILabel _label;

	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	/// <summary>
	/// Step sizes by gap: over 1000 steps 1000, over 300 steps 50, over 150 steps 10, over 10 steps
	/// 4, otherwise 1. The step never exceeds the gap, so the count never overshoots; from 0 to 500
	/// it moves 50 per frame at first.
	/// </summary>
	void Update () {
		
		int step = 1;
		if(Mathf.Abs(_targetNumber - _number) > 1000){
			step = 1000;
		}else if(Mathf.Abs(_targetNumber - _number) > 300){
			step = 50;
		}else if(Mathf.Abs(_targetNumber - _number) > 150){
			step = 10;
		}else if(Mathf.Abs(_targetNumber - _number) > 10){
			step = 4;
		}else {
			step = 1;
		}
		
		if(_number > _targetNumber){
			_number -= step;
			_label.text = _number.ToString();
			GameTopBannerView.GetInstance().UpdateStars(_number);
		}else if(_number < _targetNumber){
			_number += step;
			_label.text = _number.ToString();
			GameTopBannerView.GetInstance().UpdateStars(_number);
		}else {
			_label.text = _number.ToString();
		}
	}
	
	public void SetNumber(int number){
		_targetNumber = number;
	}
	
	/// <summary>
	/// Sets both values and the text at once, skipping the count; it needs Start to have run, since
	/// _label is set there.
	/// </summary>
	public void SetNumberIm(int number){
		_number = _targetNumber = number;
		_label.text = _number.ToString();
	}
}
