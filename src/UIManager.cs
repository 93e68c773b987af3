using UnityEngine;

/// <summary>
/// Switches between the screens by number: 13 title, 1 map, 2 game, 4 about, 5 coin store, 6
/// boost. A view out of sight is moved aside, not deactivated, so its scripts keep their Start,
/// Update and singletons.
/// </summary>
public class UIManager : MonoBehaviour {

	private static UIManager _instance;

	public GameObject titleView;
	public GameObject mapView;
	public GameObject gameView;
	public GameObject aboutView;
	public GameObject boostView;

	/// <summary>
	/// A hidden view sits this far to the right, well past the 640 wide screen.
	/// </summary>
	private const int HIDE_OFFSET_X = 2000;

	private int _currentView = 13;

	// Use this for initialization
	void Start () {
		_instance = this;

		// The game opens on the title; the other singletons may not have started yet, so only the
		// views are placed here.
		PlaceViews();
	}

	public static UIManager GetInstance(){
		return _instance;
	}

	public int CurrentView(){
		return _currentView;
	}

	public void ShowView(int n){
		// View 5 is the coin store, a popup over the current view (message type 2 asks to buy
		// coins).
		if(n == 5){
			MessageWindow.GetInstance().PurchaseGoldCorns();
			return;
		}

		if(_currentView == 2 && n != 2){
			GameTopBannerView.GetInstance().HideWindow();
		}
		if(_currentView == 1 && n != 1){
			if(n == 2){
				MainView.GetInstance().HideStageViewIM();
			}else{
				MainView.GetInstance().HideStageView();
			}
		}

		_currentView = n;
		PlaceViews();

		switch(n){
		case 1:
			BackgroundPanel.GetInstance().ShowMapBg();
			MainView.GetInstance().ShowStageView();
			break;
		case 2:
			BackgroundPanel.GetInstance().ShowGameBg();
			// GameView.GameStart would play stage 0, which has no layout.
			GameView.GetInstance().GameStartFromStage(UserManager.GetInstance().Stage);
			break;
		case 4:
			BackgroundPanel.GetInstance().ShowMainBg();
			AutoScrollLabel.GetInstance().ScrollFromStart();
			break;
		case 13:
			BackgroundPanel.GetInstance().ShowMainBg();
			break;
		}
	}

	private void PlaceViews(){
		PlaceView(titleView, 13);
		PlaceView(mapView, 1);
		PlaceView(gameView, 2);
		PlaceView(aboutView, 4);
		PlaceView(boostView, 6);
	}

	private void PlaceView(GameObject view, int n){
		Vector3 p = view.transform.localPosition;
		view.transform.localPosition = new Vector3((n == _currentView) ? 0 : HIDE_OFFSET_X, p.y, p.z);
	}
}
