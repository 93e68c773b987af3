/*
 * Opens, animates and closes the game's popup windows and banners, each instantiated from an
 * assigned prefab as a child of this object with unit scale and a fixed local position whose z
 * differs per window. Most Show methods return early while their own window still exists and first
 * call Hide, which closes only the generic message or warning window, so other popups can stay
 * open together. Animated windows use chained iTween moves: in from y=1136 to an overshoot at
 * -boundValue and then to rest, and out by the reverse dip and a rise to y=1400 before being
 * destroyed or closed, each leg naming the next callback. Update counts frames to close timed
 * banners, and ShowStageTargetBanner with CheckNextTrainingStep steps a per-stage tutorial through
 * magicStepIndex. Other code reaches the one component through GetInstance, which is set in Start.
 */
using System;
using UnityEngine;

public class MessageWindow : MonoBehaviour
{
	/// <summary>
	/// Prefabs assigned in the Unity Inspector, one per window kind; the matching Show method
	/// instantiates a fresh copy on each successful call.
	/// </summary>
	public GameObject  messageWindowPrefab;
	public GameObject  warningWindowPrefab;
	public GameObject  goldCornsPurchaseWindowPrefab;
	public GameObject  lifePurchaseWindowPrefab;
	public GameObject  stageFailedWindowPrefab;
	public GameObject  friendAppRequestWindowPrefab;
	public GameObject  settingWindowPrefab;
	public GameObject  houseAdWindowPrefab;
	public GameObject  stageDescWindowPrefab;
	public GameObject  crossPromitionWindowPrefab;
	public GameObject  stageTargetBannerPrefab;
	public GameObject  splashTimeBannerPrefab;
	public GameObject  pauseWindowPrefab;
	public GameObject  reviewWindowPrefab;
	public GameObject  freeCoinsWindowPrefab;
	public GameObject  dailyShareWindowPrefab;
	
	/// <summary>
	/// Live instances, one field per window kind. A non-null field is what a Show method checks to
	/// refuse a second copy, and what the matching Close method clears after closing.
	/// </summary>
	private GameObject _dialog=null;
	private GameObject _coinsPurchaseWindow=null;
	private GameObject _lifePurchaseWindow=null;
	private GameObject _stageFailedWindow=null;
	private GameObject _stagePlayDialog=null;
	private GameObject _friendAppRequestWindow=null;
	private Material _friendProfileMaterial=null;
	private GameObject _backupDialog=null;
	private GameObject _settingWindow=null;
	private GameObject _houseAdWindow=null;
	private GameObject _stageDescWindow=null;
	private GameObject _crossPromotionWindow=null;
	private GameObject _stageTargetBanner=null;
	private GameObject _splashTimeBannerObject=null;
	private GameObject _pauseWindow=null;
	private GameObject _reviewWindow=null;
	private GameObject _freeCoinsWindow=null;
	private GameObject _dailyShareWindow=null;

	public const string   MESSAGE_NEW_GAME_1 = "This will lost your record, go on?";
	public const string   MESSAGE_NEW_GAME_2 = "You will start from level 1, are your sure?";
	public const string   MESSAGE_QUIT_GAME = "Are you sure to quit game?";

	/// <summary>
	/// Duration in seconds of each single tween leg, so a two-leg slide in or out takes about 0.4
	/// s. boundValue is the overshoot: a window slides to y=-40 before settling at rest, and leaves
	/// by dipping to -40 before rising away.
	/// </summary>
	private float tweenTime = 0.2f;
	private float boundValue = 40.0f;

	/// <summary>
	/// _window holds the generic message or warning window that Hide closes; _type records the kind
	/// code of the last window that set it and is exposed through Type.
	/// </summary>
	private GameObject    _window=null;
	private GameObject    _purchaseWindow=null;
	/// <summary>
	/// Assigned in Start, so GetInstance returns null until this component's Start has run, and a
	/// second MessageWindow would replace it.
	/// </summary>
	private static MessageWindow _instance;
	private int bonus = 0;
	
	private int   _type;

	/// <summary>
	/// Window kind codes reported through Type. ShowMessage stores whatever code the caller passes,
	/// while several other Show methods store MESSAGE_WINDOW_PRUCHASE_CORNS for whichever window
	/// they open.
	/// </summary>
	public const  int MESSAGE_WINDOW_NEW_GAME_CONFIRM = 1;
	public const  int MESSAGE_WINDOW_BUY_CORNS_CONFIRM = 2;
	public const  int MESSAGE_WINDOW_WARNING = 3;
	public const  int MESSAGE_WINDOW_PRUCHASE_CORNS = 4;
	public const  int MESSAGE_WINDOW_PURCHASE_IN_GAME = 5;
	public const  int MESSAGE_WINDOW_CUSTOMER_REVIEW = 6;
	public const  int MESSAGE_WINDOW_EXIT_GAME_CONFIRM = 7;
	public const  int MESSAGE_WINDOW_QUIT_GAME = 8;
	public const  int MESSAGE_WINDOW_NEW_GAME_WARNING_1 = 9;
	public const  int MESSAGE_WINDOW_NEW_GAME_WARNING_2 = 10;
	public const  int MESSAGE_WINDOW_FACEBOOK_LOGIN = 11;


	/// <summary>
	/// _splashTimeBanner turns on the splash banner frame counter in Update, and
	/// _splashTimeTannerIndex is that counter.
	/// </summary>
	private bool     _splashTimeBanner;
	private int      _splashTimeTannerIndex;
	
	/// <summary>
	/// trainingTargetPos is the resting y of the current training banner after any ad offset,
	/// reused by the slide-in second leg and by CloseTrainingBanner. magicStepIndex is the tutorial
	/// step within the current stage: ShowStageTargetBanner sets it to 1 and CheckNextTrainingStep
	/// advances it.
	/// </summary>
	private int trainingTargetPos = 0;
	private int magicStepIndex = 0;
	
	 //for Timed
	private bool     _timedFlag;
	
