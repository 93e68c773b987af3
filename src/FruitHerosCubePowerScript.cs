/*
 * Animates a power token. Two glow sprites spin all the time and a third pulses in scale. When
 * asked, the token rises, asks GameEngine for a random fruit cube, dives onto it and attaches
 * itself to that cube with a power type of 1 or 2. Start must run before either fly method,
 * because it caches the sprites and the baseline scale and rotation that later steps rely on. The
 * flight is a chain of iTween completion callbacks: a fly method, then FlyUpTweenCompleteHandle,
 * then FlyDownTweenCompleteHandle. Each of the chain's three exit paths reports
 * NotifyCubePowerFlyStopped to match the NotifyCubePowerFlyStarted sent at launch.
 */
using UnityEngine;

public class FruitHerosCubePowerScript : MonoBehaviour {
	public bool magicFlag;
	public bool bombFlag;
	public bool rowFlag;
	public bool columFlag;
	private UISprite spriteLight1;
	private UISprite spriteLight2;
	private UISprite spriteLight3;
	private UISprite spriteLight4;
	private const int LIGHT_1_SPEED=50;
	private const int LIGHT_2_SPEED=-30;

	private const float SCALE_TWEEN_TIME_3=0.8f;
	private Vector3 sprite3OrigScale;
	private Vector3 sprite4OrigScale;
	private Quaternion sprite4OrigRotation;

	private GameObject targetCubeObj;
	private bool scaleFlag3=true;
	private const float FLY_UP_TWEEN_TIME=1.8f;
	private const float FLY_DOWN_TWEEN_TIME=0.2f;
	private const int FLY_OFFSET_Y=100;

