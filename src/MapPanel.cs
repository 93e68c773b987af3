/*
 * Drives a scrollable stage map. Start collects the stage markers, the player object and the cover
 * clouds under AAATempO, sizes the panel clip to the screen, derives the scroll limits and scrolls
 * to the stage after the highest reached. GoStage centres a stage by moving the panel and its clip
 * range together within those limits. The cloud covers are hidden as StageManager.HighestStage
 * passes fixed thresholds.
 */
using UnityEngine;


public class MapPanel : MonoBehaviour
{
	// Declare object to hold Manager so we can access it later.
	private static MapPanel _instance;

	/// <summary>
	/// Number of stage markers looked up in Start; if any child from Stage1 to StageN is missing,
	/// the lookup fails with a null reference.
	/// </summary>
	public int stageNum = 110;

	private GameObject[] stages;

	private UIPanel _dragPannel;

	private GameObject playerObj;

	private float yOffMin = -2088;
	private float yOffMax = 488;
	private float xOffMin = -216;
	private float xOffMax = 2616;

	/// <summary>
	/// Upper cap applied by GoStage and UpdateStageStatus; stages above stageNum are still rejected
	/// separately.
	/// </summary>
	public static int STAGE_NUM = 300;

	private UIPanel mapPanel;
	public GameObject contentWrapperObj;

	private GameObject mapMuskObj;
	UISprite[] muskClouds;
	
	void Start ()
	{
		stages = new GameObject[stageNum];
		
		_instance = this;
		for (int i=0; i<stageNum; i++) {
			stages [i] = transform.Find ("AAATempO").Find ("Stage" + (i + 1).ToString ()).gameObject;
		}
		_dragPannel = GetComponent (typeof(UIPanel)) as UIPanel;


		playerObj = transform.Find ("AAATempO").Find ("Player-Obj").gameObject;

		mapMuskObj = transform.Find ("AAATempO").Find ("map-Musk").gameObject;
		// Sized 21 so the clouds are indexed 1 to 20; index 0 stays null.
		muskClouds = new UISprite[21];
		for (int i=1; i<=20; i++) {
			muskClouds [i] = mapMuskObj.transform.Find ("muskCloud" + i).GetComponent (typeof(UISprite)) as UISprite;
		}
		UpdateCloudMusk ();

		mapPanel = GetComponent (typeof(UIPanel)) as UIPanel;
		mapPanel.clipRange = new Vector4 (0, 0, Screen.width * MyUIRoot.GetInstance ().UICameraSize (), Screen.height * MyUIRoot.GetInstance ().UICameraSize ());

		magicMapYOffset = 0;
		// Each limit shrinks by half the visible extent; for example, a visible height of 1000
		// gives yOffMin = 500 - 3750 = -3250 and yOffMax = 750 - 500 = 250.
		yOffMin = Screen.height * MyUIRoot.GetInstance ().UICameraSize () / 2 - 3750;
		yOffMax = 750 - Screen.height * MyUIRoot.GetInstance ().UICameraSize () / 2;

		xOffMin = Screen.width * MyUIRoot.GetInstance ().UICameraSize () / 2 - 500;
		xOffMax = 2500 - Screen.width * MyUIRoot.GetInstance ().UICameraSize () / 2;

		// Go to stage
		GoStage (StageManager.HighestStage + 1);

		contentWrapperObj.transform.localPosition = new Vector3 (0, magicMapYOffset, 0);

	}

	// Update is called once per frame
	void Update ()
	{
	}

	public static MapPanel GetInstance ()
	{
		return _instance;
	}

	private int magicMapYOffset = 0;

	/// <summary>
	/// Returns the marker's world position, or a zero vector with a log line for a stage outside
	/// 1..stageNum.
	/// </summary>
	public Vector3 GetStagePositionEx1 (int targetStage)
	{
		if (targetStage < 1 || targetStage > stageNum) {
			Debug.Log ("MapPanel   GetStagePosition  000");
			return new Vector3 (0, 0, 0);
		}
		return stages [targetStage - 1].transform.position;
	}