	//this is for banner mode
	private bool     _trainingBannerShow = false;
	/// <summary>
	/// _showBanner turns on the stage target banner frame counter _bannerIndex in Update;
	/// BANNER_FRAME_MAX is how far that counter may go before the banner is closed.
	/// </summary>
	private bool _showBanner = false;
	private int _bannerIndex = 0;
	public const int BANNER_FRAME_MAX = 75;
	private int      _crossPromotionIndex = 0;
	
	/// <summary>
	/// Codes stored in friendAppRequestType by ShowFriendAppRequest; friendId and appRequestMessage
	/// keep the data of the last request shown.
	/// </summary>
	public const int FRIEND_APP_REQUEST_TYPE_NONE = 0;
	public const int FRIEND_APP_REQUEST_TYPE_LIFE = 1;
	public const int FRIEND_APP_REQUEST_TYPE_LIFE_CONFIRM = 2;
	 
	private int friendAppRequestType=FRIEND_APP_REQUEST_TYPE_NONE;
	private string friendId;
	private string appRequestMessage;
	// Use this for initialization
	void Start ()
	{
		// Done in Start rather than Awake, so scripts that ask for the instance in their own Awake
		// may still get null.
		_instance = this;
	}

	void Update()
	{
		// Counts rendered frames, not seconds, so how long a timed banner stays depends on the
		// frame rate. The counter is incremented before the test, so starting from 0 the stage
		// target banner closes on the 76th frame and the splash banner on the 38th. Clearing the
		// flag first means each close method is called once.
		if(_showBanner)
		{
			_bannerIndex ++;
			if(_bannerIndex > BANNER_FRAME_MAX)
			{
				_showBanner = false;
				CloseStageTargetBanner();
			}
		}
		if(_splashTimeBanner)
		{
			_splashTimeTannerIndex ++;
			if(_splashTimeTannerIndex > 37)
			{
				_splashTimeBanner = false;	
				CloseSplashTimeBanner();
			}
		}
	}

	public static MessageWindow GetInstance()
	{
		return _instance;
	}
	
	
	/// <summary>
	/// Replaces the current message window with a warning: Hide closes the previous _window, any
	/// _dialog is destroyed outright, and the prefab's Delay-Message-Label child receives the text.
	/// If the prefab lacks that child, Find returns null and the lookup throws.
	/// </summary>
	public void ShowWarning(string message)
	{	
		Hide();
		
		if(_dialog != null)
		{
			Destroy(_dialog);
			_dialog = null;	
		}
		
		_window = Instantiate(warningWindowPrefab);
		// Assigning transform.parent keeps the world position, so the local scale and position are
		// set right after to place the window relative to this object.
		_window.transform.parent = gameObject.transform;
		_window.transform.localScale = new Vector3(1,1,1);
		_window.transform.localPosition = new Vector3(0,0,-22);



		UILabel content = _window.transform.Find("Delay-Message-Label").GetComponent(typeof(UILabel)) as UILabel;
		content.text = message;

		_type = MESSAGE_WINDOW_WARNING;

	}
	
	/// <summary>
	/// Same sequence as ShowWarning with the message prefab at z -24; message goes into
	/// Delay-Message-Label and type is stored so Type reports it to whoever handles the answer.
	/// </summary>
	public void ShowMessage(string title, string message, int type)
	{
		Hide();
		
		if(_dialog != null)
		{
			Destroy(_dialog);
			_dialog = null;
		}
		
		_window = Instantiate(messageWindowPrefab);
		_window.transform.parent = gameObject.transform;
		_window.transform.localScale = new Vector3(1,1,1);
		_window.transform.localPosition = new Vector3(0,0,-24);


		UILabel content = _window.transform.Find("Delay-Message-Label").GetComponent(typeof(UILabel)) as UILabel;
		content.text = message;
		_type = type;
	}

	/// <summary>
	/// Slides the play dialog out in two legs: down to the -40 overshoot, then OnOutComplete11
	/// sends it to y=1136 and OnOutComplete12 destroys it. iTween calls these callbacks by name on
	/// this object, so renaming a method without changing its string stops the chain.
	/// </summary>
	public void CloseStagePlayDialog()
	{
		if(_stagePlayDialog != null)
		{
		 	iTween.MoveTo(_stagePlayDialog, iTween.Hash("position",new Vector3(0,0-boundValue,-8),"time",tweenTime,"islocal",true,"onComplete","OnOutComplete11","onCompleteTarget",gameObject));
		}
	}
	
	private void OnOutComplete11()
	{
		iTween.MoveTo(_stagePlayDialog, iTween.Hash("position",new Vector3(0,1136,-8),"time",tweenTime,"islocal",true,"onComplete","OnOutComplete12","onCompleteTarget",gameObject));	
	}
	
	private void OnOutComplete12()
	{
		if(_stagePlayDialog != null)
		{
			Destroy(_stagePlayDialog);
			_stagePlayDialog = null;		
		}
	}
	
	public void ShowStagePlayDialog()
	{
	}
	/// <summary>
	/// Second leg of a slide-in: moves the play dialog to its resting spot at local y 0, z -9, with
	/// no further callback.
	/// </summary>
	public void OnInComplete11()
	{
		iTween.MoveTo(_stagePlayDialog, iTween.Hash("position",new Vector3(0,0,-9),"time",tweenTime,"islocal",true));
	}
	
	public void ShowGamePassDialog()
	{
	}
	
	public void AddBonus()
	{
	}

	
	/// <summary>
	/// Last link of the stage-pass chain: OnStagePassInComplete settles _dialog at rest and then
	/// triggers this, which calls AddBonus.
	/// </summary>
	private void OnStagePassInComplete1()
	{
		AddBonus();
	}
	
	private void OnStagePassInComplete()
	{
		iTween.MoveTo(_dialog, iTween.Hash("position",new Vector3(0,0,-8),"time",tweenTime,"islocal",true,"onComplete","OnStagePassInComplete1","onCompleteTarget",gameObject));	
	}
	
	public void ShowStagePass(int s)
	{
	}
	
