/*
 * Runs the in-game UI around a stage: it holds the stage, target and score, and it moves, scales
 * or spawns panels with iTween and coroutines as a stage starts, pauses, is won, is lost or runs
 * out of time. Other scripts reach it through the static GetInstance, which is set in Start, so
 * calls made before Start see null. iTween calls hand control on by naming an onComplete method on
 * this object. For example, the next-stage panel's scale-in ends in NextStage, and its scale-out
 * ends in GameEngine.GameStart. The _pause flag gates the pause-menu methods, and score changes
 * reach the counting NumberLabel through AddScore.
 */
using UnityEngine;
using System.Collections;

public class GameView : MonoBehaviour {
	private UIPanel _timeupPanel;
	private Vector3 _timeupPanelOrigPosition;

	private UIPanel _gameOverPanel;
	private UIPanel _newScorePanel;
	private UIPanel _pausePanel;

	private UILabel _scoreLabel;
	private NumberLabel _scoreScript;

	/// <summary>
	/// Set in the Inspector and separate from the private _gameOverPanel; both result coroutines
	/// parent their spawned text sprites to it.
	/// </summary>
	public GameObject _gameoverPanel;
	
	/// <summary>
	/// Starts at near-zero scale; the start methods grow it to full size, and NextStage shrinks it
	/// to 0.14 and moves it aside.
	/// </summary>
	public GameObject _nextStagePanel;
	public UILabel _nextStageLabel;
	public GameObject _completeLevelPanel;
	/// <summary>
	/// The coroutines set fields on its SpriteUpInDownOut1 component with no null check, so the
	/// prefab needs that component.
	/// </summary>
	public GameObject spirteTextPrefab;
	
	private static GameView _instance;
	public static GameView GetInstance(){
		return _instance;
	}
	
	/// <summary>
	/// Counted in frames, not seconds: Update calls OnTimeupFadeInComplete once the count passes
	/// 60, on the 61st frame, which is about one second at 60 fps.
	/// </summary>
	private const int TIME_UP_LAST_FRAMES = 60;
	
	private bool timeupStart = false;
	private int timeupFrameCount = 0;
	
	private bool _pause = false;
	
	/// <summary>
	/// Stage index local to this view: GameStart sets 0, GameStartFromRecord sets 1 and
	/// GameStartFromStage sets its argument; UserManager keeps its own Stage.
	/// </summary>
	private int _stage;
	private int _target;
	private int _score;
	
	private Vector3 _stagePanelPos=new Vector3(-55.0f,426.0f,-1.0f);
	public float tweenInTime = 2.0f;
	public float tweenOutTime = 1.0f;
	Vector3 scaleToAmt = new Vector3(0.001f,0.001f,0.001f);
	
	private bool _showAnimFlag = false;
	
	/// <summary>
	/// Lookups by name throw a NullReferenceException at GetComponent when the named child or
	/// object is missing.
	/// </summary>
	void Start () {
		_instance = this;
		
		_pause = false;
		_timeupPanel = transform.Find("TimesUp-Panel").GetComponent(typeof(UIPanel)) as UIPanel;
		_timeupPanelOrigPosition = _timeupPanel.transform.localPosition;
		_pausePanel = transform.Find("Pause-Panel").GetComponent(typeof(UIPanel)) as UIPanel;
		_scoreLabel = GameObject.Find("GameScore-Label").GetComponent(typeof(UILabel)) as UILabel;
		_scoreScript = _scoreLabel.GetComponent(typeof(NumberLabel)) as NumberLabel;
		_nextStagePanel.transform.localScale = scaleToAmt;
		_completeLevelPanel.transform.localScale = scaleToAmt;
	}

	void Update () {
		if(timeupStart){
			timeupFrameCount++;
			if(timeupFrameCount>TIME_UP_LAST_FRAMES){
				OnTimeupFadeInComplete();
			}
		}
	}

	void OnApplicationPause(bool pause){
		if(pause){
		}
	}
	
	void OnApplicationFocus(bool hasFocus){
		
	}
	
	/// <summary>
	/// Grows the game-over panel to full size; then OnGameOverScaleInComplete shrinks it and
	/// OnGameOverScaleOutComplete leaves the game, a chain lasting tweenInTime plus tweenOutTime
	/// seconds.
	/// </summary>
	public void TimeUp(){
		Debug.Log("TimeUp  enter");
		iTween.ScaleTo(_gameOverPanel.gameObject,
						iTween.Hash("scale",new Vector3(1.0f,1.0f,1.0f),
								"time",tweenInTime,
								"islocal",true,
								"onComplete","OnGameOverScaleInComplete",
								"onCompleteTarget",gameObject));
	}
	
