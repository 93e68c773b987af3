/*
 * Moves a collected piece toward targetTransform over 40 frames, shrinking it as it goes. On the
 * 40th frame it plays a sound effect, destroys itself and reports cubeType to StageManager as
 * gathered.
 */
using UnityEngine;

public class GatherBullet : MonoBehaviour {
	private const float speed=36;
	public Transform targetTransform;
	private int _frames=0;
	private float _targetX;
	private float _targetY;
	private const int FLY_FRAMES=40;
	private float _speedFacter;
	
	public int cubeType;
	
	// Use this for initialization
	void Start () {
		_frames=0;
	}
	
	// Update is called once per frame
	void Update () {
		_frames++;
		// Each frame covers a growing share of the remaining world-space gap: 0.4% on frame 1, up
		// to 15.6% on frame 39. The piece eases in without ever overshooting.
		if(_frames<FLY_FRAMES){
			_speedFacter+=0.004f;
			float stepX=(targetTransform.position.x-transform.position.x)*_speedFacter;
			float stepY=(targetTransform.position.y-transform.position.y)*_speedFacter;
			transform.position=new Vector3(transform.position.x+stepX,transform.position.y+stepY,transform.position.z);
			
			// The scale falls linearly from 1.185 on frame 1 to 0.615 on frame 39, using
			// (40-frames)*0.6/40+0.6.
			transform.localScale=new Vector3((FLY_FRAMES-_frames)*0.6f/FLY_FRAMES+0.6f,(FLY_FRAMES-_frames)*0.6f/FLY_FRAMES+0.6f,(FLY_FRAMES-_frames)*0.6f/FLY_FRAMES+0.6f);
		}else{
			MusicManager.GetInstance().PlaySE(13,100,3);
			transform.gameObject.name="unnamed";
			Destroy(transform.gameObject);
			StageManager.GetInstance().AddGatherType(cubeType);
		}
		
	}
}