	// Use this for initialization
	void Start () {
		spriteLight1= transform.Find("powerLight1").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight2= transform.Find("powerLight2").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight3= transform.Find("powerLight3").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight4= transform.Find("powerLight4").GetComponent(typeof(UISprite)) as UISprite;
		spriteLight1.depth=60;
		spriteLight2.depth=60;
		spriteLight3.depth=60;
		spriteLight4.depth=60;
		
		// The fourth light shows from the start only for row or column tokens. For other tokens it
		// stays hidden until the token lands on a cube.
		if(rowFlag||columFlag){
			spriteLight4.alpha=1;
		}else{
			spriteLight4.alpha=0;
		}
		// The baseline scale and rotation are captured before any tween starts. Every pulse leg
		// then multiplies the untouched original instead of compounding, and the fly methods can
		// put light4's angle back.
		sprite3OrigScale=spriteLight3.transform.localScale;
		sprite4OrigScale=spriteLight4.transform.localScale;
		sprite4OrigRotation=spriteLight4.transform.localRotation;
		
		// Only light3's tween names a completion handler, so its 0.8 s leg drives the loop. Light4
		// runs legs of the same length and stays in step. Light3 swings between 1.2x and 0.8x of
		// its original scale, and light4 between 0.82x and 0.7x.
		iTween.ScaleTo(spriteLight3.gameObject,iTween.Hash("scale",sprite3OrigScale*1.2f,"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear,"onComplete","ScaleTweenCompleteHandle1","onCompleteTarget",this.gameObject));
		iTween.ScaleTo(spriteLight4.gameObject,iTween.Hash("scale",sprite4OrigScale*0.82f,"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear));
		
	}
	/// <summary>
	/// This handler and ScaleTweenCompleteHandle2 hand control back and forth, so the pulse repeats
	/// for as long as the object lives.
	/// </summary>
	private void ScaleTweenCompleteHandle1 () {
		iTween.ScaleTo(spriteLight3.gameObject,iTween.Hash("scale",sprite3OrigScale*0.8f,"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear,"onComplete","ScaleTweenCompleteHandle2","onCompleteTarget",this.gameObject));
		iTween.ScaleTo(spriteLight4.gameObject,iTween.Hash("scale",sprite4OrigScale*0.7f,"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear));
		
	}
	private void ScaleTweenCompleteHandle2 () {
		iTween.ScaleTo(spriteLight3.gameObject,iTween.Hash("scale",sprite3OrigScale*1.2f,"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear,"onComplete","ScaleTweenCompleteHandle1","onCompleteTarget",this.gameObject));
		iTween.ScaleTo(spriteLight4.gameObject,iTween.Hash("scale",sprite4OrigScale*0.82f,"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear));
		
	}
	// Update is called once per frame
	void Update () {
		// The angles are scaled by deltaTime, so the two glows turn at 50 and 30 degrees per
		// second in opposite directions, whatever the frame rate.
		spriteLight1.transform.Rotate(new Vector3(0, 0, 1), LIGHT_1_SPEED*Time.deltaTime);
		spriteLight2.transform.Rotate(new Vector3(0, 0, 1), LIGHT_2_SPEED*Time.deltaTime);
		
	}
	public void FlyToRandomFruitEx(){
		Debug.Log("FlyToRandomFruitEx  enter");
		spriteLight1.depth=60;
		spriteLight2.depth=60;
		spriteLight3.depth=60;
		// Light4 is hidden and its angle reset, so the 90-degree turn applied on landing for type
		// 2 always starts from the original orientation.
		spriteLight4.alpha=0;
		spriteLight4.transform.localRotation=sprite4OrigRotation;
		
		GameEngine.GetInstance().NotifyCubePowerFlyStarted();
		// This shrinks the token to 0.8 on each axis while it rises. FlyUpTweenCompleteHandle
		// later brings it back to 1.
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(SCALE_TWEEN_TIME_3,SCALE_TWEEN_TIME_3,SCALE_TWEEN_TIME_3),"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear));
		
		// This variant climbs to a fixed height derived from the board's top row. For example, top
		// row 8 with tileHeight 70 gives 8*70-100 = 460.
		float targetY=GameEngine.GetInstance().CurrentTopRow*GameEngine.GetInstance().tileHeight-FLY_OFFSET_Y;
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(transform.localPosition.x,targetY,transform.localPosition.z),"time",FLY_UP_TWEEN_TIME,"islocal",true,"easetype",iTween.EaseType.linear,"onComplete","FlyUpTweenCompleteHandle","onCompleteTarget",this.gameObject));
		
	}
	public void FlyToRandomFruit(){
		Debug.Log("FlyToRandomFruit  enter");
		spriteLight1.depth=60;
		spriteLight2.depth=60;
		spriteLight3.depth=60;
		spriteLight4.alpha=0;
		spriteLight4.transform.localRotation=sprite4OrigRotation;
		
		GameEngine.GetInstance().NotifyCubePowerFlyStarted();
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(SCALE_TWEEN_TIME_3,SCALE_TWEEN_TIME_3,SCALE_TWEEN_TIME_3),"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear));
		
		float targetY;
		// By default the token rises 100 units. Above a cutoff near the top of the board it drops
		// 100 instead. For example, with tileHeight 80 and the panel at y 0, the cutoff is
		// 720-0-60 = 660, so a token at y 700 moves to 600.
		targetY=transform.localPosition.y+FLY_OFFSET_Y;
		if(transform.localPosition.y>GameEngine.GetInstance().tileHeight*9-GameEngine.GetInstance().GamePanel.transform.localPosition.y-60){
			targetY=transform.localPosition.y-FLY_OFFSET_Y;
		}
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(transform.localPosition.x,targetY,transform.localPosition.z),"time",FLY_UP_TWEEN_TIME,"islocal",true,"easetype",iTween.EaseType.linear,"onComplete","FlyUpTweenCompleteHandle","onCompleteTarget",this.gameObject));
	}
	
	private void FlyUpTweenCompleteHandle () {
		int row,colum;
		// The row and column come back through out parameters. A null result means there is no
		// fruit to target, so the token reports the stop and removes itself.
		targetCubeObj=GameEngine.GetInstance().GetARandomFruit(out row,out colum);
		if(targetCubeObj==null){
			GameEngine.GetInstance().NotifyCubePowerFlyStopped();
			Object.Destroy(this.gameObject);
			return;
		}
		// The dive takes 0.2 s but the scale back to 1 takes 0.8 s, so the token finishes growing
		// after it has landed.
		iTween.MoveTo(gameObject,iTween.Hash("position",GameEngine.GetInstance().GetCubePosition(row,colum),"time",FLY_DOWN_TWEEN_TIME,"islocal",true,"easetype",iTween.EaseType.linear,"onComplete","FlyDownTweenCompleteHandle","onCompleteTarget",this.gameObject));
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",SCALE_TWEEN_TIME_3,"islocal",true,"easetype",iTween.EaseType.linear));
		
	}
	private void FlyDownTweenCompleteHandle(){
		// The target can be destroyed during the dive. Unity's overloaded == treats a destroyed
		// object as null, so this check catches that case.
		if(targetCubeObj==null){
			GameEngine.GetInstance().NotifyCubePowerFlyStopped();
			Object.Destroy(this.gameObject);
			return;
		}
		// The token is reparented with zero local offset, so it sits on the cube and moves with it
		// from now on.
		transform.parent=targetCubeObj.transform;
		transform.localPosition=new Vector3(0,0,0);
		spriteLight4.alpha=1;
		// The three glow layers drop to depth 0 and light4 rises to 62, so light4 draws above them
		// once the token is attached.
		spriteLight1.depth=0;
		spriteLight2.depth=0;
		spriteLight3.depth=0;
		spriteLight4.depth=62;
		
		GameCube targetCubeComponent=targetCubeObj.GetComponent(typeof(GameCube)) as GameCube;
		// The integer Random.Range excludes its upper bound, so roll is 1 to 20. Ten values are
		// even and ten are odd, which gives type 1 or type 2 with equal chance.
		int roll= Random.Range(1,21);
		int type;
		if(roll%2==0){
			type=1;
		}else{
			type=2;
		}
		Debug.Log("FlyDownTweenCompleteHandle   stage="+UserManager.GetInstance().Stage);
		Debug.Log("FlyDownTweenCompleteHandle   stage="+GameEngine.GetInstance().Stage3PowerFlag);
		// On stage 3, when the engine's flag is set, type 2 is forced whatever the roll.
		if(UserManager.GetInstance().Stage==3&&GameEngine.GetInstance().Stage3PowerFlag){
			type=2;
		}
		
		if(type==2){
			spriteLight4.transform.Rotate(new Vector3(0, 0,1), 90);
		}
		
		// The cube is given the power before the stop notification, so the power exists by the
		// time the engine hears the flight has ended.
		targetCubeComponent.NotifyCubePowerGen(this.gameObject,type);
		
		GameEngine.GetInstance().NotifyCubePowerFlyStopped();
	}
}
