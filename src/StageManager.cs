/*
 * Holds the stage being played: a grid of background tile codes, the mode, the move budget and
 * that mode's goal counters. The constructor, ReInitStageData, GotoStage and GotoNextStage load a
 * stage in one order. StageData fills the grid, mode and moves; the moves are copied as the
 * original budget; the stage size is written into GameEngine and the local copies; GetStageParams
 * reads that mode's targets and starting counts. Board code reads and rewrites cells through
 * bounds-checked accessors and reports pickups to AddGatherType, which bumps counters, refreshes
 * the banner and asks CheckVictory and CheckLose whether to trigger GameEngine's pending win or
 * loss. Static members keep PlayerPrefs records keyed by prefix plus stage number.
 */
using System;
using UnityEngine;


public class StageManager
{
	/// <summary>
	/// Single shared instance, created on the first GetInstance call. The constructor is private,
	/// so that call is the only way to get one, and the first call also loads a stage.
	/// </summary>
	static StageManager _instance;
	
	/// <summary>
	/// Mode codes compared with _stageMode, which StageData fills on every stage load;
	/// GetStageParams and CheckVictory switch on them. A mode value not listed here falls through
	/// both switches, so no counters are set and CheckVictory returns false.
	/// </summary>
	public const int STAGE_MODE_SCORE = 1;
	public const int STAGE_MODE_MUD_CLEAR = 2;
	public const int STAGE_MODE_GATHER = 3;
	public const int STAGE_MODE_DIAMOND = 4;
	public const int STAGE_MODE_MUSHROOM = 5;
	public const int STAGE_MODE_RESCUE = 6;
	public const int STAGE_MODE_ENEMY = 7;
	public const int STAGE_MODE_RESCUE_FROM_MUD = 8;
	public const int STAGE_MODE_COLOR_SQE = 9;
	public const int STAGE_MODE_EGG = 10;
	public const int STAGE_MODE_FLOWER = 11;
	public const int STAGE_MODE_PIG = 12;

	/// <summary>
	/// Local copies of the grid size used by every bounds check and grid scan in this class. Each
	/// stage load overwrites both these and GameEngine's row and colum with StageData's values, so
	/// the two pairs match after a load.
	/// </summary>
	int row;
	int colum;

	int _currentStage;
	int _stageMode = STAGE_MODE_SCORE;

	/// <summary>
	/// Tile codes indexed [row, column], allocated once at 80 by 10 and refilled in place by
	/// StageData through ref on each load. The accessors test only against row and colum, so loaded
	/// stage sizes must stay within 80 rows and 10 columns.
	/// </summary>
	int[,] _stageData;
	int wallNum;
	
	/// <summary>
	/// _stageMoves is the live count other code sets through StageMoves. _stageOrigMoves is copied
	/// from it right after each load and is what TargetMoves reports, so later changes to
	/// StageMoves do not touch it.
	/// </summary>
	int _stageMoves;
	int _stageOrigMoves;
	int _fullScore;
	int _targetScore;

	/// <summary>
	/// Capacity of the color sequence arrays. GetColorSeq and GetColorSeqCubeType return 0 for any
	/// index outside 0 to 6 instead of reading the arrays.
	/// </summary>
	const int MAX_COLOR_SEQ_COUNT = 7;
	int _colorSeqCount;
	int _targetColorSeqCount;
	public int[] _colorSeq;
	int[] _colorSeqCubeType;
	
	/// <summary>
	/// Three gather slots, each with a cube type, a target and a collected count. GetStageParams
	/// fills them only when a gather-mode stage loads, so after a load in another mode they keep
	/// earlier values. The constructor's check loop also writes the type and target fields.
	/// </summary>
	int _gatherNum1;
	int _gatherNum2;
	int _gatherNum3;
	int _gatherType1;
	int _gatherType2;
	int _gatherType3;
	int _gatherTarget1;
	int _gatherTarget2;
	int _gatherTarget3;
	
	/// <summary>
	/// True when the slot's target is above zero. CheckVictory skips disabled slots, so a slot with
	/// target 0 never holds back a win.
	/// </summary>
	bool _gather1Enabel;
	bool _gather2Enabel;
	bool _gather3Enabel;

	/// <summary>
	/// _diamondNum starts at 0 on a diamond-mode load and rises by one for each AddGatherType call
	/// with type 100. CheckVictory wins once it reaches _targetDiamondNum.
	/// </summary>
	int _diamondNum;
	int _targetDiamondNum;

	int _mushroomNum;
	int _targetMushroomNum;

	int _targetEnemyNum;

	int _eggNum;
	int _targetEggNum;

	int _flowerNum;
	int _targetFlowerNum;

	int _pigNum;
	int _targetPigNum;

	/// <summary>
	/// Shared by both rescue modes: _rescueNum counts up through the RescueNum setter, and
	/// StageData supplies the target and both credits in one GetRescueTarget call.
	/// </summary>
	int _rescueNum;
	int _targetRescueNum;
	int _rescueCredit1;
	int _rescueCredit2;

	/// <summary>
	/// Runs once, from GetInstance. It loads stage 1, runs the stage 250 check, then reloads stage
	/// 1 through ReInitStageData, so the fields end up describing stage 1. GameEngine.GetInstance
	/// must work at this point, because the grid size is read from it and written back to it.
	/// </summary>
	StageManager ()
	{
		row = GameEngine.GetInstance().row;
		colum = GameEngine.GetInstance().colum;
		
		_currentStage = 1;
		_stageData = new int[80,10];

		wallNum = StageData.GetInstance().GetStageData (_currentStage, ref _stageData, out _stageMode, out _stageMoves);
		_stageOrigMoves = _stageMoves;

		// Chained assignment: StageData's size goes into GameEngine first and the same value into
		// the local copy, replacing the size read before the load.
		row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow ();
		colum = GameEngine.GetInstance().colum =  StageData.GetInstance().GetStageColum ();

		GetStageParams ();


		Debug.Log("StageManager   start   check  stage  data +++++++++++++++++++");
		// Debug pass over stage 250 only; it reloads that stage into the same fields and
		// GameEngine row and column, so the current stage is loaded again after it. It logs a
		// stage whose green case count is above zero while slot 2 gathers case cubes.
		for(int k=250; k<=250; k++)
		{
			StageData.GetInstance().GetStageData (k, ref _stageData, out _stageMode, out _stageMoves);
			row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow ();
			colum = GameEngine.GetInstance().colum =  StageData.GetInstance().GetStageColum ();
			
			int caseNum = StageData.GetInstance().GetStageCaseNum ();
			int caseTarget = StageData.GetInstance().GetStageCaseTarget ();
			int mineNum = StageData.GetInstance().GetStageMineNum ();
			int keyNum = StageData.GetInstance().GetStageKeyNum ();
			int lockNum = StageData.GetInstance().GetStageKeyLockNum ();
			StageData.GetInstance().GetStageGatherTarget(out _gatherTarget1, out _gatherTarget2, out _gatherTarget3);
			StageData.GetInstance().GetStageGatherType(out _gatherType1, out _gatherType2, out _gatherType3);
			
			if (StageData.GetInstance().GetGreenCaseNum() > 0 && _gatherType2 == ConstDef.CUBE_TARGET_CASE)
			{
				Debug.Log("Stage["+k+"]  green case number wrong");
			}
		}

		ReInitStageData (_currentStage);
	}