	/// <summary>
	/// Settles _dialog at its resting position at z -8 with no further callback.
	/// </summary>
	private void OnInComplete1()
	{
		iTween.MoveTo(_dialog, iTween.Hash("position",new Vector3(0,0,-8),"time",tweenTime,"islocal",true));
	}
	
	
	public void ShowPauseDialog()
	{
	}
	
	public void ShowStepUp()
	{
	}
	
	public void ShowTimeUp()
	{
	}

	/// <summary>
	/// Closing is delegated to the PopupWindowBodyScript on the dialog and the reference is dropped
	/// at once, so DialogOn becomes false as soon as this returns.
	/// </summary>
	public void CloseDialog()
	{
		if(_dialog != null)
		{
			PopupWindowBodyScript p = _dialog.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_dialog = null;
		}
	}
	
	
	/// <summary>
	/// Two-leg slide-out: dip to the -40 overshoot, then OnCloseReviewWindowComplete1 raises it to
	/// y=1400 and OnCloseReviewWindowComplete2 closes it through its PopupWindowBodyScript.
	/// </summary>
	public void CloseReviewWindow()
	{
		iTween.MoveTo(_reviewWindow, iTween.Hash("position",new Vector3(0,0-boundValue,-11),"time",tweenTime,"islocal",true,"onComplete","OnCloseReviewWindowComplete1","onCompleteTarget",gameObject));	
	}

	private void OnCloseReviewWindowComplete1()
	{
		iTween.MoveTo(_reviewWindow, iTween.Hash("position",new Vector3(0,1400,-11),"time",tweenTime,"islocal",true,"onComplete","OnCloseReviewWindowComplete2","onCompleteTarget",gameObject));	
	}
	
	private void OnCloseReviewWindowComplete2()
	{
		if(_reviewWindow != null)
		{
			PopupWindowBodyScript p = _reviewWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_reviewWindow = null;
		}		
	}
	
	/// <summary>
	/// Shown at once at its resting position, without a slide-in; a second call while it exists
	/// does nothing. OnCloseBannerComplete2 opens it on every tenth stage.
	/// </summary>
	public void ShowReviewWindow()
	{
		if(_reviewWindow != null)
			return;
			
		Hide();
		
		_reviewWindow = Instantiate(reviewWindowPrefab);
		_reviewWindow.transform.parent = gameObject.transform;
		_reviewWindow.transform.localScale = new Vector3(1,1,1);
		_reviewWindow.transform.localPosition = new Vector3(0,0,-11);
	}
	
	/// <summary>
	/// True from ShowPauseWindow until ClosePauseWindow clears the field.
	/// </summary>
	public bool IsPauseWindowShow()
	{
		return _pauseWindow != null;	
	}
	
	/// <summary>
	/// Does not resume the game itself; GameResume is only called from NotifyPauseWindowClosed, so
	/// the engine stays paused until that method runs.
	/// </summary>
	public void ClosePauseWindow()
	{
		if(_pauseWindow != null)
		{
			PopupWindowBodyScript p = _pauseWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_pauseWindow = null;
		}			
	}
	public void NotifyPauseWindowClosed()
	{
		GameEngine.GetInstance().GameResume();
	}
	
	/// <summary>
	/// Pausing happens before the window is created and only when no pause window exists, so
	/// repeated calls do not pause again.
	/// </summary>
	public void ShowPauseWindow()
	{
		if(_pauseWindow != null)
			return;
			
		Hide();
		
		GameEngine.GetInstance().GamePause();
		
		_pauseWindow = Instantiate(pauseWindowPrefab);
		_pauseWindow.transform.parent = gameObject.transform;
		_pauseWindow.transform.localScale = new Vector3(1,1,1);
		_pauseWindow.transform.localPosition = new Vector3(0,0,-11);
	}
	
	/// <summary>
	/// Leaves by the -40 dip and a rise to 1400. Only after the banner is destroyed does
	/// OnCloseSplashTimeBannerComplete2 close the dialog and call NotifySplashTimeStart, so the
	/// splash phase begins once the banner has gone.
	/// </summary>
	public void CloseSplashTimeBanner()
	{
		if(_splashTimeBannerObject == null)
			return;
		iTween.MoveTo(_splashTimeBannerObject, iTween.Hash("position",new Vector3(0,0-boundValue,-11),"time",tweenTime,"islocal",true,"onComplete","OnCloseSplashTimeBannerComplete1","onCompleteTarget",gameObject));
	}
	
	private void OnCloseSplashTimeBannerComplete1()
	{
		iTween.MoveTo(_splashTimeBannerObject, iTween.Hash("position",new Vector3(0,1400,-11),"time",tweenTime,"islocal",true,"onComplete","OnCloseSplashTimeBannerComplete2","onCompleteTarget",gameObject));	
	}
	
	private void OnCloseSplashTimeBannerComplete2()
	{
		if(_splashTimeBannerObject != null)
		{
			Destroy(_splashTimeBannerObject);
			_splashTimeBannerObject = null;
		}
		CloseDialog();
		GameEngine.GetInstance().NotifySplashTimeStart();
	}
	
	/// <summary>
	/// Plays a sound, then slides the banner in from y=1136 to the overshoot and, via
	/// OnSplashTimeBannerInComplete1, to rest at z -10. OnSplashTimeBannerInComplete2 then starts
	/// the frame countdown in Update, which closes the banner on its own after 38 frames.
	/// </summary>
	public void ShowSplashTimeBanner()
	{
		if(_splashTimeBannerObject != null)
			return;
			
		Hide();
		
		MusicManager.GetInstance().PlaySE(10, 100, 2);
		
		_splashTimeBannerObject = Instantiate(splashTimeBannerPrefab);
		_splashTimeBannerObject.transform.parent = gameObject.transform;
		_splashTimeBannerObject.transform.localScale = new Vector3(1,1,1);
		_splashTimeBannerObject.transform.localPosition = new Vector3(0,1136,-11);
		
		iTween.MoveTo(_splashTimeBannerObject, iTween.Hash("position",new Vector3(0,0-boundValue,-11),"time",tweenTime,"islocal",true,"onComplete","OnSplashTimeBannerInComplete1","onCompleteTarget",gameObject));
	}
	
	
	private void OnSplashTimeBannerInComplete1()
	{
		iTween.MoveTo(_splashTimeBannerObject, iTween.Hash("position",new Vector3(0,0,-10),"time",tweenTime,"islocal",true,"onComplete","OnSplashTimeBannerInComplete2","onCompleteTarget",gameObject));
	}
	
