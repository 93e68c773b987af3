/*
 * Eases a UISlider toward the last value given to SetValue, 0.01 per frame, and marks the
 * foreground sprite changed and forces a slider update every frame, including once the target is
 * reached.
 */
using UnityEngine;

public class NumberSlider : MonoBehaviour {
	private UISlider _slider;
	
	private const float STEP = 0.01f;
	private float _value = -2;
	private float _targetValue = -2;
	
	private UISlicedSprite _foreground;
	
	void Start () {
		_slider = GetComponent(typeof(UISlider)) as UISlider;
		_foreground = transform.Find("Foreground").GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
		
	}
	
	void Update () {
		if(Mathf.Abs(_targetValue - _slider.sliderValue) <= STEP){
			_slider.sliderValue = _targetValue;
			_foreground.MarkAsChanged();
			_slider.ForceUpdate();
		}else if(_targetValue < _slider.sliderValue){
			_slider.sliderValue -= STEP;
			_foreground.MarkAsChanged();
			_slider.ForceUpdate();
		}else if(_targetValue > _slider.sliderValue){
			_slider.sliderValue += STEP;
			_foreground.MarkAsChanged();
			_slider.ForceUpdate();
		}
	}
	
	/// <summary>
	/// Values outside 0 to 1 are ignored, and the previous target stays.
	/// </summary>
	public void SetValue(float v){
		if(v<0 || v>1){
			return;
		}
		_targetValue = v;
	}
}