	public void OnGameOverScaleInComplete(){
		Debug.Log("OnGameOverScaleInComplete  enter");
		iTween.ScaleTo(_gameOverPanel.gameObject,
						iTween.Hash("scale",scaleToAmt,
								"time",tweenOutTime,
								"islocal",true,
								"onComplete","OnGameOverScaleOutComplete",
								"onCompleteTarget",gameObject));
	}
	
	public void OnGameOverScaleOutComplete(){
		Debug.Log("OnGameOverScaleOutComplete  enter");
		GameEngine.GetInstance().GameDestroy();
		UIManager.GetInstance().ShowView(1);
	}
	
	/// <summary>
	/// Instead of relying on a tween callback, arms Update's frame counter; calling it again
	/// restarts the count from zero.
	/// </summary>
	public void OnTimeupFadeInCompleteEx(){
		timeupStart = true;
		timeupFrameCount = 0;
	}
	
	/// <summary>
	/// Only opens the failed message; the lose animation runs later, from StageFailed.
	/// </summary>
	public void StageLose(){
		Debug.Log("StageLose=================enter");
		
		MessageWindow.GetInstance().StageFailed();
	}

	public void StageFailed(){
		MessageWindow.GetInstance().ClosePauseWindow();
		MessageWindow.GetInstance().StageFailedClose();
		StartCoroutine("ShowLoseCo");
	}
	
	/// <summary>
	/// Spawns the two text sprites 0.3 s apart and waits 2 s more, about 2.3 s in all. It then
	/// destroys the game, shows view 13 and an interstitial ad, and reports the failure for
	/// UserManager's stage.
	/// </summary>
	IEnumerator ShowLoseCo(){
		MusicManager.GetInstance().PlaySE(5, 100, 3);
		
		_showAnimFlag = true;
		GameObject textSprite = Instantiate(spirteTextPrefab);
		textSprite.transform.parent = _gameoverPanel.transform;
		// Spawned at zero scale, so the sprite is invisible until something scales it up.
		textSprite.transform.localScale = new Vector3(0,0,0);
		textSprite.transform.localPosition = new Vector3(-70,90,-10);
		SpriteUpInDownOut1 script = textSprite.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Text-Game";
		script.Depth = 100;
		script.InYOffsetPos = 200;
		script.LastTime = 1.5f;
		
		yield return new WaitForSeconds(0.3f);
		
		textSprite = Instantiate(spirteTextPrefab);
		textSprite.transform.parent = _gameoverPanel.transform;
		textSprite.transform.localScale = new Vector3(0,0,0);
		textSprite.transform.localPosition = new Vector3(60,-40,-10);
		script = textSprite.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Text-Over";
		script.Depth = 100;
		script.InYOffsetPos = 200;
		script.LastTime = 1.2f;
		
		yield return new WaitForSeconds(2.0f);
		
		_showAnimFlag = true;
		
		GameEngine.GetInstance().GameDestroy();
		UIManager.GetInstance().ShowView(13);
		AdBannerManager.GetInstance().ShowInterstitialAD();
		Umeng.GA.FailLevel("Level "+UserManager.GetInstance().Stage);
	}

	
	/// <summary>
	/// StartCoroutine runs ShowVictoryCo up to its first wait at once, so its sound and first
	/// sprite come before this sound. Clearing stage 4 unlocks stage 5, sets HighestStage to 4 and
	/// refreshes stage 5 on the map.
	/// </summary>
	public void StageVictory () {
		StartCoroutine("ShowVictoryCo");
		MusicManager.GetInstance().PlaySE(12,100,2);
		StageManager.SetStageLocked(UserManager.GetInstance().Stage+1,false);
		StageManager.HighestStage = UserManager.GetInstance().Stage;
		MapPanel.GetInstance().UpdateStageStatus(UserManager.GetInstance().Stage+1);
	}
	
	/// <summary>
	/// Same timing as ShowLoseCo, but it ends in GameEngine.GameClear instead of destroying the
	/// game.
	/// </summary>
	IEnumerator ShowVictoryCo(){
		MusicManager.GetInstance().PlaySE(4,100,3);
		
		_showAnimFlag = true;
		
		GameObject textSprite = Instantiate(spirteTextPrefab);
		textSprite.transform.parent = _gameoverPanel.transform;
		textSprite.transform.localScale = new Vector3(0,0,0);
		textSprite.transform.localPosition = new Vector3(-70,90,-10);
		SpriteUpInDownOut1 script = textSprite.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Text-You";
		script.Depth = 100;
		script.InYOffsetPos = 200;
		script.LastTime = 1.5f;
		
		yield return new WaitForSeconds(0.3f);
		
		textSprite = Instantiate(spirteTextPrefab);
		textSprite.transform.parent = _gameoverPanel.transform;
		textSprite.transform.localScale = new Vector3(0,0,0);
		textSprite.transform.localPosition = new Vector3(60,-40,-10);
		script = textSprite.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
		script.SpriteName = "Text-Win";
		script.Depth = 100;
		script.InYOffsetPos = 200;
		script.LastTime = 1.2f;
		
		yield return new WaitForSeconds(2.0f);
		
		_showAnimFlag = true;
		
		GameEngine.GetInstance().GameClear();
	}
	