	/// <summary>
	/// Adds the panel's local x and y to the marker's local position; z comes from the marker
	/// alone.
	/// </summary>
	public Vector3 GetStagePositionEx (int targetStage)
	{
		if (targetStage < 1 || targetStage > stageNum) {
			Debug.Log ("MapPanel   GetStagePosition  000");
			return new Vector3 (0, 0, 0);
		}
		Vector3 stagePos = stages [targetStage - 1].transform.localPosition;
		return new Vector3 (stagePos.x + transform.localPosition.x, stages [targetStage - 1].transform.localPosition.y + transform.localPosition.y, stages [targetStage - 1].transform.localPosition.z);
	}
	public Vector3 GetStagePosition (int targetStage)
	{
		if (targetStage < 1 || targetStage > stageNum) {
			Debug.Log ("MapPanel   GetStagePosition  000");
			return new Vector3 (0, 0, 0);
		}
		Debug.Log ("MapPanel   GetStagePosition  enter");
		return stages [targetStage - 1].transform.localPosition;
	}

	public void GoStage (int targetStage)
	{
		if (targetStage > STAGE_NUM) {
			targetStage = STAGE_NUM;
		}
		if (targetStage < 1 || targetStage > stageNum) {
			return;
		}
		float tx, ty;
		// Offsets scale with the content wrapper; for example, a marker at y = 400 under scale 2
		// targets 800 before clamping.
		tx = stages [targetStage - 1].transform.localPosition.x * contentWrapperObj.transform.localScale.x;
		ty = stages [targetStage - 1].transform.localPosition.y * contentWrapperObj.transform.localScale.y;

		if (ty < yOffMin) {
			ty = yOffMin;
		}

		if (ty > yOffMax) {
			ty = yOffMax;
		}

		if (tx < xOffMin) {
			tx = xOffMin;
		}
		if (tx > xOffMax) {
			tx = xOffMax;
		}

		Debug.Log ("GoStage  tx,ty=[" + tx + "," + ty + "]");
		
		// The panel is shifted by the negated offset while the clip centre takes the offset
		// itself, so the two change together; the z position and the clip size are kept.
		transform.localPosition = new Vector3 (-tx, -ty, transform.localPosition.z);
			
		_dragPannel.clipRange = new Vector4 (tx, ty, _dragPannel.clipRange.z, _dragPannel.clipRange.w);

		UpdateCloudMusk ();
	
	}

	public void UpdateAllStageStatus ()
	{
		// Refreshes stages 1 to STAGE_NUM, the last one included.
		for (int i=1; i<=STAGE_NUM; i++) {
			UpdateStageStatus (i);
		}
	}

	public void UpdateStageStatus (int stage)
	{
		// Stages above stageNum are skipped, so UpdateAllStageStatus's loop up to STAGE_NUM only
		// touches existing markers.
		if (stage < 1 || stage > STAGE_NUM || stage > stageNum) {
			return;
		}
		
		StageClickScript stageClick = stages [stage - 1].GetComponent (typeof(StageClickScript)) as StageClickScript;
		stageClick.UpdateStatus ();

		UpdateCloudMusk ();
	}

	public  void UpdateCloudMusk ()
	{
		// Each threshold hides one pair of clouds, and these checks only ever set alpha to 0; for
		// example, HighestStage 45 hides clouds 1 to 6.
		if (StageManager.HighestStage >= 8) {
			muskClouds [1].alpha = 0;
			muskClouds [2].alpha = 0;
		}

		if (StageManager.HighestStage >= 27) {
			muskClouds [3].alpha = 0;
			muskClouds [4].alpha = 0;
		}

		if (StageManager.HighestStage >= 40) {
			muskClouds [5].alpha = 0;
			muskClouds [6].alpha = 0;
		}

		if (StageManager.HighestStage >= 53) {
			muskClouds [7].alpha = 0;
			muskClouds [8].alpha = 0;
		}

		if (StageManager.HighestStage >= 74) {
			muskClouds [9].alpha = 0;
			muskClouds [10].alpha = 0;
		}

		if (StageManager.HighestStage >= 90) {
			muskClouds [11].alpha = 0;
			muskClouds [12].alpha = 0;
		}

		if (StageManager.HighestStage >= 118) {
			muskClouds [13].alpha = 0;
			muskClouds [14].alpha = 0;
		}

		if (StageManager.HighestStage >= 142) {
			muskClouds [15].alpha = 0;
			muskClouds [16].alpha = 0;
		}

		if (StageManager.HighestStage >= 170) {
			muskClouds [17].alpha = 0;
			muskClouds [18].alpha = 0;
		}
	
		if (StageManager.HighestStage >= 194) {
			muskClouds [19].alpha = 0;
		}
		// Cloud 20 is set visible on every call.
		muskClouds [20].alpha = 1;

	}
}
