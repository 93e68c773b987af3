/*
 * Shows a score label that is refreshed every frame while the object shrinks by 1% per frame.
 * After 100 frames it is about 0.99^100 ≈ 0.37 of full size.
 */
using UnityEngine;

public class ScoreBulet : MonoBehaviour {
	private int _score;
	private UILabel _scoreLabel;
	
	private const float SCALE_STEP=0.99f;
	private float scaleFactor;
	
	// Use this for initialization
	void Start () {
		_scoreLabel=this.transform.Find("ScoreLabel").GetComponent(typeof(UILabel)) as UILabel;
		scaleFactor=SCALE_STEP;
	}
	
	// Update is called once per frame
	void Update () {
		_scoreLabel.text=_score.ToString();
		transform.localScale=new Vector3(scaleFactor,scaleFactor,scaleFactor);
		scaleFactor*=SCALE_STEP;
	}
	
	public void SetScore(int score){
		_score=score;
	}
	public int GetScore(){
		return _score;
	}
}
