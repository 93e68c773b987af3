/*
 * Drives a bullet that spins two glow sprites and accelerates toward a target cube set through
 * FlyToFruit. When it arrives, it gives the cube one TrappedCredit if the cube is trapped, then
 * destroys itself. If the target is null or has been destroyed, the bullet removes itself on the
 * next frame.
 */
using UnityEngine;

public class FruitTrappedBulletScript : MonoBehaviour {
	private UISprite spriteLight1;
	private UISprite spriteLight2;
	private UISprite spriteLight3;
	private const int LIGHT_1_SPEED=50;
	private const int LIGHT_2_SPEED=-30;

	private GameObject targetCubeObj;

	/// <summary>
	/// The speed starts at 0 and grows every frame. The growth is per frame, not per second.
	/// </summary>
	private float speed;
	private float SPPED_STEP_PER_FRAME=1;
	private float SPPED_STEP_PER_FRAME_ACC=0.3f;

	// Use this for initialization
	void Start () {
		spriteLight1= transform.Find("powerLight1").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight2= transform.Find("powerLight2").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight3= transform.Find("powerLight3").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight1.depth=60;
		spriteLight2.depth=60;
		spriteLight3.depth=60;
		
	}

	// Update is called once per frame
	void Update () {
		spriteLight1.transform.Rotate(new Vector3(0, 0, 1), LIGHT_1_SPEED*Time.deltaTime);
		spriteLight2.transform.Rotate(new Vector3(0, 0, 1), LIGHT_2_SPEED*Time.deltaTime);

		if(targetCubeObj==null){
			Object.Destroy(this.gameObject);
			return;
		}
		Vector3 toTarget;
		
		toTarget=this.targetCubeObj.transform.localPosition-this.transform.localPosition;
		
		// Arrival means the remaining gap is no longer than this frame's travel. The bullet then
		// snaps exactly onto the target instead of stepping past it. Both positions are local, so
		// they are compared in each object's own parent space.
		if(toTarget.magnitude<=this.speed*Time.deltaTime){
			//reach the target
			this.transform.localPosition=this.targetCubeObj.transform.localPosition;
			GameCube cubeComponent=this.targetCubeObj.GetComponent(typeof(GameCube)) as GameCube;
			if(cubeComponent.Trapped){
				cubeComponent.TrappedCredit+=1;
			}
			Object.Destroy(this.gameObject);
		}else{
			//continue to move
			this.transform.localPosition+=(this.targetCubeObj.transform.localPosition-this.transform.localPosition).normalized*(this.speed*Time.deltaTime);
		}
		
		// The gain itself grows by 0.3 each frame. Starting from 0, the speed runs 1, 2.3, 3.9,
		// 5.8, and so on, in units per second.
		this.speed+=this.SPPED_STEP_PER_FRAME;
		this.SPPED_STEP_PER_FRAME+=this.SPPED_STEP_PER_FRAME_ACC;
		
	}
	public void FlyToFruit(GameObject target){
		targetCubeObj=target;
	}
}