	/// <summary>
	/// The setter caps the count at the target but not from below. With a target of 5, setting 7
	/// stores 5, while a negative value is stored as is. In color mode CheckVictory wins once this
	/// count reaches the target.
	/// </summary>
	public int ColorSeqCount
	{
		get{
			return _colorSeqCount;
		}

		set
		{
			_colorSeqCount = value;
			if (_colorSeqCount > _targetColorSeqCount)
			{
				_colorSeqCount = _targetColorSeqCount;
			}
		}
	}

	public int CubeTypeCount
	{
		get
		{
			return StageData.GetInstance().GetCubeTypeCount ();
		}
	}
	
	public int TargetColorSeqCount
	{
		get{
			return _targetColorSeqCount;
		}
	}

	/// <summary>
	/// The arrays are created only when a color sequence stage goes through GetStageParams, which
	/// rebuilds both at length 7. Callers need such a stage loaded before reading them.
	/// </summary>
	public int GetColorSeq(int ti)
	{
		if (ti < 0 || ti >= MAX_COLOR_SEQ_COUNT)
		{
			return 0;
		}

		return _colorSeq[ti];
	}

	public int GetColorSeqCubeType(int ti)
	{
		if (ti < 0 || ti >= MAX_COLOR_SEQ_COUNT)
		{
			return 0;
		}
		
		return _colorSeqCubeType[ti];
	}

	/// <summary>
	/// Index 1 selects the first credit; every other value, including 0 or 3, returns the second.
	/// </summary>
	public int GetRescueCredit(int ind)
	{
		if (ind == 1)
		{
			return _rescueCredit1;
		}
		else
		{
			return _rescueCredit2;
		}
	}

	/// <summary>
	/// The setter ignores the assigned value and adds one. With _rescueNum at 2, RescueNum = 10
	/// leaves it at 3. Each assignment therefore counts one rescue, and CheckVictory compares the
	/// total with TargetRescueNum in both rescue modes.
	/// </summary>
	public int RescueNum
	{
		get
		{
			return _rescueNum;
		}

		set
		{
			_rescueNum ++;
		}
	}

	public int TargetRescueNum
	{
		get
		{
			return _targetRescueNum;
		}
	}
	
	/// <summary>
	/// Reset to 0 by a pig-mode load or by a gather stage whose slots collect pigs, and raised only
	/// by AddGatherType with CUBE_PIG.
	/// </summary>
	public int PigNum
	{
		get
		{
			return _pigNum;
		}
	}
	
	public int PigTarget
	{
		get
		{
			return _targetPigNum;
		}
	}
	
	public int FlowerNum
	{
		get
		{
			return _flowerNum;
		}
	}
	
	public int FlowerTarget
	{
		get
		{
			return _targetFlowerNum;
		}
	}

	public int EggNum
	{
		get
		{
			return _eggNum;
		}
	}

	public int EggTarget
	{
		get
		{
			return _targetEggNum;
		}
	}

	/// <summary>
	/// Not stored: each read asks GameEngine for its current enemy cube count.
	/// </summary>
	public int EnemyNum
	{
		get
		{
			return GameEngine.GetInstance().CubeEnemyNum ();
		}
	}

	/// <summary>
	/// Recounted on every read by scanning the loaded grid for the three plain mushroom codes;
	/// mushroom-over-mud codes are not counted. The cost grows with row times colum, so a 9 by 9
	/// stage checks 81 cells per read.
	/// </summary>
	public int MushroomNum
	{
		get
		{
			int mun = 0;
			for (int i=0; i<row; i++)
			{
				for (int j=0; j<colum; j++)
				{
					if (_stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_1
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_2)
					{
						mun ++;
					}
				}
			}

			return mun;
		}
	}

	public int TargetMushroomNum
	{
		get
		{
			return _targetMushroomNum;
		}
	}

	public int TargetEnemyNum
	{
		get
		{
			return _targetEnemyNum;
		}
	}

	public bool IsDiamondForbiddenBirthInColum(int c)
	{
		return StageData.GetInstance().DiamondForbiddenBirthInColum (c);
	}

	public int DiamondNum
	{
		get
		{
			return _diamondNum;
		}
	}
	
	public int TargetDiamondNum
	{
		get
		{
			return _targetDiamondNum;
		}
	}

	public int StageMode
	{
		get{
			return _stageMode;
		}
	}

	public int TargetMoves
	{
		get
		{
			return _stageOrigMoves;
		}
	}

	public int StageMoves
	{
		get
		{
			return _stageMoves;
		}
		set
		{
			_stageMoves = value; 
		}
	}

	public int FullScore
	{
		get{
			return _fullScore;
		}
	}

	public int TargetScore
	{
		get{
			return _targetScore;
		}
	}

	/// <summary>
	/// PlayerPrefs keys. Per-stage records append the stage number to the prefix, so stage 12's
	/// lock flag is stored under StageLockRecord12. The highest-stage key and the completion flag
	/// are single keys with no number.
	/// </summary>
	const string HIGHEST_STAGE_RECORD_PREFIX = "HighestStageRecord";
	const string LOCK_RECORD_PREFIX = "StageLockRecord";
	const string STAR_RECORD_PREFIX = "StarLockRecord";
	const string SCORE_RECORD_PREFIX = "StarScoreRecord";
	const string FIRST_60_STAGES_COMPLETE = "First80StagesComplete";