	public void UpdateNextStageNumSprites () {
		Debug.Log("UpdateNextStageNumSprites  stage="+UserManager.GetInstance().Stage);
		_nextStageLabel.text = UserManager.GetInstance().Stage.ToString();
		
	}
	
	/// <summary>
	/// Shows view 2 and the next-stage panel for _stage+1; either a click, once Ready is set, or
	/// the end of the scale-in can call NextStage.
	/// </summary>
	public void NotifyGameClearFinishExt(){
		UIManager.GetInstance().ShowView(2);
		(_nextStagePanel.GetComponent(typeof(NextStageClick)) as NextStageClick).SetStage(_stage+1);
		_nextStagePanel.transform.localPosition = new Vector3(0,0,-2);
		
		//animation
		iTween.ScaleTo(_nextStagePanel.gameObject,
						iTween.Hash("scale",new Vector3(1.0f,1.0f,1.0f),
								"time",tweenInTime,
								"islocal",true,
								"onComplete","OnNextStagePanelFadeInComplete",
								"onCompleteTarget",gameObject));
		if(NextStagePanelClickScript.GetInstance() != null){
			NextStagePanelClickScript.GetInstance().Ready = true;
		}
		
		UpdateNextStageNumSprites();
	}
	
	/// <summary>
	/// Leaves the game and shows an ad, then either ends the run at the last stage or moves
	/// UserManager on by one stage.
	/// </summary>
	public void NotifyGameClearFinish(){
		Debug.Log("NotifyGameClearFinish   stage="+UserManager.GetInstance().Stage);
		
		GameEngine.GetInstance().GameDestroy();
		AdBannerManager.GetInstance().ShowInterstitialAD();
		
		// Using >= sends any stage at or past MapPanel.STAGE_NUM to the all-levels-finished
		// branch, so stage data is never reloaded past the last stage.
		if(UserManager.GetInstance().Stage >= MapPanel.STAGE_NUM){
			UIManager.GetInstance().ShowView(1);
			MessageWindow.GetInstance().CloseStageDescWindow();
			MessageWindow.GetInstance().ShowWarning("Congratulations! You finished all levels! New levels is coming soon!");
		}else{
			// Stage is raised before reloading stage data and before reporting, so FinishLevel
			// reports the stage before it, the one just cleared.
			UserManager.GetInstance().Stage += 1;
			StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
			UIManager.GetInstance().ShowView(2);
			Umeng.GA.FinishLevel("Level "+(UserManager.GetInstance().Stage-1));
		}
		
	}
	
	/// <summary>
	/// Clearing timeupStart first stops Update from calling this again on every later frame. While
	/// the time-up panel slides out, only a score under target brings in another panel: the
	/// new-score panel when the score ties or beats the high score, otherwise the game-over panel.
	/// </summary>
	public void OnTimeupFadeInComplete(){
		timeupStart = false;
		GameEngine.GetInstance().GameDestroy();
		
		iTween.MoveTo(_timeupPanel.gameObject,iTween.Hash("position",new Vector3(-768.0f,0,0),
									"time",2,
									"islocal",true,
									"onComplete","OnTimeupFadeOutComplete",
									"onCompleteTarget",gameObject));
		
		if(_score >= _target){
		}else{
			if(_score >= UserManager.GetInstance().GetHighScore()){
				UserManager.GetInstance().SetNewHighScore(_score);
				
				iTween.MoveTo(_newScorePanel.gameObject,iTween.Hash("position",new Vector3(0.0f,0,-2),
											"time",2,
											"islocal",true,
											"onComplete","OnNewScorePanelFadeInComplete",
											"onCompleteTarget",gameObject));
			}else{
				iTween.MoveTo(_gameOverPanel.gameObject,iTween.Hash("position",new Vector3(0.0f,0,-2),
											"time",2,
											"islocal",true));
			}
		}
	}
	
	public void OnGameOverPanelFadeOutComplete(){
		GameEngine.GetInstance().GameStart();
	}
	
