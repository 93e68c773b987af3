/*
 * Shows a hint marker that slides in a loop through a list of board cells. Show copies a flat
 * array of x,y pairs, puts the sprite on the first pair and starts an iTween move to the next
 * pair. Each finished move calls tweenCompleteHandle, which advances to the following pair. Hide
 * makes the sprite transparent and clears display, so the chain stops at the next completion.
 * Start registers the instance, so GetInstance returns null until Start has run.
 */
using UnityEngine;

public class GameHint : MonoBehaviour
{
	private static GameHint _instance;
	
	private UISprite _sprite;
	
	private Quaternion _origRotation;
	private float tweenTime = 0.5f;
	private bool display;
	private int[] points;
	private int displayIndex = 1;
	
	// Use this for initialization
	void Start ()
	{
		_instance = this;
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_origRotation = transform.localRotation;
		_sprite.alpha = 0;//设置透明
		_sprite.depth = 100;
		display = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public static GameHint GetInstance()
	{
		return _instance;
	}
	
	public void Show(int[] pointsArray)
	{
		display = true;
		displayIndex = 1;
		_sprite.alpha = 1;//设置为不透明
		points = new int[pointsArray.Length];
		for(int i=0; i < points.Length; i++)
		{
			points[i] = pointsArray[i];
		}
		
		// The array must hold at least two pairs (four ints), because TweenToNext reads points[2]
		// and points[3] straight away.
		transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0], points[1]);
		
		TweenToNext();
	}
	
	public void Hide()
	{
		display = false;
		_sprite.alpha = 0;//设置透明
	}
	
	private void TweenToNext()
	{
		if(!display)
			return;
		iTween.MoveTo(this.gameObject, iTween.Hash("position", GameEngine.GetInstance().GetCubePosition(points[displayIndex*2], points[displayIndex*2 + 1]), "time", tweenTime, 
		                                           "easetype", iTween.EaseType.linear, "islocal", true, 
		                                           "onComplete", "tweenCompleteHandle"
		                                           , "onCompleteTarget", this.gameObject
		                                          ));
	}
	
	private void tweenCompleteHandle()
	{
		if(!display)
			return;
		displayIndex++;
		// Wraps when the next pair would run past the array. For example, with 6 entries the
		// marker moves to pair 1, then pair 2, then jumps back to pair 0 and slides to pair 1
		// again.
		if(displayIndex*2 + 2 > points.Length)
		{
			displayIndex = 1;
			transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0], points[1]);
		}
		
		TweenToNext();
	}
}
