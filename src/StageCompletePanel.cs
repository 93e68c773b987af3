/*
 * Animates the stage-complete banner. Show(true) sets it to triple scale at its start position.
 * Update then counts frames, starts a one-second iTween move 250 units up at frame 30, and shrinks
 * the scale linearly to 1 over frames 31 to 60. Show(false) hides the banner by setting its scale
 * to zero. Start records the home position and hides the panel.
 */
using UnityEngine;

public class StageCompletePanel : MonoBehaviour {
	
	static StageCompletePanel _instance;
	
	private const int LAST_FRAME = 30;
	private const int FLY_FRAME = 30;
	private int frameIndex = 0;
	
	private const float SCALE_FACTOR = 3.0f;
	
	Vector3 origPostion;
	Vector3 targetPosition;
	
	bool _show = false;
	
	// Use this for initialization
	void Start () {
		_instance = this;
		
		origPostion = transform.localPosition;
		// The fly target is the home position raised 250 local units, and is fixed once in Start.
		targetPosition = new Vector3(origPostion.x, origPostion.y + 250, origPostion.z);
	
		transform.localScale = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		
		if ( !_show ){
			return;
		}

				
		frameIndex++;
		
		
		// The move starts exactly at frame 30, so the scale stays at 3 for the first 30 frames.
		if ( frameIndex == FLY_FRAME ){
			iTween.MoveTo(gameObject, iTween.Hash(
											"position", targetPosition, "time", 1,
				                            "islocal", true));
		}
		
		if ( frameIndex > FLY_FRAME && frameIndex <= (LAST_FRAME + FLY_FRAME) ) {
			// Example: at frame 45 the factor is 1 + 2 × (1 − 15/30) = 2, and at frame 60 it
			// reaches 1.
			transform.localScale = new Vector3(1.0f+(SCALE_FACTOR-1.0f)*(1.0f - ((float)(frameIndex-FLY_FRAME)/(float)LAST_FRAME)),
				                               1.0f+(SCALE_FACTOR-1.0f)*(1.0f - ((float)(frameIndex-FLY_FRAME)/(float)LAST_FRAME)),
				                               1.0f+(SCALE_FACTOR-1.0f)*(1.0f - ((float)(frameIndex-FLY_FRAME)/(float)LAST_FRAME)));
		}else if ( frameIndex == (LAST_FRAME+FLY_FRAME ) ){
			transform.localScale = new Vector3(1,1,1);
		}
	
	}
	
	
	public static StageCompletePanel GetInstance(){
		return _instance;
	}
	
	
	public void Show(bool v){
		Debug.Log("stage complete show "+v.ToString());
		if ( v ) {
			// A second Show(true) while already showing is ignored, so the animation and the sound
			// do not restart.
			if ( _show )
				return;
			
			
			transform.localScale = new Vector3(SCALE_FACTOR, SCALE_FACTOR, SCALE_FACTOR);
			transform.localPosition = origPostion;
			frameIndex = 0;
			_show = true;
			
			MusicManager.GetInstance().PlaySE(15, 100, 2);
		}else{
			transform.localScale = new Vector3(0,0,0);
			_show = false;
		}
	}
}