	public void OnGameOverPanelFadeInComplete(){
		
	}
	
	public void OnTimeupFadeOutComplete(){
		
	}
	
	/// <summary>
	/// The panel's scale-in ending starts NextStage straight away, so without a click the panel
	/// shrinks right after it grows.
	/// </summary>
	public void OnNextStagePanelFadeInComplete(){
		NextStage();
	}
	
	public void OnNextStagePanelFadeOutComplete(){
		GameEngine.GetInstance().GameStart();
	}
	
	public void FirstStage(){
	}
	
	/// <summary>
	/// Shrinks the panel to 0.14 while moving it to x 285, z 0 and a y of 490 plus the banner's
	/// show position, plus 42 when an ad shows. With a show position of 10 and an ad, y is 542.
	/// Only the scale tween calls back, into OnNextStagePanelFadeOutComplete, which starts the
	/// game.
	/// </summary>
	public void NextStage(){
		MusicManager.GetInstance().PlaySE(15,100,2);
		//animation
		iTween.ScaleTo(_nextStagePanel.gameObject,
						iTween.Hash("scale",new Vector3(0.14f,0.14f,0.14f),
								"time",tweenOutTime,
								"islocal",true,
								"onComplete","OnNextStagePanelFadeOutComplete",
								"onCompleteTarget",gameObject));
		iTween.MoveTo(_nextStagePanel.gameObject,
						iTween.Hash("position",new Vector3(285.0f,(490 + GameTopBannerView.GetInstance().GetShowPos() + (AdBannerManager.WillDisplayAD()?42:0))),
								"time",tweenOutTime,
								"islocal",true));
	}
	
	/// <summary>
	/// Three guards: the game timer must be running, and neither this view nor the engine may
	/// already be paused; the engine pauses before the flag is set.
	/// </summary>
	public void GamePause(){
		
		
		if(!GameEngine.GetInstance().GameTimePlaying()){
			return;
		}
		
		if(_pause){
			return;
		}
		
		if(GameEngine.GetInstance().IsGamePause()){
			return;
		}
		
		GameEngine.GetInstance().GamePause();
		
		_pause = true;
		iTween.MoveTo(_pausePanel.gameObject,iTween.Hash("position",new Vector3(0.0f,0,-2),
									"time",1,
									"islocal",true));
	}
	
	/// <summary>
	/// Acts only while paused; it leaves the game and shows view 2 without waiting for the panel
	/// slide to finish.
	/// </summary>
	public void RestartLevel(){
		if(!_pause){
			return;
		}
		
		_pause = false;
		
		iTween.MoveTo(_pausePanel.gameObject,iTween.Hash("position",new Vector3(-768.0f,0,0),
									"time",1,
									"islocal",true));
		GameEngine.GetInstance().GameDestroy();
		
		UIManager.GetInstance().ShowView(2);
		
	}
	
	public void NewGame(){
		if(!_pause){
			return;
		}
		
		_pause = false;
		
		iTween.MoveTo(_pausePanel.gameObject,iTween.Hash("position",new Vector3(-768.0f,0,0),
									"time",1,
									"islocal",true));
				
		GameEngine.GetInstance().GameDestroy();
		
		GameStart();
	}
	
	public void OnPausePanelFadeOutCompleteForNewGame(){
	}
	
	/// <summary>
	/// Leaves _pause set during the one-second slide-out, so GamePause stays blocked until
	/// OnPausePanelFadeOutComplete resumes the engine and clears the flag.
	/// </summary>
	public void GameResume(){
		if(!_pause){
			return;
		}
		
		iTween.MoveTo(_pausePanel.gameObject,iTween.Hash("position",new Vector3(-768.0f,0,0),
									"time",1,
									"islocal",true,
									"onComplete","OnPausePanelFadeOutComplete",
									"onCompleteTarget",gameObject));
	}
	
	public void OnPausePanelFadeOutComplete(){
		GameEngine.GetInstance().GameResume();
		_pause = false;
	}
	
	/// <summary>
	/// Keeps the current _score rather than resetting it, and snaps the label to that value.
	/// </summary>
	public void GameStartFromRecord(){
		_stage = 1;
		_scoreScript.SetNumberIm(_score);
		StageManager.GetInstance().GotoStage(_stage);
	}
	