	/// <summary>
	/// Stages outside 1 to MapPanel.STAGE_NUM read as 0, the same as a stage never scored.
	/// </summary>
	public static int StageScore(int stage)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return 0;
		}
		
		return PlayerPrefs.GetInt(SCORE_RECORD_PREFIX + stage.ToString(), 0);
	}

	/// <summary>
	/// Keeps only the best score. With 900 stored, a score of 850 or 900 returns without writing. A
	/// score of 950 is saved, and the leaderboard for that stage is rebuilt. Out-of-range stages
	/// are ignored.
	/// </summary>
	public static void SetStageScore(int stage, int score)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return;
		}
		
		int srcScore = PlayerPrefs.GetInt(SCORE_RECORD_PREFIX + stage.ToString(), 0);
		if (srcScore >= score)
		{
			return;
		}
		
		PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + stage.ToString(), score);
		PlayerPrefs.Save();

		FacebookLeaderboardPannel.GetInstance().ConstructScoresLeaderBoard(stage);
	}

	/// <summary>
	/// The getter caps the stored value at STAGE_NUM - 1, so a stored STAGE_NUM reads back one
	/// lower. The setter only raises the record: a value at or below the stored one changes nothing
	/// and skips both the leaderboard post and the user data upload.
	/// </summary>
	public static int HighestStage
	{
		get
		{
			int highest = PlayerPrefs.GetInt (HIGHEST_STAGE_RECORD_PREFIX, 0);
			if (highest > MapPanel.STAGE_NUM - 1)
			{
				highest = MapPanel.STAGE_NUM - 1;
			}
			return highest;
		}
		set
		{
			int highest = PlayerPrefs.GetInt (HIGHEST_STAGE_RECORD_PREFIX, 0);
			if (highest < value)
			{
				PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, value);
				PlayerPrefs.Save();

				FacebookLeaderboardPannel.GetInstance().PostMyScoreToFacebook(value);
				DataServerManager.GetInstance().UploadUserData();
			}
		}
	}

	/// <summary>
	/// Keys never written default to 1, so every stage reads as locked until it is unlocked, and
	/// out-of-range stages also read as locked. Stage 1 is the exception: a read that finds it
	/// locked writes it unlocked and returns false, which also undoes ResetStageRecords for that
	/// stage.
	/// </summary>
	public static bool StageLocked(int stage)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return true;
		}

		int locked = PlayerPrefs.GetInt(LOCK_RECORD_PREFIX + stage.ToString(), 1);
		
		if (locked == 1 && stage == 1)
		{
			SetStageLocked(1, false);
			return false;
		}

		if (locked == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Stores 1 for locked and 0 for unlocked. For any stage above 1, the leaderboard is told the
	/// previous stage was finished before the write, whether the stage is being locked or unlocked.
	/// Stage 1, including the self-unlock in StageLocked, sends no notice.
	/// </summary>
	public static void SetStageLocked(int stage, bool locked)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return;
		}

		if (stage > 1)
		{
			FacebookLeaderboardPannel.GetInstance().NotifyStageFinished(stage - 1);
		}

		int srcLocked = PlayerPrefs.GetInt(LOCK_RECORD_PREFIX + stage.ToString(), 1);
		PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + stage.ToString(), (locked == true)?1:0);
		PlayerPrefs.Save();
	}

	public static int StageStars(int stage)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return 0;
		}
		
		return PlayerPrefs.GetInt(STAR_RECORD_PREFIX + stage.ToString(), 0);
	}

	/// <summary>
	/// Like the score record, stars only go up: a stored 3 is kept when 2 is passed. Unlike
	/// SetStageScore, no leaderboard call follows.
	/// </summary>
	public static void SetStageStars(int stage, int star)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return;
		}
		
		int srcStar = PlayerPrefs.GetInt(STAR_RECORD_PREFIX + stage.ToString(), 0);
		if (srcStar >= star)
		{
			return;
		}

		PlayerPrefs.SetInt(STAR_RECORD_PREFIX + stage.ToString(), star);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Any positive stored value counts as complete; First60StagesComplete writes 1 and saves.
	/// </summary>
	public bool IsFirst60StagesComplete()
	{
		int finished = PlayerPrefs.GetInt (FIRST_60_STAGES_COMPLETE, 0);
		
		if (finished > 0)
		{
			return true;
		}
		
		return false;
	}

	public void First60StagesComplete()
	{
		PlayerPrefs.SetInt (FIRST_60_STAGES_COMPLETE, 1);

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Lazy creation: the first call builds the instance, which loads stage 1 and rewrites
	/// GameEngine's grid size.
	/// </summary>
	public static StageManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new StageManager();
		}
		
		return _instance;
	}
	
	/// <summary>
	/// Writes progress up to stage t directly. Stages 1 to t are unlocked with score 150 and a
	/// random 1 or 2 stars, since int Random.Range excludes its upper bound. Stage t + 1 is
	/// unlocked with zero score and stars. For t = 3, stages 1 to 4 are unlocked and the highest
	/// stage becomes 3. The highest-stage key is written directly, so unlike the HighestStage
	/// setter it can go down and posts nothing. t is not range-checked, and one Save covers all the
	/// writes.
	/// </summary>
	public void SyncToStageByFacebook(int t)
	{
		for (int i = 0; i < t; i ++)
		{
			PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);
			PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
			PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
		}
	
		PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (t + 1).ToString(), 0);
		PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (t + 1).ToString(), 0);
		PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (t + 1).ToString(), 0);
		
		PlayerPrefs.SetInt (HIGHEST_STAGE_RECORD_PREFIX, t);
		
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets the highest stage to targetStage - 1 and unlocks stages 1 to targetStage with exactly
	/// one star each, overwriting higher star counts that SetStageStars would have kept. Scores are
	/// left alone. For targetStage 5 the highest stage is 4 and stages 1 to 5 are unlocked.
	/// </summary>
	public void SetStageRecordsTo(int targetStage)
	{
		PlayerPrefs.SetInt (HIGHEST_STAGE_RECORD_PREFIX, targetStage - 1);
		PlayerPrefs.Save ();
		
		for (int i = 1; i <= targetStage; i ++) 
		{
			PlayerPrefs.SetInt (LOCK_RECORD_PREFIX + i.ToString (), 0);
			PlayerPrefs.SetInt (STAR_RECORD_PREFIX + i.ToString (), 1);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Relocks every stage and zeroes the stars and the highest stage, but leaves best scores in
	/// place. Stage 1 unlocks itself again on the next StageLocked read.
	/// </summary>
	public void ResetStageRecords()
	{
		PlayerPrefs.SetInt (HIGHEST_STAGE_RECORD_PREFIX, 0);
		PlayerPrefs.Save ();
		
		for (int i = 1; i <= MapPanel.STAGE_NUM; i ++) 
		{
			PlayerPrefs.SetInt (LOCK_RECORD_PREFIX + i.ToString (), 1);
			PlayerPrefs.SetInt (STAR_RECORD_PREFIX + i.ToString (), 0);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Reloads stage s without telling UserManager, unlike GotoStage and GotoNextStage; the
	/// constructor uses it to return to stage 1 after its check loop. Calling it on the current
	/// stage reloads the grid, restores the move budget and rereads that mode's targets.
	/// </summary>
	public void ReInitStageData(int s)
	{
		_currentStage = s;

		row = GameEngine.GetInstance().row;
		colum = GameEngine.GetInstance().colum;
		
		wallNum = StageData.GetInstance().GetStageData (_currentStage, ref _stageData, out _stageMode, out _stageMoves);
		_stageOrigMoves = _stageMoves;
		
		row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow ();
		colum = GameEngine.GetInstance().colum =  StageData.GetInstance().GetStageColum ();
		
		GetStageParams ();
	}

	/// <summary>
	/// Same load as ReInitStageData, but the stage is also recorded in UserManager before loading.
	/// </summary>
	public void GotoStage(int stage)
	{
		row = GameEngine.GetInstance().row;
		colum = GameEngine.GetInstance().colum;

		_currentStage = stage;
		UserManager.GetInstance().Stage = _currentStage;

		wallNum = StageData.GetInstance().GetStageData (_currentStage, ref _stageData, out _stageMode, out _stageMoves);
		_stageOrigMoves = _stageMoves;
		
		row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow ();
		colum = GameEngine.GetInstance().colum =  StageData.GetInstance().GetStageColum ();

		GetStageParams ();
	}

	/// <summary>
	/// Advances by one with no upper limit checked here, records the new stage in UserManager, then
	/// loads it like GotoStage.
	/// </summary>
	public void GotoNextStage()
	{
		_currentStage ++;

		row = GameEngine.GetInstance().row;
		colum = GameEngine.GetInstance().colum;
		
		UserManager.GetInstance().Stage = _currentStage;
		
		wallNum = StageData.GetInstance().GetStageData (_currentStage, ref _stageData, out _stageMode, out _stageMoves);
		_stageOrigMoves = _stageMoves;

		row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow ();
		colum = GameEngine.GetInstance().colum =  StageData.GetInstance().GetStageColum ();

		GetStageParams ();
	}

	public int GetToppestRow()
	{
		return StageData.GetInstance().GetToppestRow ();
	}

	/// <summary>
	/// Indices other than 1 to 3 give false. The flags change only when a gather-mode stage loads.
	/// </summary>
	public bool GetGatherEnabled(int index)
	{
		if (index == 1)
		{
			return _gather1Enabel;
		}
		else if (index == 2)
		{
			return _gather2Enabel;
		}
		else if (index == 3)
		{
			return _gather3Enabel;
		}
		
		return false;
	}

	public int GetCaseTarget()
	{
		return StageData.GetInstance().GetStageCaseTarget ();
	}

	/// <summary>
	/// True when any slot has the pig type with a positive target. Slots are checked in order 1, 2,
	/// 3 and the first match returns. IsGatherEgg applies the same test for eggs.
	/// </summary>
	public bool IsGatherPig()
	{
		if (_gatherType1 == ConstDef.CUBE_PIG && _gatherTarget1 > 0)
		{
			return true;
		}
		if (_gatherType2 == ConstDef.CUBE_PIG && _gatherTarget2 > 0)
		{
			return true;
		}
		if (_gatherType3 == ConstDef.CUBE_PIG && _gatherTarget3 > 0)
		{
			return true;
		}

		return false;
	}

	public bool IsGatherEgg()
	{
		if (_gatherType1 == ConstDef.CUBE_EGG && _gatherTarget1 > 0)
		{
			return true;
		}
		if (_gatherType2 == ConstDef.CUBE_EGG && _gatherTarget2 > 0)
		{
			return true;
		}
		if (_gatherType3 == ConstDef.CUBE_EGG && _gatherTarget3 > 0)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Returns -1 for indices other than 1 to 3, so GetGatherTarget falls through to 0 for them.
	/// </summary>
	public int GetGatherType(int index)
	{
		if (index == 1)
		{
			return _gatherType1;
		}
		else if (index == 2)
		{
			return _gatherType2;
		}
		else if (index == 3)
		{
			return _gatherType3;
		}

		return -1;
	}

	/// <summary>
	/// Called at the end of every stage load, after _stageMode is set, because the switch chooses
	/// what to read by mode.
	/// </summary>
	public void GetStageParams ()
	{
		// Runs for every mode, so TargetScore and FullScore hold the loaded stage's values
		// whatever the mode.
		StageData.GetInstance().GetStageTargetScore (out _targetScore, out _fullScore);

		switch(_stageMode)
		{
		case STAGE_MODE_SCORE:
			StageData.GetInstance().GetStageTargetScore (out _targetScore, out _fullScore);
			break;
		// The counters reset to 0, and each slot is enabled only when its target is above zero;
		// for example, targets 20, 0 and 15 enable slots 1 and 3.
		case STAGE_MODE_GATHER:
			_gatherNum1 = 0;
			_gatherNum2 = 0;
			_gatherNum3 = 0;
			
			StageData.GetInstance().GetStageGatherTarget(out _gatherTarget1, out _gatherTarget2, out _gatherTarget3);
			StageData.GetInstance().GetStageGatherType(out _gatherType1, out _gatherType2, out _gatherType3);
			_gather1Enabel = (_gatherTarget1 > 0)?true:false;
			_gather2Enabel = (_gatherTarget2 > 0)?true:false;
			_gather3Enabel = (_gatherTarget3 > 0)?true:false;

			// When any slot gathers pigs, the pig target is taken from slot 2's target, whichever
			// slot matched. AddGatherType raises _pigNum alongside the slot counter.
			if (IsGatherPig())
			{
				_pigNum = 0;
				_targetPigNum = _gatherTarget2;
			}
			
			break;
		case STAGE_MODE_DIAMOND:
			_diamondNum = 0;
			_targetDiamondNum = StageData.GetInstance().GetDiamondTarget();
			break;
		// Only the target is stored; progress comes from scanning the grid in MushroomNum and
		// CheckVictory.
		case STAGE_MODE_MUSHROOM:
			_targetMushroomNum = StageData.GetInstance().GetMushroomTarget();
			break;
		// Only the target is stored; the live count comes from GameEngine through EnemyNum.
		case STAGE_MODE_ENEMY:
			_targetEnemyNum = StageData.GetInstance().GetEnemyTarget();
			break;
		case STAGE_MODE_EGG:
			_eggNum = 0;
			_targetEggNum = StageData.GetInstance().GetEggTarget();
			break;
		case STAGE_MODE_FLOWER:
			_flowerNum = 0;
			_targetFlowerNum = StageData.GetInstance().GetFlowerTarget();
			break;
		case STAGE_MODE_PIG:
			_pigNum = 0;
			_targetPigNum = StageData.GetInstance().GetPigTarget();
			break;
		// Both rescue modes reset the same counter and read the target and credits the same way.
		case STAGE_MODE_RESCUE:
			_rescueNum = 0;
			_targetRescueNum = StageData.GetInstance().GetRescueTarget(out _rescueCredit1, out _rescueCredit2);
			break;
		case STAGE_MODE_RESCUE_FROM_MUD:
			_rescueNum = 0;
			_targetRescueNum = StageData.GetInstance().GetRescueTarget(out _rescueCredit1, out _rescueCredit2);
			break;
		// Both arrays are recreated on each color-mode load, so _colorSeq starts as seven zeros.
		case STAGE_MODE_COLOR_SQE:
			_colorSeqCount = 0;
			_colorSeq = new int[MAX_COLOR_SEQ_COUNT];
			_colorSeqCubeType = new int[MAX_COLOR_SEQ_COUNT];
			_targetColorSeqCount = StageData.GetInstance().GetColorSeq();
			for (int i=0; i<MAX_COLOR_SEQ_COUNT; i++)
			{
				// Random.Range with int bounds excludes the upper one, so each entry is from 1 to
				// _cubeTypeCount inclusive; with 5 cube types, from 1 to 5.
				_colorSeqCubeType[i] = UnityEngine.Random.Range(1, GameEngine.GetInstance()._cubeTypeCount+1);
			}
			
			break;
		}
	}

	public int WallBlockNum
	{
		get
		{
			return 0;
		}
	}
	
	public int CurrentStage
	{
		get { return _currentStage; }
	}

	//判断是否有半格
	public bool BackgroundWallSingle (int x, int y)
	{
		// Every cell accessor in this class begins with this check. Coordinates outside the loaded
		// row and colum make testers return false and setters do nothing, so callers can probe
		// neighbours past the edge without checks of their own.
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// True for the single tile, the single wall, black holes 1 to 9 and white mine 1. White
		// mines 2 and 3 and the enemy-born code are not included.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_SINGLE_TILE
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_WALL_SINGLE 
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_1 || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_2 || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_3
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_4 || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_5 || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_6
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_7 || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_8 || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_9
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_WHITE_MINE_1)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有挡墙
	public bool BackgroundBlockWall (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Covers the single tile, the single wall, the plain mushroom codes and the
		// mushroom-over-mud levels without a _3 suffix. The _3 variants are left out here but
		// included in BackgroundBlockMushroomAll.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_SINGLE_TILE
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_WALL_SINGLE)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有挡墙
	public bool BackgroundBlockMushroomAll (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Every mushroom and mushroom-over-mud code, _3 levels included, and no wall codes.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_3
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_3
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_3)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有蘑菇
	public bool BackgroundBlockMushroom (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Only the plain mushroom code; the _1 and _2 variants have their own testers.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM)
		{
			return true;
		}
		
		return false;
	}

	//得到背景地块的类型
	public int GetBackgroundBlockType (int x, int y)
	{
		// Off-grid coordinates return BG_TYPE.OUTSIDE cast to int rather than false, so callers
		// can tell the edge from a real tile code. Inside the grid, the raw code is returned.
		if (x < 0 || x >= row)
		{
			return (int)BG_TYPE.OUTSIDE;
		}
		if (y < 0 || y >= colum)
		{
			return (int)BG_TYPE.OUTSIDE;
		}
		
		return _stageData[x,y];
	}

	//设置半格
	public void SetBackgroundWall1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// Writes the plain mushroom code, the value that BackgroundBlockMushroom and MushroomNum
		// look for.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM;
	}

	//判断是否有蘑菇类型1
	public bool BackgroundBlockMushroom1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_1)
		{
			return true;
		}
		
		return false;
	}
	
	//设置蘑菇类型1
	public void SetBackgroundBlockMushroom1(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// Setting _1 or _2 keeps the cell counted by MushroomNum and blocking a mushroom-mode win,
		// since both codes are in that scan.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM_1;
	}
	
	//判断是否有蘑菇类型2
	public bool BackgroundBlockMushroom2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_2)
		{
			return true;
		}
		
		return false;
	}
	
	//设置蘑菇类型2
	public void SetBackgroundBlockMushroom2(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM_2;
	}
	
	//判断是否有半格2
	public bool BackgroundBlockWall2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Only the single-wall code; BackgroundWallSingle and BackgroundBlockWall accept it along
		// with others.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_WALL_SINGLE)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有金币
	public bool BackgroundBlockGold (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Cells with this code are what GetGatherNum counts for a jewel slot.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_GOLD)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有空白格
	public bool BackgroundBlockBLANK_W (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Tests the blank-wall code only.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_WALL)
		{
			return true;
		}
		
		return false;
	}

	//累计被收集的地块
	public void AddGatherType(int type)
	{
		// Type checks run in a fixed order: jewel, egg, pig, 100, plant, then the generic slot
		// match. Each special branch returns, so those types never reach the generic match. The
		// jewel branch bumps no counter, because jewel progress is the live count of gold cells,
		// and it checks only for victory.
		if (type == ConstDef.CUBE_JEWEL)
		{
			GameTopBannerView.GetInstance().UpdateTargetObj ();
			if (CheckVictory())
			{
				GameEngine.GetInstance().GameVictoryPending ();
			}
			return;
		}

		// An egg raises slot 1 and slot 2 when they hold the egg type, but never slot 3, and
		// always raises _eggNum, which egg mode uses.
		if (type == ConstDef.CUBE_EGG)
		{
			if (_gatherType1 == ConstDef.CUBE_EGG)
			{
				_gatherNum1 ++;
			}

			if (_gatherType2 == ConstDef.CUBE_EGG)
			{
				_gatherNum2 ++;
			}

			_eggNum ++;

			GameTopBannerView.GetInstance().UpdateTargetObj ();

			if (CheckVictory())
			{
				GameEngine.GetInstance().GameVictoryPending ();
			}
			else if (CheckLose())
			{
				GameEngine.GetInstance().GameLosePending ();
			}

			return;
		}

		// Same rules as eggs: slots 1 and 2 only, plus _pigNum for pig mode and for gather stages
		// that use PigTarget.
		if (type == ConstDef.CUBE_PIG)
		{
			if (_gatherType1 == ConstDef.CUBE_PIG)
			{
				_gatherNum1 ++;
			}
			
			if (_gatherType2 == ConstDef.CUBE_PIG)
			{
				_gatherNum2 ++;
			}

			_pigNum ++;
			
			GameTopBannerView.GetInstance().UpdateTargetObj ();
			
			if (CheckVictory())
			{
				GameEngine.GetInstance().GameVictoryPending ();
			}
			else if (CheckLose())
			{
				GameEngine.GetInstance().GameLosePending ();
			}
			
			return;
		}

		// Type 100 raises _diamondNum, which diamond mode compares with its target.
		if (type == 100)
		{
			Debug.Log("StageManager   gather a diamond!!!!");
			_diamondNum ++;
			GameTopBannerView.GetInstance().UpdateTargetObj ();

			if (CheckVictory())
			{
				GameEngine.GetInstance().GameVictoryPending ();
			}
			else if (CheckLose())
			{
				GameEngine.GetInstance().GameLosePending ();
			}
			
			return;
		}

		// CUBE_PLANT raises _flowerNum for flower mode; no gather slot is touched.
		if (type == ConstDef.CUBE_PLANT)
		{
			_flowerNum ++;
			GameTopBannerView.GetInstance().UpdateTargetObj ();

			if (CheckVictory())
			{
				GameEngine.GetInstance().GameVictoryPending ();
			}
			else if (CheckLose())
			{
				GameEngine.GetInstance().GameLosePending ();
			}

			return;
		}

		// A type present in several slots raises each of them. A type in no slot changes nothing
		// but still runs the checks.
		if (type == GetGatherType(1))
		{
			_gatherNum1 ++;
		}

		if (type == GetGatherType (2))
		{
			_gatherNum2 ++;
		}
		if (type == GetGatherType (3))
		{
			_gatherNum3 ++;
		}

		if (CheckVictory())
		{
			GameEngine.GetInstance().GameVictoryPending ();
		}
		else if (CheckLose())
		{
			GameEngine.GetInstance().GameLosePending ();
		}

		// Here the banner refresh comes after the win and loss checks, whereas the special
		// branches refresh before checking.
		GameTopBannerView.GetInstance().UpdateTargetObj ();
	}

	public int GetGatherTarget(int ii)
	{
		// Jewel and case slots take their targets from StageData on each call, not from the stored
		// slot target; other slots use the value read at load.
		if (GetGatherType (ii) == ConstDef.CUBE_JEWEL)
		{
			return StageData.GetInstance().GetStageJewelsNum();
		}
		
		if (GetGatherType(ii) == ConstDef.CUBE_TARGET_CASE)
		{
			return StageData.GetInstance().GetStageCaseNum();
		}

		if (ii == 1)
		{
			return _gatherTarget1;
		}
		else if (ii == 2)
		{
			return _gatherTarget2;
		}
		else if (ii == 3)
		{
			return _gatherTarget3;
		}

		return 0;
	}

	public int GetGatherNum(int ii)
	{
		// For a jewel slot the count is the number of gold cells in the grid, rescanned on each
		// call; SetBackgroundGold adds one such cell.
		if (GetGatherType (ii) == ConstDef.CUBE_JEWEL) 
		{
			int t = 0;
			// This scan uses GameEngine's size rather than the local copies; every load sets both
			// to the same values.
			for (int i=0; i < GameEngine.GetInstance ().row; i ++) 
			{
				for (int j=0; j < GameEngine.GetInstance ().colum; j ++) 
				{
					if (_stageData[i,j] == ConstDef.CUBE_BGTILE_GOLD) 
					{
						t ++;
					}
				}
			}
			return t;
		}

		if (ii == 1)
		{
			return _gatherNum1;
		}
		else if (ii == 2)
		{
			return _gatherNum2;
		}
		else if (ii == 3)
		{
			return _gatherNum3;
		}

		return 0;
	}

	public int GetTargetMud()
	{
		return StageData.GetInstance().GetStageTargetMud ();
	}

	//获得泥地块的数量
	public int GetMudNum()
	{
		// Counts 16 mud codes: plain mud and the three mushroom-over-mud families, each at levels
		// 0 to 3. CheckVictory's mud-clear case tests the same codes, so outside a splash a mud
		// stage is won exactly when this returns 0.
		int n = 0;
		for (int i=0; i<row; i++)
		{
			for (int j=0; j<colum; j++)
			{
				if (_stageData[i,j] == ConstDef.CUBE_BGTILE_ALL_MUD
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_ALL_MUD_1
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_ALL_MUD_2
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_ALL_MUD_3
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_1
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_2
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_3
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_1
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_2
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_3
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_1
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_2
				    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_3)
				{
					n++;
				}
			}
		}
		
		return n;
	}
	
	//判断是否有地地块
	public bool BackgroundMud (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Each of the four mud testers matches a single level; GetMudNum counts all four.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_ALL_MUD)
		{
			return true;
		}
		
		return false;
	}
	//判断是否有地地块1
	public bool BackgroundMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_ALL_MUD_1)
		{
			return true;
		}
		
		return false;
	}
	//判断是否有地地块2
	public bool BackgroundMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_ALL_MUD_2)
		{
			return true;
		}
		
		return false;
	}
	//判断是否有地地块3
	public bool BackgroundMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_ALL_MUD_3)
		{
			return true;
		}
		
		return false;
	}
	
	//设置泥巴
	public void SetBackgroundMud(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// Each mud setter writes one level's code, and any of them keeps the cell counted by
		// GetMudNum.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_ALL_MUD;
	}
	//设置泥巴1
	public void SetBackgroundMud1(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_ALL_MUD_1;
	}

	//设置泥巴2
	public void SetBackgroundMud2(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_ALL_MUD_2;
	}

	//设置泥巴3
	public void SetBackgroundMud3(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_ALL_MUD_3;
	}

	//判断是否有横金币边格
	public bool BackgroundBlockGold_H (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// GetGatherNum's jewel count compares cells with CUBE_BGTILE_GOLD, not with this code.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_GOLD_H)
		{
			return true;
		}
		
		return false;
	}
	
	//设置金币
	public void SetBackgroundGold (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// The gold code is written before AddGatherType runs, so the jewel branch's victory check
		// already counts the new cell. For a jewel target of 6 with 5 gold cells, the sixth call
		// makes the count 6, and a gather stage can win if its other enabled slots are met and no
		// splash is in progress.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_GOLD;

		AddGatherType(ConstDef.CUBE_JEWEL);
	}

	//设置横金币
	public void SetBackgroundGoldH (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// Unlike SetBackgroundGold, this writes the horizontal gold code and reports no pickup.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_GOLD_H;
	}

	//判断挑战失败
	public bool CheckLose ()
	{
		// Returns false without checking anything else while a splash is in progress, a trap
		// bullet is in flight, or game time is not running.
		if (GameEngine.GetInstance().Splashing)
		{
			return false;
		}
		if (GameEngine.GetInstance().TrapBulletFlying)
		{
			return false;
		}

		if (!GameEngine.GetInstance().GameTimePlaying())
		{
			return false;
		}

		if (_stageMoves < 0 && _stageOrigMoves < 0)
		{
			return false;
		}
		
		return false;
	}

	//检查胜利
	public bool CheckVictory()
	{
		// No win is reported while a splash is in progress, so a pickup during one does not
		// trigger GameVictoryPending; the next AddGatherType call checks again.
		if (GameEngine.GetInstance().Splashing)
		{
			return false;
		}

		switch(_stageMode)
		{
		case STAGE_MODE_SCORE:
			// Score mode compares the GameView score with the target read at load.
			if(GameView.GetInstance().Score >= _targetScore)
			{
				return true;
			}
			break;
		case STAGE_MODE_MUD_CLEAR:
			// Wins when no cell holds any of the 16 mud codes; the first one found returns false.
			for (int i=0; i<row; i++)
			{
				for (int j=0; j<colum; j++)
				{
					if (_stageData[i,j] == ConstDef.CUBE_BGTILE_ALL_MUD
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_ALL_MUD_1
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_ALL_MUD_2
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_ALL_MUD_3
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_1
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_2
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_3
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_1
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_2
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_3
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_1
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_2
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_3)
					{
						return false;
					}
				}
			}
			return true;
		case STAGE_MODE_GATHER:
			// Each enabled slot must reach its target. With targets 20 and 15 in slots 1 and 3 and
			// counts of 20 and 14, slot 3 holds back the win. If no slot is enabled, the stage
			// counts as won.
			if (GetGatherEnabled(1) && GetGatherNum(1)<GetGatherTarget(1))
			{
				return false;
			}
			if (GetGatherEnabled(2) && GetGatherNum(2)<GetGatherTarget(2))
			{
				return false;
			}
			if (GetGatherEnabled(3) && GetGatherNum(3)<GetGatherTarget(3))
			{
				return false;
			}
			return true;
		case STAGE_MODE_DIAMOND:
			if(_diamondNum>=_targetDiamondNum)
			{
				return true;
			}
			break;
		case STAGE_MODE_MUSHROOM:
			// Only the three plain mushroom codes hold back a win; mushroom-over-mud cells do not.
			for (int i=0; i<row; i++)
			{
				for (int j=0; j<colum; j++)
				{
					if (_stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM
						|| _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_1
					    || _stageData[i,j] == ConstDef.CUBE_BGTILE_MUSHROOM_2)
					{
						return false;
					}
				}
			}
			
			return true;
		case STAGE_MODE_ENEMY:
			for (int i=0; i<row; i++)
			{
				for (int j=0; j<colum; j++)
				{
					// HasCubeEnemy takes no cell, so the loop returns false on its first cell when
					// GameEngine reports an enemy and true otherwise. A grid with no rows or
					// columns returns true.
					if (GameEngine.GetInstance().HasCubeEnemy()) 
					{
						return false;
					}
				}
			}
			
			return true;
		case STAGE_MODE_RESCUE:
			// Counter modes win at or above the target, so outside a splash a target of 0 is met
			// as soon as CheckVictory is asked.
			if (_rescueNum >= _targetRescueNum)
			{
				return true;
			}
			break;
		case STAGE_MODE_RESCUE_FROM_MUD:
			if (_rescueNum >= _targetRescueNum)
			{
				return true;
			}
			break;
		case STAGE_MODE_COLOR_SQE:
			if (_colorSeqCount >= _targetColorSeqCount)
			{
				return true;
			}
			break;
		case STAGE_MODE_EGG:
			if (_eggNum >= _targetEggNum)
			{
				return true;
			}
			break;
		case STAGE_MODE_FLOWER:
			if (_flowerNum >= _targetFlowerNum)
			{
				return true;
			}
			break;
		case STAGE_MODE_PIG:
			if (_pigNum >= _targetPigNum)
			{
				return true;
			}
			break;
		}
		
		return false;
	}

	//设置地块
	public void SetBackgroundChain1(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// Writes the single-chain code that BackgroundBlockChain tests; SetBackgroundChain2 writes
		// the double-chain code that BackgroundBlockDChain tests.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_CHAIN_1;
	}

	//设置地块
	public void SetBackgroundChain2(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_CHAIN_2;
	}

	//设置地块
	public void SetBackgroundBlank(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// The plain blank code, one of the three that BackgroundBlockBlank accepts.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_BLANK;
	}

	//判断是否有空白格
	public bool BackgroundBlockBlank (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Plain blank and the flower and pig blank variants all count as blank here; the testers
		// that follow single out the pig and flower codes.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_FLOWER || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_PIG)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有小猪地块
	public bool BackgroundBlockBlankTrappedFruit (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Only the pig blank code.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_PIG)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有小猪地块
	public bool BackgroundBlockTrappedInMudFruit (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// The pig-over-mud code, which is not among the codes BackgroundBlockBlank compares
		// against.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_PIG_MUD)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有无果实地块
	public bool BackgroundBlockBlankNoFruit (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Only the flower blank code.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_FLOWER)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有链条地块
	public bool BackgroundBlockChain (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CHAIN_1)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有双链条地块
	public bool BackgroundBlockDChain (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CHAIN_2)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有泥巴地块
	public bool BackgroundBlockTChain (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// This checks the third chain tile, not a mud tile.
		if(_stageData[x,y] == StageData.BACKGROUND_TCHAIN)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有敌人3
	public bool BackgroundBlockEnemy3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Enemies 1 and 3 are compared with StageData constants, and enemy 2 with a ConstDef
		// constant.
		if(_stageData[x,y] == StageData.BACKGROUND_FRUIT_ENEMY_3)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有敌人2
	public bool BackgroundBlockEnemy2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_ENEMY_2)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有敌人1
	public bool BackgroundBlockEnemy1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == StageData.BACKGROUND_FRUIT_ENEMY_1)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有无果实泥格
	public bool BackgroundBlankNoFruitMud (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Each of the four no-fruit mud testers matches a single level code.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_MUD_NOFRUIT)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有无果实泥格
	public bool BackgroundBlankNoFruitMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_MUD_NOFRUIT_1)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有无果实泥格
	public bool BackgroundBlankNoFruitMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_MUD_NOFRUIT_2)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有无果实泥格
	public bool BackgroundBlankNoFruitMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLANK_NORMAL_MUD_NOFRUIT_3)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有泥巴果实虫格
	public bool BackgroundBlankFruitBug (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// The plain fruit bug code. The mud variants below are separate codes, and
		// SetBackgroundBlankFruitBug is the only writer among them in this class.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_FRUIT_BUG)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有泥巴果实虫格
	public bool BackgroundBlankFruitBugMud (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_FRUIT_BUG_MUD)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有泥巴果实虫格1
	public bool BackgroundBlankFruitBugMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_FRUIT_BUG_MUD_1)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有泥巴果实虫格2
	public bool BackgroundBlankFruitBugMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_FRUIT_BUG_MUD_2)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有泥巴果实虫格3
	public bool BackgroundBlankFruitBugMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_FRUIT_BUG_MUD_3)
		{
			return true;
		}
		
		return false;
	}
	
	//设置泥巴果实虫格
	public void SetBackgroundBlankFruitBug(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_FRUIT_BUG;
	}

	//判断是否有双蛋格
	public bool BackgroundBlockEgg1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Tests the double egg code.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_COUBLE_EGG)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有蘑菇泥巴格
	public bool BackgroundBlankMushroomMud (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// The mushroom-over-mud testers and setters come in pairs, one per level. Every one of
		// these codes counts as mud in GetMudNum, holds back a mud-clear win, and is accepted by
		// BackgroundBlockMushroomAll.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroomMud(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// Writing any mushroom-over-mud code takes the cell out of MushroomNum's count, which sees
		// only the three plain mushroom codes.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM_MUD;
	}
	
	//判断是否有蘑菇泥巴格
	public bool BackgroundBlankMushroomMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_1)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroomMud1(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM_MUD_1;
	}
	
	//判断是否有蘑菇泥巴格2
	public bool BackgroundBlankMushroomMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_2)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroomMud2(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM_MUD_2;
	}
	
	//判断是否有蘑菇泥巴格3
	public bool BackgroundBlankMushroomMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM_MUD_3)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroomMud3(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM_MUD_3;
	}

	//判断是否有蘑菇1泥巴格
	public bool BackgroundBlankMushroom1Mud (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// The second mushroom family over mud, with the same pairing of testers and setters by
		// level as above.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroom1Mud(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM1_MUD;
	}
	
	//判断是否有蘑菇1泥巴格1
	public bool BackgroundBlankMushroom1Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_1)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroom1Mud1(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_1;
	}
	
	//判断是否有蘑菇1泥巴格2
	public bool BackgroundBlankMushroom1Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_2)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroom1Mud2(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_2;
	}
	
	//判断是否有蘑菇1泥巴格3
	public bool BackgroundBlankMushroom1Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_3)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroom1Mud3(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM1_MUD_3;
	}

	//判断是否有蘑菇2泥巴格
	public bool BackgroundBlankMushroom2Mud (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// The third mushroom family over mud; like the other two, its four levels are all in
		// GetMudNum's list.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroom2Mud(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM2_MUD;
	}
	
	//判断是否有蘑菇2泥巴格1
	public bool BackgroundBlankMushroom2Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_1)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroom2Mud1(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_1;
	}
	
	//判断是否有蘑菇2泥巴格2
	public bool BackgroundBlankMushroom2Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_2)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroom2Mud2(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_2;
	}
	
	//判断是否有蘑菇2泥巴格3
	public bool BackgroundBlankMushroom2Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_3)
		{
			return true;
		}
		
		return false;
	}
	
	//设置地块
	public void SetBackgroundBlankMushroom2Mud3(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_MUSHROOM2_MUD_3;
	}



	//判断是否有无果实地块1
	public bool BackgroundFlower1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Flower codes 1 to 3 appear in no grid scan in this class; only these testers and setters
		// read or write them.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_FLOWER_1)
		{
			return true;
		}
		
		return false;
	}

	//设置无果实地块1
	public void SetBackgroundFlower1(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_FLOWER_1;
	}

	//判断是否有无果实地块2
	public bool BackgroundFlower2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_FLOWER_2)
		{
			return true;
		}
		
		return false;
	}

	//设置无果实地块2
	public void SetBackgroundFlower2(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_FLOWER_2;
	}
	
	//判断是否有无果实地块3
	public bool BackgroundFlower3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_FLOWER_3)
		{
			return true;
		}
		
		return false;
	}

	//设置无果实地块3
	public void SetBackgroundFlower3(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_FLOWER_3;
	}

	//扩散冰
	public bool BackgroundSpreadIce (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Spread ice has a tester but no setter in this class.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_SPREAD_ICE)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有case
	public bool BackgroundCaseJewelRed (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Five case jewel testers, one per color code. The constructor's check reads the green
		// case count from StageData, not from these cells.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CASE_JEWEL_RED)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有case
	public bool BackgroundCaseJewelPurple (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CASE_JEWEL_PURPLE)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有case
	public bool BackgroundCaseJewelGreen (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CASE_JEWEL_GREEN)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有case
	public bool BackgroundCaseJewelWhite (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CASE_JEWEL_WHITE)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有case
	public bool BackgroundCaseJewelBlue (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CASE_JEWEL_BLUE)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有链条锁
	public bool BackgroundChainLock (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Chain lock and key are tested separately; neither code is in the wall or blank groups.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CHAIN_LOCK)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有钥匙
	public bool BackgroundChainKey (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_CHAIN_KEY)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有黑洞1
	public bool BackgroundBlackHole1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Each black hole tester matches one of nine codes; BackgroundBlackHoleAll accepts all
		// nine.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_1)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有黑洞2
	public bool BackgroundBlackHole2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_2)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有黑洞3
	public bool BackgroundBlackHole3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_3)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有黑洞4
	public bool BackgroundBlackHole4 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_4)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有黑洞5
	public bool BackgroundBlackHole5 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_5)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有黑洞6
	public bool BackgroundBlackHole6 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_6)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有黑洞7
	public bool BackgroundBlackHole7 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_7)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有黑洞8
	public bool BackgroundBlackHole8 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_8)
		{
			return true;
		}
		
		return false;
	}
	
	//判断是否有黑洞9
	public bool BackgroundBlackHole9 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_9)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有黑洞
	public bool BackgroundBlackHole (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// This tester matches the enemy-born code, not any of the nine black hole codes.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_ENEMY_BRON)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有黑洞
	public bool BackgroundBlackHoleAll (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// Enemy-born plus black holes 1 to 9. BackgroundWallSingle also accepts the nine black
		// holes, but not enemy-born.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_ENEMY_BRON
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_1
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_2
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_3
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_4
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_5
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_6
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_7
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_8
		   || _stageData[x,y] == ConstDef.CUBE_BGTILE_BLACK_HOLD_9)
		{
			return true;
		}
		
		return false;
	}

	//判断是否有白雷1
	public bool BackgroundWhiteMine1 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		// White mine 1 is the only white mine level that BackgroundWallSingle treats as a single
		// cell.
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_WHITE_MINE_1)
		{
			return true;
		}
		
		return false;
	}

	//设置白雷1
	public void SetBackgroundWhiteMine1(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		// Each of the three white mine setters writes one level's code, and none of them calls
		// AddGatherType.
		_stageData[x,y] = ConstDef.CUBE_BGTILE_WHITE_MINE_1;
	}

	//判断是否有白雷2
	public bool BackgroundWhiteMine2 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_WHITE_MINE_2)
		{
			return true;
		}
		
		return false;
	}

	//设置白雷2
	public void SetBackgroundWhiteMine2(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_WHITE_MINE_2;
	}

	//判断是否有白雷3
	public bool BackgroundWhiteMine3 (int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return false;
		}
		if (y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == ConstDef.CUBE_BGTILE_WHITE_MINE_3)
		{
			return true;
		}
		
		return false;
	}

	//设置白雷3
	public void SetBackgroundWhiteMine3(int x, int y)
	{
		if (x < 0 || x >= row)
		{
			return ;
		}
		if (y < 0 || y >= colum)
		{
			return ;
		}
		
		_stageData[x,y] = ConstDef.CUBE_BGTILE_WHITE_MINE_3;
	}
}