	private void OnSplashTimeBannerInComplete2()
	{
		_splashTimeBanner = true;
		_splashTimeTannerIndex = 0;
	}
	
	/// <summary>
	/// Creates the training or stage target banner at trainingTargetPos. Only one such banner may
	/// exist: if one is already up, nothing changes, including _timedFlag and trainingTargetPos.
	/// _trainingBannerShow is set before Hide and stays true until a Close call clears it.
	/// </summary>
	public void ShowTrainingBanner(string text, bool timed, int targetPos)
	{
		if(_stageTargetBanner != null)
		{
			Debug.Log("ShowTrainingBanner  _stageTargetBanner != null");
			return;
		}

		_trainingBannerShow = true;
		Hide();
		_timedFlag = timed;
		 
		 
		trainingTargetPos = targetPos;

		// Only untimed banners are raised by 42 when an ad banner will show. For example, a
		// targetPos of 20 becomes 62, so the slide-in overshoots to 22 and then settles at 62. Timed
		// banners keep their position.
		if(!timed)
		{
			if(AdBannerManager.WillDisplayAD())
			{
				trainingTargetPos += 42;
				targetPos += 42;
			}
		}

		_stageTargetBanner = Instantiate(stageTargetBannerPrefab);
		_stageTargetBanner.transform.parent = gameObject.transform;
		_stageTargetBanner.transform.localScale = new Vector3(1,1,1);
		_stageTargetBanner.transform.localPosition = new Vector3(0,1136,-11);

		// The prefab must contain a child named Label with a UILabel, and the white background
		// sprite below, or these lookups throw.
		UILabel label = _stageTargetBanner.transform.Find("Label").GetComponent(typeof(UILabel)) as UILabel;
		label.text = text;
		
		//hide white bg
		UISprite bg = _stageTargetBanner.transform.Find("SlicedSprite (whiteBg)").GetComponent(typeof(UISprite)) as UISprite;
		bg.alpha = 0;
		bg.gameObject.SetActive(false);
		
		// First leg dips 40 below the target; OnTrainingInComplete1 settles it at
		// trainingTargetPos with z moving from -11 to -10, and OnTrainingInComplete2 starts the
		// 75-frame countdown only for timed banners, so untimed ones stay until a Close call.
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position",new Vector3(0,trainingTargetPos-boundValue,-11),"time",tweenTime,"islocal",true,"onComplete","OnTrainingInComplete1","onCompleteTarget",gameObject));
	}
	
	private void OnTrainingInComplete1()
	{
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position",new Vector3(0,trainingTargetPos,-10),"time",tweenTime,"islocal",true,"onComplete","OnTrainingInComplete2","onCompleteTarget",gameObject));
	}
	
	private void OnTrainingInComplete2()
	{
		if(_timedFlag)
		{
			_showBanner = true;
			_bannerIndex = 0;
		}
	}
	
	/// <summary>
	/// Removes the banner at once with no slide-out and, unlike CloseTrainingBanner, does not call
	/// CheckTrainingPending.
	/// </summary>
	public void CloseTrainingBannerIM()
	{
		if(_stageTargetBanner != null)
		{
				Destroy(_stageTargetBanner);	
				_stageTargetBanner = null;
		}
		
		_trainingBannerShow = false;
		CloseDialog();
	}

	/// <summary>
	/// Both guards must pass: a banner must exist and still be flagged as a training banner.
	/// Clearing the flag before the tween makes a second call during the 0.4 s slide-out return
	/// early. The banner dips to 40 below trainingTargetPos, rises to 1400 and is destroyed in
	/// OnCloseTrainingComplete2, which then closes the dialog and calls CheckTrainingPending.
	/// </summary>
	public void CloseTrainingBanner()
	{
		if(_stageTargetBanner == null)
			return;

		if(!_trainingBannerShow)
		return;
		
		_trainingBannerShow = false;
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position",new Vector3(0,trainingTargetPos-boundValue,-11),"time",tweenTime,"islocal",true,"onComplete","OnCloseTrainingComplete1","onCompleteTarget",gameObject));
	}
	
	private void OnCloseTrainingComplete1()
	{
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position",new Vector3(0,1400,-11),"time",tweenTime,"islocal",true,"onComplete","OnCloseTrainingComplete2","onCompleteTarget",gameObject));
	}
	
	private void OnCloseTrainingComplete2()
	{
		if(_stageTargetBanner != null)
		{
			Destroy(_stageTargetBanner);
			_stageTargetBanner = null;
		}
		CloseDialog();
		GameEngine.GetInstance().CheckTrainingPending();
	}
	public void CheckNextTrainingStepForStage4()
	{
	}
	public void CheckNextTrainingStepForStage3()
	{
	}
	/// <summary>
	/// Advances the current stage's tutorial by at most one step: the first branch whose stage and
	/// magicStepIndex both match shows the next banner, sets covered cells and hint, bumps the
	/// index and returns. For stage 1 after ShowStageTargetBanner set index 1, the first call moves
	/// to 2 with an untimed banner at -60, the next moves to 3 with a timed banner and all cubes
	/// uncovered, and later calls match nothing. The index advances even when ShowTrainingBanner
	/// returns early because a banner is still up.
	/// </summary>
	public void CheckNextTrainingStep()
	{
		if(UserManager.GetInstance().Stage == 1 && magicStepIndex == 1)
		{
			magicStepIndex = 2;
			ShowTrainingBanner("Jewels can be moved to an empty grid!",false,-60);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,1,2,3});
			GameHint.GetInstance().Show(new int[]{2,1,2,2});
			