	/// <summary>
	/// Unlike GameStart, grows the panel to 1.2 at z -5 and does not update NextStageClick's
	/// digits.
	/// </summary>
	public void GameStartFromStage(int stage){
		_stage = stage;
		_score = 0;
		_scoreScript.SetNumberIm(_score);
		StageManager.GetInstance().GotoStage(_stage);
		
		_nextStagePanel.transform.localPosition = new Vector3(0,0,-5);
		
		//animation
		iTween.ScaleTo(_nextStagePanel.gameObject,
						iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),
								"time",tweenInTime,
								"islocal",true,
								"onComplete","OnNextStagePanelFadeInComplete",
								"onCompleteTarget",gameObject));
		
		UpdateNextStageNumSprites();
		
		if(NextStagePanelClickScript.GetInstance() != null){
			NextStagePanelClickScript.GetInstance().Ready = true;
		}
	}
	
	public void GameStart(){
		Debug.Log("GameStart   enter");
		_stage = 0;
		_score = 0;
		_scoreScript.SetNumberIm(_score);
		(_nextStagePanel.GetComponent(typeof(NextStageClick)) as NextStageClick).SetStage(_stage+1);
		
		_nextStagePanel.transform.localPosition = new Vector3(0,0,-2);
		
		//animation
		iTween.ScaleTo(_nextStagePanel.gameObject,
						iTween.Hash("scale",new Vector3(1.0f,1.0f,1.0f),
								"time",tweenInTime,
								"islocal",true,
								"onComplete","OnNextStagePanelFadeInComplete",
								"onCompleteTarget",gameObject));
		if(NextStagePanelClickScript.GetInstance() != null){
			NextStagePanelClickScript.GetInstance().Ready = true;
		}
		
		UpdateNextStageNumSprites();
	}
	
	public void Replay(){
		GameStart();
	}
	
	/// <summary>
	/// Clears _pause at once and switches view while the pause panel is still sliding out over 2 s.
	/// </summary>
	public void BackMainMenuEx(){
		iTween.MoveTo(_pausePanel.gameObject,iTween.Hash("position",new Vector3(-768.0f,0,0),
									"time",2,
									"islocal",true));
		_pause = false;
					
		UIManager.GetInstance().ShowView(1);
	}
	
	public void BackMainMenu(){
		iTween.MoveTo(_gameOverPanel.gameObject,iTween.Hash("position",new Vector3(768.0f,0,0),
									"time",2,
									"islocal",true));
					
		UIManager.GetInstance().ShowView(1);
	}
	
	public void NewScoreInputComplete(string name){
		UserManager.GetInstance().SetUserName(name);
		
		iTween.MoveTo(_newScorePanel.gameObject,iTween.Hash("position",new Vector3(-768.0f,0,0),
									"time",2,
									"islocal",true,
									"onComplete","OnNewScorePanelFadeInComplete",
									"onCompleteTarget",gameObject));
		
		iTween.MoveTo(_gameOverPanel.gameObject,iTween.Hash("position",new Vector3(0.0f,0,-2),
									"time",2,
									"islocal",true));
	}
	
	#region Getter & Setter
	public int Stage{
		get{
			return _stage;
		}
		set{
			_stage = value;
		}
	}
	
	public int Target{
		get{
			return _target;
		}
		set{
			_target = value;
		}
	}
	
	/// <summary>
	/// Setting Score does not update the NumberLabel; AddScore and the start methods do.
	/// </summary>
	public int Score{
		get{
			return _score;
		}
		set{
			_score = value;
		}
	}
	#endregion

	/// <summary>
	/// Non-positive combos are ignored. At most one praise line shows, picked by the highest bound
	/// passed: 350 shows "Wowooooo!", 150 shows "Great!", and 80 shows only "+80".
	/// </summary>
	public void AddScoreByCombo(int comboScore){
		if(comboScore<=0){
			return;
		}
		FloatingTextManager.GetInstance().DisplayTextAt(transform,280,280,"+"+comboScore.ToString());
		if(comboScore > 300){
			FloatingTextManager.GetInstance().DisplayTextAt(transform,220,200,"Wowooooo!",1.5f,0.2f);
		}else if(comboScore > 200){
			FloatingTextManager.GetInstance().DisplayTextAt(transform,220,200,"Excelent!",1.5f,0.2f);
		}else if(comboScore > 120){
			FloatingTextManager.GetInstance().DisplayTextAt(transform,220,200,"Great!",1.5f,0.2f);
		}else if(comboScore > 80){
			FloatingTextManager.GetInstance().DisplayTextAt(transform,220,200,"Good!",1.5f,0.2f);
		}
		AddScore(comboScore);
	}
	
	/// <summary>
	/// No range check: negative points lower the score, and the label counts toward the new total
	/// instead of jumping.
	/// </summary>
	public void AddScore(int points){
		_score += points;
		_scoreScript.SetNumber(_score);
	}
	
}
