/*
 * Drives the in-game top banner, which shows or hides by tweening its local Y between two
 * configured heights and passes each show or hide on to the bottom banner. ShowWindow resets the
 * star and score bars, picks one target panel from StageManager's stage mode, and on a fresh stage
 * opens the intro messages. UpdateTargetObj reads the progress counters from StageManager into the
 * active panel's labels, sprites and fills. It runs at the end of ShowWindow, again when the show
 * tween finishes, and inside every UpdateStars call. UpdateStars turns a score into three star
 * fills and a slider position, and spawns a burst effect for each star that has just filled.
 */
using UnityEngine;

public class GameTopBannerView : MonoBehaviour {

    /// <summary>
    /// Set only in Start, so GetInstance returns null until this component's first frame has
    /// started; if several instances exist, the last to start wins.
    /// </summary>
    private static GameTopBannerView _instance;

    /// <summary>
    /// Hidden by scaling to zero rather than SetActive, so the object and its children stay active
    /// while invisible.
    /// </summary>
    public GameObject targetMovesObj;
    public GameObject starsObj;
    public GameObject coinsBulletTargetObj;

    public GameObject targetScoreObj;
    public UIFilledSprite _scoreSLider;
    public UIFilledSprite _scoreFill;
    public UILabel _stageScoreLabel;

    public GameObject targetMudObj;
    public UILabel _mudLabel;

    public GameObject targetGatherObj;
    public UISprite _gatherFruit1;
    public UISprite _gatherFruit2;
    public UISprite _gatherFruit3;
    public UILabel _gatherNumLabel1;
    public UILabel _gatherNumLabel2;
    public UILabel _gatherNumLabel3;
    public UISprite _gatherOK1;
    public UISprite _gatherOK2;
    public UISprite _gatherOK3;
    public GameObject _gatherObj1;
    public GameObject _gatherObj2;
    public GameObject _gatherObj3;

    public GameObject targetDiamondObj;
    public UILabel _diamondLabel;
    public UISprite _diamondSprite;

    public GameObject targetMushroomObj;
    public UILabel _mushroomLabel;

    public GameObject targetEnemyObj;
    public UILabel _enemyLabel;

    public GameObject targetRescueObj;
    public UILabel _rescueLabel;
    public UIFilledSprite _rescueFillSprite;

    public GameObject targetRescueFromMudObj;
    public UILabel _rescueFromMudLabel;
    public UIFilledSprite _rescueFromMudFillSprite;

    public GameObject targetColorSeqObj;
    public UILabel _colorSeqLabel;
    public UILabel _colorSeqCoundLabel;
    public UISprite _colorSeqSprite1;
    public UISprite _colorSeqSprite2;

    public GameObject targetEggObj;
    public UILabel _eggLabel;
    public UISprite _eggSprite;

    public GameObject targetFlowerObj;
    public UILabel _flowerLabel;
    public UISprite _flowerSprite;

    public GameObject targetPigObj;
    public UILabel _pigLabel;
    public UISprite _pigSprite;

    /* Stars */
    public UIFilledSprite _star1;

    public UIFilledSprite _star2;

    public UIFilledSprite _star3;

    public UILabel _movesLabel;

    /// <summary>
    /// Local Y positions for the hidden and shown states. The shown position also gets MyUIRoot's
    /// GetMagicHeight added, in both GetShowPos and ShowWindow.
    /// </summary>
    public int HIDE_POS_Y = 150;
    public int SHOW_POS_Y = -100;
    /// <summary>
    /// Duration in seconds used by both the show and the hide tween.
    /// </summary>
    public float tweenTime = 1f;

    // Use this for initialization
    void Start () {
        // Registers this component as the shared instance that the static GetInstance hands out.
        _instance = this;
	}

    /// <summary>
    /// Puts both positions back to 150 and -100, overwriting any values set in the inspector.
    /// </summary>
    public void AjustCoordinates()
    {
        HIDE_POS_Y = 150;
        SHOW_POS_Y = -100;
    }

    // Update is called once per frame
    void Update () {
		
	}