			return;	
		}
		
		if(UserManager.GetInstance().Stage == 1 && magicStepIndex == 2)
		{
			magicStepIndex = 3;
			ShowTrainingBanner("Great! Make all grid golden to finish this level!",true,0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;	
		}
		if(UserManager.GetInstance().Stage == 11 && magicStepIndex == 1 )
		{
			ShowTrainingBanner("Great! Destory rocks and make all grid golden to finish this level!",true,0);
		
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
		
		if(UserManager.GetInstance().Stage == 21 && magicStepIndex == 1 )
		{
			ShowTrainingBanner("Great! Destory rocks and make all grid golden to finish this level!",true,0);
		
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
		
		if(UserManager.GetInstance().Stage == 61 && magicStepIndex == 1 )
		{
			
			// ShowTrainingBanner refuses to run while _stageTargetBanner exists, so this branch
			// destroys the current banner first to make room for the new one.
			if(_stageTargetBanner != null)
			{
				Destroy(_stageTargetBanner);	
				_stageTargetBanner = null;
			}
			
			ShowTrainingBanner("Great! Full all cases and make all grid golden to finish this level!",true,0);
		
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
		
		if(UserManager.GetInstance().Stage == 71 && magicStepIndex == 1 )
		{
			ShowTrainingBanner("Great! Destory rocks and make all grid golden to finish this level!",true,0);
		
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
	
		if(UserManager.GetInstance().Stage == 91 && magicStepIndex == 1 )
		{
			ShowTrainingBanner("Great! Go on and make all grid golden to finish this level!",true,0);
		
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
		if(UserManager.GetInstance().Stage == 101 && magicStepIndex == 1 )
		{
			Debug.Log("[][][][][][][][][][][][][][][][]");
			ShowTrainingBanner("Great! Go on and make all grid golden to finish this level!",true,0);
		
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
		
		// Stage 151 steps 1 and 2 keep the same covered cells and hint as its opening banner and
		// change only the text; step 3 shows the timed banner and uncovers everything.
		if(UserManager.GetInstance().Stage == 151 && magicStepIndex == 1 )
		{
			magicStepIndex = 2;
			ShowTrainingBanner("Match again.",false,120);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{4,0,4,1,4,2,4,3,4,4});
			GameHint.GetInstance().Show(new int[]{4,0,4,1});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 151 && magicStepIndex == 2 )
		{
			magicStepIndex = 3;
			ShowTrainingBanner("Match again you will get white jewels.",false,120);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{4,0,4,1,4,2,4,3,4,4});
			GameHint.GetInstance().Show(new int[]{4,0,4,1});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 151 && magicStepIndex == 3 )
		{
			ShowTrainingBanner("Great! Go on and make all grid golden to finish this level!",true,0);
		
			magicStepIndex = 4;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
		// Stage 201 walks four steps, moving the banner between y 40, -40 and 200 before the timed
		// final banner at 0.
		if(UserManager.GetInstance().Stage == 201 && magicStepIndex == 1 )
		{
			magicStepIndex = 2;
			ShowTrainingBanner("Match another one.",false,40);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{3,2,3,3,3,4,3,5});
			GameHint.GetInstance().Show(new int[]{3,2,3,3});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 201 && magicStepIndex == 2 )
		{
			magicStepIndex = 3;
			ShowTrainingBanner("Match another one.",false,-40);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,2,2,3,2,4,2,5});
			GameHint.GetInstance().Show(new int[]{2,2,2,3});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 201 && magicStepIndex == 3 )
		{
			magicStepIndex = 4;
			ShowTrainingBanner("Match bigger diamond fragment to get a diamond.",false,200);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{5,3,4,3,3,3,2,3});
			GameHint.GetInstance().Show(new int[]{5,3,4,3});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 201 && magicStepIndex == 4 )
		{
			ShowTrainingBanner("Great! Go on and make all grid golden to finish this level!",true,0);
		
			magicStepIndex = 5;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
		
		if(UserManager.GetInstance().Stage == 251 && magicStepIndex == 1 )
		{
			ShowTrainingBanner("Great! Go on make all grid golden and clear all Skulls to finish this level!",true,0);
		
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
	}
	
	
	
	/// <summary>
	/// Slides the banner out to y=-40 whatever its current y, then to 1400, and
	/// OnCloseBannerComplete2 destroys it. Update calls this when the 75-frame countdown of a timed
	/// banner ends.
	/// </summary>
	public void CloseStageTargetBanner()
	{
		if(_stageTargetBanner == null)
			return;
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position",new Vector3(0,0-boundValue,-11),"time",tweenTime,"islocal",true,"onComplete","OnCloseBannerComplete1","onCompleteTarget",gameObject));
	}
	
	private void OnCloseBannerComplete1()
	{
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position",new Vector3(0,1400,-11),"time",tweenTime,"islocal",true,"onComplete","OnCloseBannerComplete2","onCompleteTarget",gameObject));
	}
	
	private void OnCloseBannerComplete2()
	{
		if(_stageTargetBanner != null)
		{
			Destroy(_stageTargetBanner);
			_stageTargetBanner = null;
		}
		CloseDialog();
		// This offers the review window on stages 10,
		// 20, 30 and so on, until UserRewardManager reports the review as rewarded. The banner is
		// already destroyed and CloseDialog has run by then, so the review window opens on a
		// cleared stack, and StartupViewWindowMove still runs after it.
		if((UserManager.GetInstance().Stage % 10 == 0) && !UserRewardManager.GetInstance().ReviewRewarded)
		{
			ShowReviewWindow();
		}



		GameEngine.GetInstance().StartupViewWindowMove();
	}
	
	/// <summary>
	/// Starts the tutorial for the listed stages: sets magicStepIndex to 1, shows the opening
	/// banner, covers all cubes but the given cells and shows the hint. Stage 51 instead shows a
	/// timed banner and uncovers everything, and CheckNextTrainingStep has no stage 51 branch. Any
	/// other stage falls through with magicStepIndex unchanged. Stage 91 passes -100, which becomes
	/// -58 when an ad banner will display.
	/// </summary>
	public void ShowStageTargetBanner()
	{
		if(UserManager.GetInstance().Stage == 1 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("Swap jewels to  match three!",false,20);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,2,2,3,2,4,3,3});
			GameHint.GetInstance().Show(new int[]{3,3,2,3});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 11 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("Jewels is covered by rock. Match to destroy it!",false,200);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{3,3,4,3,5,3,5,4});
			GameHint.GetInstance().Show(new int[]{5,3,5,4});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 21 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("Another rock blocks the way. Match to destroy it!",false,120);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,3,3,3,4,3,3,4});
			GameHint.GetInstance().Show(new int[]{3,3,3,4});
			return;
		}

		if(UserManager.GetInstance().Stage == 51 )
		{
			ShowTrainingBanner("Jewels covered with ice! Destroy it ASAP or the ice will spread! ^_^!",true,0);
			magicStepIndex = 1;
			GameEngine.GetInstance().UnCoverAllCubes();
			return;
		}
		
		if(UserManager.GetInstance().Stage == 61 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("A case need to put jewels in! Move jewel to this case to finish this level.",false,0);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{1,3,2,3});
			GameHint.GetInstance().Show(new int[]{2,3,1,3});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 71 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("Jewel is completly covered with rock and cannot see it's color. Try to guess and match!",false,0);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{1,3,2,3,3,3,2,4});
			GameHint.GetInstance().Show(new int[]{2,3,2,4});
			return;
		}
	
		if(UserManager.GetInstance().Stage == 91 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("Jewel is locked! Try to move the key to the lock to unlock this jewel!",false,0-100);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{0,3,1,3});
			GameHint.GetInstance().Show(new int[]{1,3,0,3});
			return;
		}
		if(UserManager.GetInstance().Stage == 101)
		{
			magicStepIndex = 1;
			ShowTrainingBanner("You can move any jewels to the black hole before it's number go 0! Carefully use this help",false,0);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{3,5,2,5});
			GameHint.GetInstance().Show(new int[]{3,5,2,5});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 151 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("A new element: Mine appear. Try to match jewels next it.",false,120);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{4,0,4,1,4,2,4,3,4,4});
			GameHint.GetInstance().Show(new int[]{4,0,4,1});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 201 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("Oh! You have found some green diamond fragment. Match it and you will get a bigger one.",false,200);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{5,2,5,3,5,4,5,5});
			GameHint.GetInstance().Show(new int[]{5,2,5,3});
			return;
		}
		
		if(UserManager.GetInstance().Stage == 251 )
		{
			magicStepIndex = 1;
			ShowTrainingBanner("There are Skulls stealing the jewels. Match jewels to clear them.",false,0-140);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{0,2,0,3,0,4,0,5,1,4});
			GameHint.GetInstance().Show(new int[]{0,2,0,3});
			return;
		}
		

	}
	
	/// <summary>
	/// Settles the stage target banner at y 0, z -10, and OnBannerInComplete2 starts the 75-frame
	/// countdown that Update uses to close it.
	/// </summary>
	private void OnBannerInComplete1()
	{
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position",new Vector3(0,0,-10),"time",tweenTime,"islocal",true,"onComplete","OnBannerInComplete2","onCompleteTarget",gameObject));
	}
	
	private void OnBannerInComplete2()
	{
		_showBanner = true;
		_bannerIndex = 0;
	}
	
	
	/// <summary>
	/// Selects the promotion image: the snapshot sprite is named CP_ followed by this index, so 3
	/// gives CP_3.
	/// </summary>
	public int CrossPromotionIndex
	{
		get
		{
			return _crossPromotionIndex;
		}
		set
		{
			_crossPromotionIndex = value;
		}
	} 
	
	/// <summary>
	/// Destroyed outright rather than through PopupWindowBodyScript, and any dialog is closed too.
	/// </summary>
	public void CloseCrossPromotionWindow()
	{
		if(_crossPromotionWindow != null)
		{
			Destroy(_crossPromotionWindow);
			_crossPromotionWindow = null;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Only a call made while no promotion window exists updates CrossPromotionIndex; later calls
	/// return before it. The window then slides in from y=1136 through the overshoot to rest.
	/// </summary>
	public void ShowCrossPromotionWindow(int cIndex)
	{
		if(_crossPromotionWindow != null)
			return;
			
		Hide();
		
		CrossPromotionIndex = cIndex;
		
		_crossPromotionWindow = Instantiate(crossPromitionWindowPrefab);
		_crossPromotionWindow.transform.parent = gameObject.transform;
		_crossPromotionWindow.transform.localScale = new Vector3(1,1,1);
		_crossPromotionWindow.transform.localPosition = new Vector3(0,1136,-10);

		UISprite snapshot = _crossPromotionWindow.transform.Find("snapshot").GetComponent(typeof(UISprite)) as UISprite;
		snapshot.spriteName= "CP_"+CrossPromotionIndex;
		
		
		iTween.MoveTo(_crossPromotionWindow, iTween.Hash("position",new Vector3(0,0-boundValue,-10),"time",tweenTime,"islocal",true,"onComplete","OnCrossPromotionWindowInComplete1","onCompleteTarget",gameObject));
	}
	
	
	private void OnCrossPromotionWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_crossPromotionWindow, iTween.Hash("position",new Vector3(0,0,-10),"time",tweenTime,"islocal",true,"onComplete","OnCrossPromotionWindowInComplete2","onCompleteTarget",gameObject));	
	}
	
	private void OnCrossPromotionWindowInComplete2()
	{
	}
	
	/// <summary>
	/// Closed through the window's PopupWindowBodyScript and the field cleared at once, so the next
	/// ShowStageDescWindow call can create a new window.
	/// </summary>
	public void CloseStageDescWindow()
	{
		if(_stageDescWindow != null)
		{
			PopupWindowBodyScript p = _stageDescWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_stageDescWindow = null;
		}
	}
	
	/// <summary>
	/// Shown at its resting position with no slide-in.
	/// </summary>
	public void ShowStageDescWindow()
	{
		if(_stageDescWindow != null)
			return;
			
		Hide();
		
		_stageDescWindow = Instantiate(stageDescWindowPrefab);
		_stageDescWindow.transform.parent = gameObject.transform;
		_stageDescWindow.transform.localScale = new Vector3(1,1,1);
		_stageDescWindow.transform.localPosition = new Vector3(0,0,-10);

	}
	
	/// <summary>
	/// Same close pattern as the other PopupWindowBodyScript windows: delegate, then clear the
	/// field.
	/// </summary>
	public void CloseHouseAdWindow()
	{
		if(_houseAdWindow != null)
		{
			PopupWindowBodyScript p = _houseAdWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_houseAdWindow = null;
		}
	}
	
	/// <summary>
	/// Shown at rest with no slide-in, at most one at a time.
	/// </summary>
	public void ShowHouseAdWindow()
	{
		if(_houseAdWindow != null)
			return;
			
		Hide();
		
		_houseAdWindow = Instantiate(houseAdWindowPrefab);
		_houseAdWindow.transform.parent = gameObject.transform;
		_houseAdWindow.transform.localScale = new Vector3(1,1,1);
		_houseAdWindow.transform.localPosition = new Vector3(0,0,-10);
	}
	
	/// <summary>
	/// Delegates closing to PopupWindowBodyScript and clears the field so the window can be opened
	/// again.
	/// </summary>
	public void CloseSettingWindow()
	{
		if(_settingWindow != null)
		{
			PopupWindowBodyScript p = _settingWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_settingWindow = null;
		}
	}
	
	/// <summary>
	/// Shown at rest with no slide-in, at most one at a time.
	/// </summary>
	public void ShowSettingWindow()
	{
		if(_settingWindow != null)
			return;
			
		Hide();
		
		_settingWindow = Instantiate(settingWindowPrefab);
		_settingWindow.transform.parent = gameObject.transform;
		_settingWindow.transform.localScale = new Vector3(1,1,1);
		_settingWindow.transform.localPosition = new Vector3(0,0,-10);
	}
	
	public void ConfirmFriendAppRequest()
	{
	}
	
	/// <summary>
	/// Destroys the window and the per-request profile material, if one was made, and then closes
	/// any dialog.
	/// </summary>
	public void CloseFriendAppRequest()
	{
		if(_friendAppRequestWindow != null)
		{
			Destroy(_friendAppRequestWindow);
			_friendAppRequestWindow = null;
		}
		if(_friendProfileMaterial != null)
		{
			Destroy(_friendProfileMaterial);
			_friendProfileMaterial = null;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Only one request window at a time. A null message keeps the text of the previous request,
	/// since appRequestMessage is only overwritten by a non-null value; a null friendName is looked
	/// up through FacebookLeaderboardPannel by fid.
	/// </summary>
	public void ShowFriendAppRequest(string fid, string friendName,string message,int requestType)
	{
		if(_friendAppRequestWindow != null)
			return;
			
		Hide();
		
		if(message != null)
		{
			appRequestMessage = message;
		}
			
		friendId = fid;
		
		Debug.Log("ShowFriendAppRequest  request type="+requestType);
		
		if(friendName == null)
		{
			friendName = FacebookLeaderboardPannel.GetInstance().GetFriendNameByFacebookId(fid);	
		}
			
		_friendAppRequestWindow = Instantiate(friendAppRequestWindowPrefab);
		_friendAppRequestWindow.transform.parent = gameObject.transform;
		_friendAppRequestWindow.transform.localScale = new Vector3(1,1,1);
		_friendAppRequestWindow.transform.localPosition = new Vector3(0,1136,-10);
		UILabel friendNameLabel = _friendAppRequestWindow.transform.Find("FriendName-Label").GetComponent(typeof(UILabel)) as UILabel;
		UILabel message_Label = _friendAppRequestWindow.transform.Find("Message-Label").GetComponent(typeof(UILabel)) as UILabel;
		UITexture profile = _friendAppRequestWindow.transform.Find("FriendProfile-Texture").GetComponent(typeof(UITexture)) as UITexture;
		friendNameLabel.text = friendName;
		message_Label.text = appRequestMessage;
		Texture2D profileTexture = UserProfileImageManager.GetInstance().GetProfile(fid);
		// A downloaded profile texture gets its own material, so the shared default material is
		// never changed; CloseFriendAppRequest destroys it. Without a texture the default player
		// material is used as is.
		if(profileTexture)
		{
			profile.material = _friendProfileMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));	
			profile.material.mainTexture = profileTexture;
		}
		else
		{
			profile.material = FacebookPlayer.GetInstance()._playerMDefault;
		}	
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		friendAppRequestType = requestType;
		
		// Slides in from y=1136 to the overshoot, then OnFriendAppRequestInComplete1 settles it at
		// rest.
		iTween.MoveTo(_friendAppRequestWindow, iTween.Hash("position",new Vector3(0,0-boundValue,-10),"time",tweenTime,"islocal",true,"onComplete","OnFriendAppRequestInComplete1","onCompleteTarget",gameObject));
	}
	
	private void OnFriendAppRequestInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_friendAppRequestWindow, iTween.Hash("position",new Vector3(0,0,-10),"time",tweenTime,"islocal",true,"onComplete","OnFriendAppRequestInComplete2","onCompleteTarget",gameObject));	
	}
	
	private void OnFriendAppRequestInComplete2()
	{
	}
	
	
	/// <summary>
	/// Delegates closing to PopupWindowBodyScript and clears the field.
	/// </summary>
	public void StageFailedClose()
	{
		if(_stageFailedWindow != null)
		{
			PopupWindowBodyScript p = _stageFailedWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_stageFailedWindow = null;
		}
	}
	
	/// <summary>
	/// Shown at rest at z -7 without animation, and sets Type to MESSAGE_WINDOW_PRUCHASE_CORNS.
	/// </summary>
	public void StageFailed()
	{
		if(_stageFailedWindow != null)
			return;
			
		Hide();
		
		_stageFailedWindow = Instantiate(stageFailedWindowPrefab);
		_stageFailedWindow.transform.parent = gameObject.transform;
		_stageFailedWindow.transform.localScale = new Vector3(1,1,1);
		_stageFailedWindow.transform.localPosition = new Vector3(0,0,-7);
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
	}
	
	/// <summary>
	/// Destroyed outright instead of through PopupWindowBodyScript, and CloseDialog follows.
	/// </summary>
	public void PurchaseLifeClose()
	{
		if(_lifePurchaseWindow != null)
		{
			Destroy(_lifePurchaseWindow);
			_lifePurchaseWindow = null;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Slides in from y=1136 to the -40 overshoot and settles at z -9 through
	/// OnPurchaseLifeInComplete.
	/// </summary>
	public void PurchaseLife()
	{
		if(_lifePurchaseWindow != null)
			return;
			
		Hide();
		
		_lifePurchaseWindow = Instantiate(lifePurchaseWindowPrefab) as GameObject;
		_lifePurchaseWindow.transform.parent = gameObject.transform;
		_lifePurchaseWindow.transform.localScale = new Vector3(1,1,1);
		_lifePurchaseWindow.transform.localPosition = new Vector3(0,1136,-9);
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		iTween.MoveTo(_lifePurchaseWindow, iTween.Hash("position",new Vector3(0,0-boundValue,-9),"time",tweenTime,"islocal",true,"onComplete","OnPurchaseLifeInComplete","onCompleteTarget",gameObject));
	}
	
	private void OnPurchaseLifeInComplete()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_lifePurchaseWindow, iTween.Hash("position",new Vector3(0,0,-9),"time",tweenTime,"islocal",true,"onComplete","OnPurchaseLifeOutComplete2","onCompleteTarget",gameObject));	
	}
	
	private void OnPurchaseLifeOutComplete2()
	{
	}
	
	public void PurchaseClose()
	{
		if(_coinsPurchaseWindow != null)
		{
			PopupWindowBodyScript p = _coinsPurchaseWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_coinsPurchaseWindow = null;
		}
	}
	
	/// <summary>
	/// Closes any life purchase window first, which also runs CloseDialog, then shows the coins
	/// window at rest at z -19 without a slide.
	/// </summary>
	public void PurchaseGoldCorns()
	{
		if(_coinsPurchaseWindow != null)
			return;
			
		Hide();
		PurchaseLifeClose();
		
		_coinsPurchaseWindow = Instantiate(goldCornsPurchaseWindowPrefab) as GameObject;
		_coinsPurchaseWindow.transform.parent = gameObject.transform;
		_coinsPurchaseWindow.transform.localScale = new Vector3(1,1,1);
		_coinsPurchaseWindow.transform.localPosition = new Vector3(0,0,-19);
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
	}
	
	/// <summary>
	/// Delegates closing to PopupWindowBodyScript and clears the field.
	/// </summary>
	public void CloseFreeCoinsWindow()
	{
		if(_freeCoinsWindow != null)
		{
			PopupWindowBodyScript p = _freeCoinsWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_freeCoinsWindow = null;
		}
	}
	
	/// <summary>
	/// Shown at rest at z -10, at most one at a time.
	/// </summary>
	public void ShowFreeCoinsWindow()
	{
		if(_freeCoinsWindow != null)
			return;
			
		Hide();
		
		_freeCoinsWindow = Instantiate(freeCoinsWindowPrefab);
		_freeCoinsWindow.transform.parent = gameObject.transform;
		_freeCoinsWindow.transform.localScale = new Vector3(1,1,1);
		_freeCoinsWindow.transform.localPosition = new Vector3(0,0,-10);
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
	}
	
	/// <summary>
	/// Delegates closing to PopupWindowBodyScript and clears the field.
	/// </summary>
	public void CloseDailyShareWindow()
	{
		if(_dailyShareWindow != null)
		{
			PopupWindowBodyScript p = _dailyShareWindow.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_dailyShareWindow = null;
		}
	}
	
	/// <summary>
	/// Shown at rest at z -10, at most one at a time.
	/// </summary>
	public void ShowDailyShareWindow()
	{
		if(_dailyShareWindow != null)
			return;
			
		Hide();
		
		_dailyShareWindow = Instantiate(dailyShareWindowPrefab);
		_dailyShareWindow.transform.parent = gameObject.transform;
		_dailyShareWindow.transform.localScale = new Vector3(1,1,1);
		_dailyShareWindow.transform.localPosition = new Vector3(0,0,-10);
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
	}
	
	/// <summary>
	/// Closes only the generic message or warning window held in _window; other popups are
	/// untouched, which is why Show methods can call it without closing each other. The window must
	/// carry a PopupWindowBodyScript, or the as-cast yields null and the call throws.
	/// </summary>
	public void Hide()
	{
		if(_window != null)
		{
			PopupWindowBodyScript p = _window.GetComponent(typeof(PopupWindowBodyScript)) as PopupWindowBodyScript;
			p.CloseWindow();
			_window = null;
		}
	}
	
	/// <summary>
	/// Kind code of the most recent window whose Show method set it; closing a window does not
	/// reset it.
	/// </summary>
	public int Type
	{
		get
		{
			return _type;
		}
	}
	
	/// <summary>
	/// True while _dialog holds an object; CloseDialog and the message Show methods clear it.
	/// </summary>
	public bool DialogOn
	{
		get
		{
			return _dialog!= null;	
		}
	}
	
	/// <summary>
	/// True from ShowTrainingBanner until CloseTrainingBannerIM, or CloseTrainingBanner at the
	/// start of its slide-out, clears it.
	/// </summary>
	public bool IsTrainingWindowOn()
	{
		return  _trainingBannerShow;	
	}
	
	
	/// <summary>
	/// True while the window from ShowMessage or ShowWarning exists, until Hide closes it.
	/// </summary>
	public bool IsMessageWindowOn()
	{
		if(_window != null)
			return true;
		return false;
	}

}
