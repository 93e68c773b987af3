using UnityEngine;

/// <summary>
/// Stage-pass popup, on the same object as its PopupWindowBodyScript. Once the popup has opened,
/// the stage's stars and score are saved and the earned stars scale in one after another; each
/// star that has scaled in shows its child "Star1".."Star3" (inactive until then).
/// </summary>
public class StagePassPanel : MonoBehaviour {

	/// <summary>
	/// Set in Start, so GetInstance returns null until this panel has started.
	/// </summary>
	private static StagePassPanel _instance;

	private int _stars;
	private int _starsShown;

	void Start () {
		_instance = this;
	}

	public static StagePassPanel GetInstance(){
		return _instance;
	}

	public void PanelLoaded(){
		_stars = GameTopBannerView.GetInstance().GetStageStars();
		_starsShown = 0;

		StageManager.SetStageStars(UserManager.GetInstance().Stage, _stars);
		StageManager.SetStageScore(UserManager.GetInstance().Stage, GameView.GetInstance().Score);

		ShowNextStar();
	}

	public void StageStarScaleFinish(){
		_starsShown++;
		transform.Find("Star" + _starsShown).gameObject.SetActive(true);

		ShowNextStar();
	}

	void ShowNextStar(){
		if(_starsShown >= _stars){
			return;
		}
		Transform star = transform.Find("Star" + (_starsShown + 1));
		GameObject starObj = Instantiate(GameEngine.GetInstance().starScaleInPrefab);
		starObj.transform.parent = transform;
		starObj.transform.localPosition = new Vector3(star.localPosition.x, star.localPosition.y, star.localPosition.z - 1);
		StarScaleInEffect effect = starObj.GetComponent(typeof(StarScaleInEffect)) as StarScaleInEffect;
		effect.TargetScale = star.localScale;
	}
}
