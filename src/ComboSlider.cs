/*
 * Shows a fill bar through a UIFilledSprite child found by name, which starts empty. Other code
 * reaches it through the static instance and sets the fill with UpdateAmt.
 */
using UnityEngine;

public class ComboSlider : MonoBehaviour {

	private static ComboSlider _instance;

	private UIFilledSprite _fillSprite;
	
	public ComboSlider()
	{
		
	}
	// Use this for initialization
	void Start () {
		_instance = this;

		_fillSprite = transform.Find("FilledSprite (ButtonBackground)").GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
		_fillSprite.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static ComboSlider GetInstance()
	{
		return _instance;
	}

	public void UpdateAmt(float a)
	{
		_fillSprite.fillAmount = a;
	}
}