    public static GameTopBannerView GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Counts stars whose fill is at least 1, so it reflects the last UpdateStars call. It returns
    /// 0 right after ShowWindow, which zeroes all three fills.
    /// </summary>
    public int GetStageStars()
    {
        int starCount = 0;
        if (_star1.fillAmount >= 1) starCount++;
        if (_star2.fillAmount >= 1) starCount++;
        if (_star3.fillAmount >= 1) starCount++;
        return starCount;
    }

    /// <summary>
    /// Same target Y that ShowWindow tweens to; for example, a magic height of 40 gives -100 + 40 =
    /// -60.
    /// </summary>
    public int GetShowPos()
    {
        return SHOW_POS_Y + MyUIRoot.GetInstance().GetMagicHeight();
    }

    /// <summary>
    /// Jumps straight to the hidden Y with no tween, so OnWindowHideComplete is not called on this
    /// path.
    /// </summary>
    public void HideWindowIM()
    {
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, HIDE_POS_Y, this.transform.localPosition.z);
        GameBottomViewBanner.GetInstance().HideWindowIM();
    }

    public void HideWindow()
    {
        // islocal makes the target a local position in parent space. iTween invokes the onComplete
        // method by name on onCompleteTarget, so renaming OnWindowHideComplete would break the
        // callback.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(this.transform.localPosition.x, HIDE_POS_Y, this.transform.localPosition.z), "time", tweenTime, "islocal", true, "onComplete", "OnWindowHideComplete", "onCompleteTarget", this.gameObject));
        GameBottomViewBanner.GetInstance().HideWindow();
    }

    /// <summary>
    /// Intentionally empty target for the hide tween's completion message.
    /// </summary>
    void OnWindowHideComplete()
    {
    }

    public void ShowWindow()
    {
        // The moves counter is hidden for stages with negative moves or in time mode, and shown at
        // normal scale otherwise.
        if (StageManager.GetInstance().StageMoves < 0 || GameEngine.GetInstance().TimeMode)
        {
            targetMovesObj.transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            targetMovesObj.transform.localScale = new Vector3(1, 1, 1);
        }

        // Zeroing the stars here means the next UpdateStars sees each star as not yet full, so
        // reaching a star threshold again plays its burst.
        _star1.fillAmount = 0;
        _star2.fillAmount = 0;
        _star3.fillAmount = 0;

        // Resets both score bars to empty before the banner slides in.
        _scoreSLider.fillAmount = 0;
        _scoreFill.fillAmount = 0;
        _stageScoreLabel.text = StageManager.GetInstance().TargetScore.ToString();

        // Puts the slider at the left end (x = -width/2). This matches UpdateStars' formula at
        // fill 0; for example, a width of 200 gives -100.
        _scoreSLider.transform.localPosition = new Vector3(-_scoreSLider.transform.localScale.x / 2, _scoreSLider.transform.localPosition.y, _scoreSLider.transform.localPosition.z);

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(this.transform.localPosition.x, (SHOW_POS_Y + MyUIRoot.GetInstance().GetMagicHeight()), this.transform.localPosition.z), "time", tweenTime, "islocal", true, "onComplete", "OnWindowShowComplete", "onCompleteTarget", this.gameObject));
        GameBottomViewBanner.GetInstance().ShowWindow();
        // A score of 0 or below marks a fresh stage, not a re-show mid-stage. Only then do the
        // startup move and target banner run. The review prompt appears on stages that are
        // multiples of 4 when the review reward has not been claimed.
        if (GameView.GetInstance().Score <= 0)
        {
            if (UserManager.GetInstance().Stage % 4 == 0)
                if (!UserRewardManager.GetInstance().ReviewRewarded)
                    MessageWindow.GetInstance().ShowReviewWindow();
            GameEngine.GetInstance().StartupViewWindowMove();
            MessageWindow.GetInstance().ShowStageTargetBanner();
        }

        // Each case turns on exactly one target panel and turns off the other eleven. An
        // unrecognised mode falls to default and leaves all panels as they were.
        switch (StageManager.GetInstance().StageMode)
        {
            case StageManager.STAGE_MODE_SCORE:
                targetScoreObj.SetActive(true);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;     
            case StageManager.STAGE_MODE_MUD_CLEAR:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(true);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_GATHER:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(true);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_DIAMOND:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(true);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_MUSHROOM:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(true);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_RESCUE:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(true);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_RESCUE_FROM_MUD:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(true);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_ENEMY:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(true);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_COLOR_SQE:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(true);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_EGG:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(true);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_FLOWER:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(true);
                targetPigObj.SetActive(false);
                break;
            case StageManager.STAGE_MODE_PIG:
                targetScoreObj.SetActive(false);
                targetMudObj.SetActive(false);
                targetGatherObj.SetActive(false);
                targetDiamondObj.SetActive(false);
                targetMushroomObj.SetActive(false);
                targetRescueObj.SetActive(false);
                targetRescueFromMudObj.SetActive(false);
                targetEnemyObj.SetActive(false);
                targetColorSeqObj.SetActive(false);
                targetEggObj.SetActive(false);
                targetFlowerObj.SetActive(false);
                targetPigObj.SetActive(true);
                break;

            default:
                break;
        }

        // Fills the panel straight away so the text is correct while the banner slides in.
        // OnWindowShowComplete refreshes it again once the tween ends.
        UpdateTargetObj();
    }

    void OnWindowShowComplete()
    {
        UpdateTargetObj();
    }

    /// <summary>
    /// Maps a gather cube type to its icon sprite name; any other type returns null, and that null
    /// is assigned as the sprite name.
    /// </summary>
    public string GetGatherSpriteName(int gatherType)
    {
        if (gatherType == ConstDef.CUBE_JEWEL)
        {
            return "FruitBg1";
        }
        else if (gatherType == ConstDef.CUBE_EGG)
        {
            return "cubeEgg3";
        }
        else if (gatherType == ConstDef.CUBE_PIG)
        {
            return "FruitPig";
        }
        else if (gatherType == ConstDef.CUBE_TARGET_CASE)
        {
            return "caseFull";
        }
      
        return null;
    }

    public void UpdateTargetObj()
    {
        // Each case writes only the widgets of its own mode's panel; score mode has nothing to
        // refresh here.
        int stageMode = StageManager.GetInstance().StageMode;
        switch (stageMode)
        {
            case StageManager.STAGE_MODE_SCORE:
                break;        
            case StageManager.STAGE_MODE_MUD_CLEAR:
                // Shows cleared mud as target minus remaining; for example, target 20 with 5 left
                // gives "15/20".
                int mudNum = StageManager.GetInstance().GetMudNum();
                int mudTargetNum = StageManager.GetInstance().GetTargetMud();
                _mudLabel.text = (mudTargetNum - mudNum).ToString() + "/" + (mudTargetNum).ToString();
                break;
            // The three gather slots are filled the same way: icon from the gather type, then a
            // "collected/target" label and a check mark.
            case StageManager.STAGE_MODE_GATHER:
                /* Gathers */

                _gatherFruit1.spriteName = GetGatherSpriteName(StageManager.GetInstance().GetGatherType(1));
                _gatherFruit2.spriteName = GetGatherSpriteName(StageManager.GetInstance().GetGatherType(2));
                _gatherFruit3.spriteName = GetGatherSpriteName(StageManager.GetInstance().GetGatherType(3));

                _gatherNumLabel1.text = StageManager.GetInstance().GetGatherNum(1).ToString() + "/" + StageManager.GetInstance().GetGatherTarget(1);
                _gatherNumLabel2.text = StageManager.GetInstance().GetGatherNum(2).ToString() + "/" + StageManager.GetInstance().GetGatherTarget(2);
                _gatherNumLabel3.text = StageManager.GetInstance().GetGatherNum(3).ToString() + "/" + StageManager.GetInstance().GetGatherTarget(3);

                // The check mark is fully visible once the collected count reaches or passes its
                // target, and invisible otherwise.
                if (StageManager.GetInstance().GetGatherNum(1) >= StageManager.GetInstance().GetGatherTarget(1))
                {
                    _gatherOK1.alpha = 1;
                }
                else
                {
                    _gatherOK1.alpha = 0;
                }

                if (StageManager.GetInstance().GetGatherNum(2) >= StageManager.GetInstance().GetGatherTarget(2))
                {
                    _gatherOK2.alpha = 1;
                }
                else
                {
                    _gatherOK2.alpha = 0;
                }

                if (StageManager.GetInstance().GetGatherNum(3) >= StageManager.GetInstance().GetGatherTarget(3))
                {
                    _gatherOK3.alpha = 1;
                }
                else
                {
                    _gatherOK3.alpha = 0;
                }

                // When exactly slots 1 and 2 are enabled, they are spread to x = 45 and x = -45.
                // When slot 2 is disabled, slot 1 is centred. With all three enabled, positions
                // are left as laid out in the scene.
                if (StageManager.GetInstance().GetGatherEnabled(2))
                {
                    if (!StageManager.GetInstance().GetGatherEnabled(3))
                    {
                        _gatherObj1.transform.localPosition = new Vector3(45, 0, 0);
                        _gatherObj2.transform.localPosition = new Vector3(-45, 0, 0);
                    }
                }
                else
                {
                    _gatherObj1.transform.localPosition = new Vector3(0, 0, 0);
                }


                // Visibility follows the enabled flags and is set after positioning, so disabled
                // slots are hidden whatever position they were given.
                _gatherObj1.SetActive(StageManager.GetInstance().GetGatherEnabled(1));
                _gatherObj2.SetActive(StageManager.GetInstance().GetGatherEnabled(2));
                _gatherObj3.SetActive(StageManager.GetInstance().GetGatherEnabled(3));

                break;
            case StageManager.STAGE_MODE_DIAMOND:
                // Diamonds show the raw collected count against the target.
                _diamondLabel.text = StageManager.GetInstance().DiamondNum.ToString() + "/" + StageManager.GetInstance().TargetDiamondNum;
                break;
            case StageManager.STAGE_MODE_MUSHROOM:
                // Mushrooms, like enemies below, show target minus the StageManager count; for
                // example, target 10 and count 3 gives "7/10".
                int mushroomnNum = StageManager.GetInstance().MushroomNum;
                int mushroomTargetnNum = StageManager.GetInstance().TargetMushroomNum;
                _mushroomLabel.text = (mushroomTargetnNum - mushroomnNum).ToString() + "/" + (mushroomTargetnNum).ToString();
                break;
            case StageManager.STAGE_MODE_ENEMY:
                int enemynNum = StageManager.GetInstance().EnemyNum;
                int enemyTargetnNum = StageManager.GetInstance().TargetEnemyNum;
                _enemyLabel.text = (enemyTargetnNum - enemynNum).ToString() + "/" + (enemyTargetnNum).ToString();
                break;
            case StageManager.STAGE_MODE_EGG:
                // Eggs, flowers and pigs show the StageManager count directly against the target,
                // with no subtraction.
                int eggNum = StageManager.GetInstance().EggNum;
                int eggTargetnNum = StageManager.GetInstance().EggTarget;
                _eggLabel.text = (eggNum).ToString() + "/" + (eggTargetnNum).ToString();
                break;
            case StageManager.STAGE_MODE_FLOWER:
                int flowerNum = StageManager.GetInstance().FlowerNum;
                int flowerTargetnNum = StageManager.GetInstance().FlowerTarget;
                _flowerLabel.text = (flowerNum).ToString() + "/" + (flowerTargetnNum).ToString();
                break;
            case StageManager.STAGE_MODE_PIG:
                int pigNum = StageManager.GetInstance().PigNum;
                int pigTargetnNum = StageManager.GetInstance().PigTarget;
                _pigLabel.text = (pigNum).ToString() + "/" + (pigTargetnNum).ToString();
                break;
            case StageManager.STAGE_MODE_RESCUE:
                int rescueNum = StageManager.GetInstance().RescueNum;
                int rescueTargetnNum = StageManager.GetInstance().TargetRescueNum;
                _rescueLabel.text = (rescueNum).ToString() + "/" + (rescueTargetnNum).ToString();
                // The fill shrinks as rescues rise; for example, 1 rescued of 4 gives 1 - 0.25 =
                // 0.75.
                _rescueFillSprite.fillAmount = 1 - (rescueNum * 1.0f / rescueTargetnNum);
                break;
            case StageManager.STAGE_MODE_RESCUE_FROM_MUD:
                // Rescue-from-mud reads the same RescueNum and TargetRescueNum counters as plain
                // rescue and writes its own panel.
                int rescueFromMudNum = StageManager.GetInstance().RescueNum;
                int rescueFromMudTargetnNum = StageManager.GetInstance().TargetRescueNum;
                _rescueFromMudLabel.text = (rescueFromMudNum).ToString() + "/" + (rescueFromMudTargetnNum).ToString();
                _rescueFromMudFillSprite.fillAmount = 1 - (rescueFromMudNum * 1.0f / rescueFromMudTargetnNum);
                break;
            case StageManager.STAGE_MODE_COLOR_SQE:
                // count is both the progress number and the index of the current sequence element.
                int count = StageManager.GetInstance().ColorSeqCount;
                int targetCount = StageManager.GetInstance().TargetColorSeqCount;

                _colorSeqLabel.text = count.ToString() + "/" + targetCount;

                // The number label shows the sequence value at position count.
                _colorSeqCoundLabel.text = StageManager.GetInstance().GetColorSeq(count).ToString();

                // The sprite name is built as "Fruit" + cube type + "Color"; for example, type 3
                // gives "Fruit3Color". It is set even when the sequence is finished.
                _colorSeqSprite1.spriteName = "Fruit" + StageManager.GetInstance().GetColorSeqCubeType(count) + "Color";

                // Keeps the current element drawn above the preview of the next one.
                _colorSeqSprite1.depth = 30;
                _colorSeqSprite2.depth = 29;
                // With a target of 5: at counts 0–3 the next element is previewed at 0.7 alpha. At
                // count 4, the last element, the preview is hidden. At count 5 or more, both the
                // preview and the number label are hidden.
                if (count < targetCount - 1)
                {
                    _colorSeqSprite2.spriteName = "Fruit" + StageManager.GetInstance().GetColorSeqCubeType(count + 1) + "Color";
                    _colorSeqSprite2.alpha = 0.7f;
                    _colorSeqCoundLabel.alpha = 1.0f;
                }
                else if (count < targetCount)
                {
                    _colorSeqSprite2.alpha = 0;
                    _colorSeqCoundLabel.alpha = 1.0f;
                }
                else
                {
                    _colorSeqSprite2.alpha = 0;
                    _colorSeqCoundLabel.alpha = 0;
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called with the running score. Star 1 measures progress to TargetScore. Stars 2 and 3 split
    /// the range from TargetScore to FullScore into two halves.
    /// </summary>
    public void UpdateStars(int currentScore)
    {
	
        // Each flag starts true. It is cleared if its star was already full before this update,
        // and cleared again if the star is not full after it. A flag that survives therefore marks
        // a star that has just become full.
        bool starCompleted1 = true;
        bool starCompleted2 = true;
        bool starCompleted3 = true;

        // Target counters are refreshed on every score update as well.
        UpdateTargetObj();

        if (_star1.fillAmount >= 1) starCompleted1 = false;
        if (_star2.fillAmount >= 1) starCompleted2 = false;
        if (_star3.fillAmount >= 1) starCompleted3 = false;

        // Example with target 1000 and full 3000: a score of 500 gives star 1 a fill of 0.5. A
        // score of 2000 is halfway from target to full, giving star 2 a raw value of 0.5 * 2 = 1.
        // Star 3 reaches 1 only at 3000.
        _star1.fillAmount = 1.0f * currentScore / StageManager.GetInstance().TargetScore;
        _star2.fillAmount = (1.0f * (currentScore - StageManager.GetInstance().TargetScore) / (StageManager.GetInstance().FullScore - StageManager.GetInstance().TargetScore)) * 2;
        // Below the target score, the star 2 and star 3 formulas go negative; they are pinned to
        // 0.
        if (_star2.fillAmount < 0) _star2.fillAmount = 0;
        _star3.fillAmount = ((1.0f * (currentScore - StageManager.GetInstance().TargetScore) / (StageManager.GetInstance().FullScore - StageManager.GetInstance().TargetScore)) - 0.5f) * 2;
        if (_star3.fillAmount < 0) _star3.fillAmount = 0;

        // The slider follows the same score-to-target ratio as star 1, pinned at 0 from below.
        _scoreSLider.fillAmount = 1.0f * currentScore / StageManager.GetInstance().TargetScore;
        if (_scoreSLider.fillAmount < 0) _scoreSLider.fillAmount = 0;

        // The slider's x moves from -width/2 toward +width/2 as fill rises; for example, a width
        // of 200 and a fill of 0.25 give 50 - 100 = -50.
        _scoreSLider.transform.localPosition = new Vector3(_scoreSLider.transform.localScale.x * _scoreSLider.fillAmount - _scoreSLider.transform.localScale.x / 2, _scoreSLider.transform.localPosition.y, _scoreSLider.transform.localPosition.z);

        // Written with the same ratio as the slider, but not pinned at 0 here.
        _scoreFill.fillAmount = 1.0f * currentScore / StageManager.GetInstance().TargetScore;

        // The second check clears flags for stars still short of full, completing the just-filled
        // test.
        if (_star1.fillAmount < 1) starCompleted1 = false;
        if (_star2.fillAmount < 1) starCompleted2 = false;
        if (_star3.fillAmount < 1) starCompleted3 = false;

        // The burst is parented beside the star with the star's scale and position, and a z 0.1
        // smaller. Nothing here destroys it.
        if (starCompleted1)
        {
            GameObject starScaleOut = Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
            starScaleOut.transform.parent = _star1.transform.parent;
            starScaleOut.transform.localScale = new Vector3(_star1.transform.localScale.x, _star1.transform.localScale.y, _star1.transform.localScale.z);
            starScaleOut.transform.localPosition = new Vector3(_star1.transform.localPosition.x, _star1.transform.localPosition.y, _star1.transform.localPosition.z - 0.1f);
        }

        if (starCompleted2)
        {
            GameObject starScaleOut = Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
            starScaleOut.transform.parent = _star2.transform.parent;
            starScaleOut.transform.localScale = new Vector3(_star2.transform.localScale.x, _star2.transform.localScale.y, _star2.transform.localScale.z);
            starScaleOut.transform.localPosition = new Vector3(_star2.transform.localPosition.x, _star2.transform.localPosition.y, _star2.transform.localPosition.z - 0.1f);
        }

        if (starCompleted3)
        {
            GameObject starScaleOut = Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
            starScaleOut.transform.parent = _star3.transform.parent;
            starScaleOut.transform.localScale = new Vector3(_star3.transform.localScale.x, _star3.transform.localScale.y, _star3.transform.localScale.z);
            starScaleOut.transform.localPosition = new Vector3(_star3.transform.localPosition.x, _star3.transform.localPosition.y, _star3.transform.localPosition.z - 0.1f);
        }
        
    }

    /// <summary>
    /// Shows StageMoves and plays a 100×120 white-square effect over the label. Each call spawns a
    /// new effect object under the label's parent.
    /// </summary>
    public void UpdateMoves()
    {
        _movesLabel.text = StageManager.GetInstance().StageMoves.ToString();

        GameObject whiteSquareScaleOut = Instantiate(GameEngine.GetInstance().whiteSquareScaleOutPrefab);
        whiteSquareScaleOut.transform.parent = _movesLabel.transform.parent;
        whiteSquareScaleOut.transform.localScale = new Vector3(100, 120, 1);
        whiteSquareScaleOut.transform.localPosition = new Vector3(_movesLabel.transform.localPosition.x, _movesLabel.transform.localPosition.y, _movesLabel.transform.localPosition.z - 0.1f);
    }
}
