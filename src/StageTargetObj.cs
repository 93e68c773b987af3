/*
 * Shows the goal of the current stage. UpdateTarget first moves every goal panel far off screen,
 * then brings back to the local origin only the panel that matches StageManager's stage mode and
 * writes its text. Each goal has its own panel object and label assigned in the editor. For every
 * mode except gather, the move count is appended to the label when it is positive.
 */
using UnityEngine;

public class StageTargetObj : MonoBehaviour {
	
	/// <summary>
	/// Set in Start, so GetInstance returns null before then; if there are several instances, the
	/// last one started wins.
	/// </summary>
	static StageTargetObj _instance;
	
	/// <summary>
	/// Every object below must be assigned, because HideObjs moves all of them and throws on any
	/// missing one; a label is read only when its mode is active.
	/// </summary>
	public GameObject targetScoreObj;
	public UILabel targetScoreLabel;
	
	public GameObject targetMudObj;
	public UILabel targetMudLabel;
	
	public GameObject targetGatherObj;
	public UILabel targetGatherLabel;
	
	public GameObject targetDiamondObj;
	public UILabel targetDiamondLabel;
	
	public GameObject targetMushroomObj;
	public UILabel targetMushroomLabel;
	
	public GameObject targetRescueObj;
	public UILabel targetRescueLabel;
	
	public GameObject targetEnemyObj;
	public UILabel targetEnemyLabel;
	
	/// <summary>
	/// The mud-rescue goal has its own pair, separate from the plain mud and plain rescue pairs.
	/// </summary>
	public GameObject targetFromMudRescueObj;
	public UILabel targetFromMudRescueLabel;
	
	public GameObject targetColorSeqObj;
	public UILabel targetColorSeqLabel;
	
	public GameObject targetEggObj;
	public UILabel targetEggLabel;
	
	public GameObject targetFlowerObj;
	public UILabel targetFlowerLabel;
	
	public GameObject targetPigObj;
	public UILabel targetPigLabel;
	
	
	public static StageTargetObj GetInstance(){
		return _instance;
	}
	
	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Reads mode, target score, diamond count and moves from StageManager at call time, so it must
	/// be called again after those values change.
	/// </summary>
	public void UpdateTarget(){
		
		Debug.Log("StageTargetObj   UpdateTarget   enter   mode="+StageManager.GetInstance().StageMode);
		// Hiding everything first means only one goal panel stays visible when the mode changes
		// between stages.
		HideObjs();
		
		// A mode that matches no case leaves every panel hidden.
		switch(StageManager.GetInstance().StageMode){
		case StageManager.STAGE_MODE_SCORE:
			// Moving a panel back to the local origin is what makes a parked panel visible again.
			targetScoreObj.transform.localPosition = new Vector3(0, 0, 0);
			// Example: a target of 5000 with 20 moves gives "Get score : 5000" and then a new
			// line, "You have 20 moves".
			targetScoreLabel.text = "Get score : "+StageManager.GetInstance().TargetScore;
			
			// A move count of zero or less adds no move line, and the same rule holds for each
			// mode below.
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetScoreLabel.text = targetScoreLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			break;
		case StageManager.STAGE_MODE_MUD_CLEAR:
			targetMudObj.transform.localPosition = new Vector3(0, 0, 0);
			targetMudLabel.text = "Clear all this mud";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetMudLabel.text = targetMudLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			break;
		case StageManager.STAGE_MODE_GATHER:
			targetGatherObj.transform.localPosition = new Vector3(0, 0, 0);
			// Gather mode shows fixed text and never adds a move count.
			targetGatherLabel.text = "Classic Level!";
			
			break;
		case StageManager.STAGE_MODE_DIAMOND:
			targetDiamondObj.transform.localPosition = new Vector3(0, 0, 0);
			// The diamond count goes into the sentence as it is, with no special case for 0 or 1.
			targetDiamondLabel.text = "Bring "+StageManager.GetInstance().TargetDiamondNum+" diamonds to the bottom.";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetDiamondLabel.text = targetDiamondLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			break;
		case StageManager.STAGE_MODE_MUSHROOM:
			targetMushroomObj.transform.localPosition = new Vector3(0, 0, 0);
			targetMushroomLabel.text = "Clear all mushrooms";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetMushroomLabel.text = targetMushroomLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			break;
		
		case StageManager.STAGE_MODE_ENEMY:
			targetEnemyObj.transform.localPosition = new Vector3(0, 0, 0);
			
			targetEnemyLabel.text = "Clear all enemies";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetEnemyLabel.text = targetEnemyLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			
			break;
		case StageManager.STAGE_MODE_EGG:
			targetEggObj.transform.localPosition = new Vector3(0, 0, 0);
			targetEggLabel.text = "Birth your birds";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetEggLabel.text = targetEggLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			
			break;
		case StageManager.STAGE_MODE_FLOWER:
			targetFlowerObj.transform.localPosition = new Vector3(0, 0, 0);
			targetFlowerLabel.text = "Grow your flowers";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetFlowerLabel.text = targetFlowerLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			
			break;
		case StageManager.STAGE_MODE_PIG:
			targetPigObj.transform.localPosition = new Vector3(0, 0, 0);
			targetPigLabel.text = "Catch pigs";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetPigLabel.text = targetPigLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			
			break;
		case StageManager.STAGE_MODE_RESCUE:
			targetRescueObj.transform.localPosition = new Vector3(0, 0, 0);
			targetRescueLabel.text = "Rescue trapped fruits";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetRescueLabel.text = targetRescueLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			
			break;
		case StageManager.STAGE_MODE_RESCUE_FROM_MUD:
			targetFromMudRescueObj.transform.localPosition = new Vector3(0, 0, 0);
			targetFromMudRescueLabel.text = "Rescue mud fruits";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetFromMudRescueLabel.text = targetFromMudRescueLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			break;
		case StageManager.STAGE_MODE_COLOR_SQE:
			targetColorSeqObj.transform.localPosition = new Vector3(0, 0, 0);
			targetColorSeqLabel.text = "Fullfill colored fruits.";
			
			if ( StageManager.GetInstance().StageMoves > 0 ) {
				targetColorSeqLabel.text = targetColorSeqLabel.text + "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
			}
			
			break;
		}
		
	}
	
	
	/// <summary>
	/// Parks each panel at (10000, 10000) local, far outside the view, instead of deactivating it;
	/// UpdateTarget brings one back to (0, 0, 0).
	/// </summary>
	void HideObjs(){
		targetScoreObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetMudObj.transform.localPosition = new Vector3(10000, 10000, 0);
		
		targetGatherObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetDiamondObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetMushroomObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetEnemyObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetRescueObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetFromMudRescueObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetColorSeqObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetEggObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetFlowerObj.transform.localPosition = new Vector3(10000, 10000, 0);
		targetPigObj.transform.localPosition = new Vector3(10000, 10000, 0);
	}
	
	
}
