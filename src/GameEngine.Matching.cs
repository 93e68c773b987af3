/*
 * Runs the match-three board for one round: GameStart resets the round state, sets the time limit
 * and the number of tile types, enters the init state and allocates the grids. GenerateRandomType
 * then supplies tile types, avoiding ready-made runs while in the init state and adding diamonds
 * or eggs on those stage modes. After a move or a fall, CheckDisappearAll scans the visible window
 * and CheckDisappear removes runs of three or more, updating magicFactor and scoreFactor. The
 * power gems, the bomb square, the bomb by type and the shadow row or column powers clear tiles by
 * area, by line or by type. All of these share _cubeData, _data, allCubes and the window fields
 * _currentWindowStartRow and CURRENT_WINDOW_HEIGHT.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Firebase.Analytics;
using Facebook.Unity;

public partial class GameEngine : MonoBehaviour {
    /// <summary>
    /// Looks for a usable neighbour of (xCo, yCo). It steps d forward once per pass, wrapping 8
    /// back to 1, so it tries seven of the eight directions starting just after d and never d
    /// itself: d = 8 tries 1 through 7, and d = 3 tries 4 through 8, then 1 and 2. Directions 1 and
    /// 2 are left and right in the same row, 3, 4 and 5 are the row above (same, left and right
    /// column), and 6, 7 and 8 are the row below.
    /// </summary>
    private GameObject GetAdjcentFruitsR(int xCo, int yCo, int d)
    {
        // The first neighbour that is in bounds, present and none of the special kinds (pig,
        // enemy, egg, diamond, bug, chained, spreading ice, flower) is returned, so the order of
        // directions decides which neighbour wins.
        for (int i = 0; i < 7; i++)	{
			d++;
			if(d > 8)d = 1;
			switch(d)			{
				// Direction 6 is the row below, so it only needs xCo > 0; each case checks just
				// the bounds its offset can cross.
				case 6:
					if(xCo > 0 && _cubeData[xCo -1,yCo ] != null)
					{
						var cube = _cubeData[xCo-1,yCo].GetComponent(typeof(GameCube)) as GameCube;
						if (!cube.IsPigCube() && !cube.IsEnemyCube() && !cube.IsEggCube() && !cube.IsDiamondCube()
							&& !cube.IsBugCube() && !cube.IsChained() && !cube.IsSpreadIce() && !cube.IsFlowerCube())
					    {
							return _cubeData[xCo-1,yCo];
						}
					}
					break;
				case 1:
					if(yCo > 0  && _cubeData[xCo ,yCo -1] != null)
					{

						var cube = _cubeData[xCo,yCo-1].GetComponent(typeof(GameCube)) as GameCube;
						if (!cube.IsPigCube() && !cube.IsEnemyCube() && !cube.IsEggCube() && !cube.IsDiamondCube()
							&& !cube.IsBugCube() && !cube.IsChained() && !cube.IsSpreadIce() && !cube.IsFlowerCube())
					    {
							return _cubeData[xCo ,yCo-1];
						}
					}
					break;
				case 7:
					if(xCo > 0 && yCo > 0  && _cubeData[xCo-1,yCo-1] != null)
					{

						var cube = _cubeData[xCo-1,yCo-1].GetComponent(typeof(GameCube)) as GameCube;
						if (!cube.IsPigCube() && !cube.IsEnemyCube() && !cube.IsEggCube() && !cube.IsDiamondCube()
							&& !cube.IsBugCube() && !cube.IsChained() && !cube.IsSpreadIce() && !cube.IsFlowerCube())
					    {
							return _cubeData[xCo-1,yCo-1];
						}
					}
					break;
				case 4:
					if(xCo < row-1 && yCo > 0  && _cubeData[xCo+1,yCo-1] != null)
					{

						var cube = _cubeData[xCo+1,yCo-1].GetComponent(typeof(GameCube)) as GameCube;
						if (!cube.IsPigCube() && !cube.IsEnemyCube() && !cube.IsEggCube() && !cube.IsDiamondCube()
							&& !cube.IsBugCube() && !cube.IsChained() && !cube.IsSpreadIce() && !cube.IsFlowerCube())
					    {
							return _cubeData[xCo+1,yCo-1];
						}
					}
					break;
				case 2:
					if(yCo < colum-1 && _cubeData[xCo,yCo+1] != null)
					{

					   var cube = _cubeData[xCo,yCo+1].GetComponent(typeof(GameCube)) as GameCube;
						if (!cube.IsPigCube() && !cube.IsEnemyCube() && !cube.IsEggCube() && !cube.IsDiamondCube()
							&& !cube.IsBugCube() && !cube.IsChained() && !cube.IsSpreadIce() && !cube.IsFlowerCube())
					    {
							return _cubeData[xCo,yCo+1];
						}
					}
					break;
				case 8:
					if(xCo > 0 && yCo < colum-1 && _cubeData[xCo-1,yCo+1] != null)
					{

						var cube = _cubeData[xCo-1,yCo+1].GetComponent(typeof(GameCube)) as GameCube;
						if (!cube.IsPigCube() && !cube.IsEnemyCube() && !cube.IsEggCube() && !cube.IsDiamondCube()
							&& !cube.IsBugCube() && !cube.IsChained() && !cube.IsSpreadIce() && !cube.IsFlowerCube())
					    {
							return _cubeData[xCo-1,yCo+1];
						}
					}
					break;
				case 5:
					if(xCo < row-1 && yCo < colum-1 && _cubeData[xCo+1,yCo+1] != null)
					{

						var cube= _cubeData[xCo+1,yCo+1].GetComponent(typeof(GameCube)) as GameCube;
						if (!cube.IsPigCube() && !cube.IsEnemyCube() && !cube.IsEggCube() && !cube.IsDiamondCube()
							&& !cube.IsBugCube() && !cube.IsChained() && !cube.IsSpreadIce() && !cube.IsFlowerCube())
					    {
							return _cubeData[xCo+1,yCo+1];
						}
					}
					break;
				case 3:
					if(xCo < row-1 &&	_cubeData[xCo+1,yCo] != null)
					{

						var cube = _cubeData[xCo+1,yCo].GetComponent(typeof(GameCube)) as GameCube;
						if (!cube.IsPigCube() && !cube.IsEnemyCube() && !cube.IsEggCube() && !cube.IsDiamondCube()
							&& !cube.IsBugCube() && !cube.IsChained() && !cube.IsSpreadIce() && !cube.IsFlowerCube())
					    {
							return _cubeData[xCo+1,yCo];
						}
					}
					break;
				default:
					break;
			}//switch
		}//for
		// Null means none of the seven tried neighbours was an ordinary cube.
		return null;
	}

    /// <summary>
    /// Only raises the reinit flag and restarts its frame counter. Nothing on the board is
    /// reshuffled here; IsGameReiniting reports the flag.
    /// </summary>
    public void GameReinitEx() {
        _gameReinitFlaging = true;
        _gameReinitFrameIndex = 0;
    }

    public bool IsGameReiniting()
    {
        return _gameReinitFlaging;
    }


    /// <summary>
    /// Rescales only ordinary cubes. Power, chained, ice, flower, egg, bug and pig cubes and
    /// trapped cubes keep their own scale.
    /// </summary>
    private void SetAllCubesScale(float scale) {
        foreach (GameObject cubeObj in allCubes) {
            var script = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsPowerCube() || script.IsChained() || script.IsSpreadIce()
                || script.IsFlowerCube() || script.IsEggCube() || script.IsBugCube()
                || script.IsPigCube() || script.IsFlowerCube() || script.Trapped) {
                continue;
            }
            cubeObj.transform.localScale = new Vector3(scale,scale,1);
        }

    }

    /// <summary>
    /// Gives every ordinary cube a new random type from 1 to _cubeTypeCount, since Unity's integer
    /// Random.Range excludes its upper bound. Special cubes, cases, white mines, keys and trapped
    /// cubes keep their type.
    /// </summary>
    private void ReinitCubesTypes() {
        foreach (GameObject cubeObj in allCubes) {
            var script = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (script.IsPowerCube() || script.IsChained() || script.IsCase() || script.IsWhiteMine1() || script.IsWhiteMine2()
                || script.IsWhiteMine3() || script.IsSpreadIce() || script.IsFlowerCube() || script.IsEggCube() || script.IsBugCube()
                || script.IsPigCube() || script.IsEnemyCube() || script.IsDiamondCube() || script.IsKey()
            || (StageData.GetInstance().GetStageMineNum() > 0 && StageData.GetInstance().GetCubeTypeCount() < 6 && script.GetCubeType() == 6)
                || script.Trapped) {
                continue;
            }
            int newType = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
            // On gather-egg stages type 4 is rerolled until it is something else, so a reshuffle
            // never produces that type. With _cubeTypeCount of 1 and only type 4 possible this
            // loop would not end.
            while (newType == 4 && StageManager.GetInstance().IsGatherEgg()) {
                newType = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
            }
            script.SetCubeType(newType,false);
            // Each changed cube is reported with its grid coordinates so that whatever tracks
            // types by position stays in step.
            NotifyCubeTypeChanged(script.GetCOX(),script.GetCOY(),newType,script);
        }

    }

    public void GameReinit() {
        GameReinitEx();
    }

    /// <summary>
    /// Picks three different tile types from 1 to _cubeTypeCount by rerolling duplicates. It needs
    /// at least three types, otherwise the second or third loop never stops.
    /// </summary>
    public void GenerateGatherType() {

        gatherType1 = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
        gatherType2 = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
        while (gatherType2 == gatherType1) {
            gatherType2 = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
        }
        gatherType3 = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
        while (gatherType3 == gatherType1 || gatherType3 == gatherType2) {
            gatherType3 = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
        }

    }

    /// <summary>
    /// Index 1, 2 or 3 returns the matching gather type; any other index returns 0, which no tile
    /// type uses.
    /// </summary>
    public int GetGatherType(int index) {
        if (index == 1) {
            return gatherType1;
        }
        if (index == 2) {
            return gatherType2;
        }
        if (index == 3) {
            return gatherType3;
        }
        return 0;
    }

    public void GenerateTrappedCubes() {
    }

    public bool UserPlayedThisRound { get { return _userPlayedThisRound; } }

    public bool TimeMode { get { return timeMode; } }

    public void HideAllJewels(bool hide) {
        if (hide) {
            foreach (GameObject cubeObj in allCubes) {
                cubeObj.transform.localScale = new Vector3(0,0,0);
            }
        }
        else {
            foreach (GameObject cubeObj in allCubes) {
                cubeObj.transform.localScale = new Vector3(1,1,1);
            }
        }

    }

    public bool VideoAdsBonusFlag {
        get { return _videoAdsBonusFlag; }
        set { _videoAdsBonusFlag = value; }
    }

    /// <summary>
    /// Resets one round. The order matters: stage data is reloaded before _cubeTypeCount is read
    /// from it, gather types and the diamond column are chosen after that, and
    /// ToState(GAME_STATE_INIT) comes before InitCubeData so that tiles created next follow the
    /// init rules in GenerateRandomType.
    /// </summary>
    public void GameStart() {

        if (MessageWindow.GetInstance().IsPauseWindowShow()) {
            MessageWindow.GetInstance().ClosePauseWindow();
        }
        VideoAdsBonusFlag = false;
        gameInitFinished = false;
        _userPlayedThisRound = false;
        StarNum = 0;
        pigTrainied = false;
        timeMode = true;
        // The base time limit is set by stage band: below 100 gives 300 s, below 200 gives 360 s,
        // below 250 gives 420 s, and all later stages get 480 s. The two bonuses add to it, so
        // stage 150 with both gives 360 + 120 + 300 = 780 s.
        if (UserManager.GetInstance().Stage < 100) {
            timeLimit = 300;
        }
        else if (UserManager.GetInstance().Stage < 200) {
            timeLimit = 360;
        }
        else if (UserManager.GetInstance().Stage < 250) {
            timeLimit = 420;
        }
        else {
            timeLimit = 480;
        }
        if (UserManager.GetInstance().Plus2Min) {
            timeLimit += 120;
        }
        if (UserManager.GetInstance().Plus5Min) {
            timeLimit += 300;
        }
        lastMatchTime = DateTime.Now;
        _newGameFlag = true;
        // This count by stage band is replaced a few lines below by the stage data's CubeTypeCount
        // once ReInitStageData has run.
        if (UserManager.GetInstance().Stage <= 3) {
            _cubeTypeCount = 5;
        }
        else if (UserManager.GetInstance().Stage <= 100) {
            _cubeTypeCount = 6;
        }
        else {
            _cubeTypeCount = 7;
        }

        GameView.GetInstance().Score = 0;
        totalJewels = 0;
        stage3PowerFlag = true;

        stage2PowerFlag = true;
        _currentDiamondNum = 0;
        ToState(GAME_STATE_INIT);
        // The start time is kept if a round is already in play, so a restart during play does not
        // reset the elapsed time.
        if (_gamePlaying == false) {
            _gameStartTime = DateTime.Now;
        }
        _gamePause = false;
        _pendingGameLose = false;

        _gamePlaying = true;
        _gamePendingV = false;
        StageManager.GetInstance().ReInitStageData(GameView.GetInstance().Stage);
        _cubeTypeCount = StageManager.GetInstance().CubeTypeCount;
        if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_GATHER) {
            GenerateGatherType();
        }
        if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_DIAMOND) {
            GenerateDiamondPos();
        }
        GameTopBannerView.GetInstance().UpdateMoves();
        InitViewWindow();
        GenerateGameBackground();
        SkillManager.GetInstance().InitSkill();
        InitCubeData();
        InitCubeFocus();
    }

    private void InitCubeFocus() {
    }

    /// <summary>
    /// Allocates fresh row by colum grids and lists for the round, which drops all references to
    /// the previous board's cubes.
    /// </summary>
    private void InitCubeData() {
        _data = new int[row,colum];
        _cubeData = new GameObject[row,colum];
        birthQueue = new Queue();
        fallingCubes = new ArrayList();
        allCubes = new ArrayList();
        cubesTypeReflection = new int[row,colum];
        cubesScriptReflection = new GameCube[row,colum];
        for (int r = 0;r < row;r++) {
            for (int c = 0;c < colum;c++) {
                cubesTypeReflection[r,c] = 0;
            }
        }

        // The init indices restart the frame-by-frame board fill. A pressed position of -1 means
        // no cube is held, which CheckCanMove relies on.
        _gameInitIndexX = 0;
        _gameInitIndexY = 0;
        _gameInitFrameIndex = 0;
        _pressedCubeX = -1;
        _pressedCubeY = -1;
    }

    /// <summary>
    /// Returns the previous state so a caller can restore it later.
    /// </summary>
    private int ToState(int newState) {
        int oldState = _gameState;

        _gameState = newState;

        return oldState;
    }

    private bool InState(int state) {
        return _gameState == state;
    }

    /// <summary>
    /// Places a new cube above its column before it falls. x is the centre of column yCo, so with a
    /// tileWidth of 80, column 0 sits at 40. y is row + xCo tiles up, so it starts a full board
    /// height above its target row.
    /// </summary>
    private void SetBirthPlace(GameObject obj,int xCo,int yCo) {
        obj.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth / 2f,

            (row + xCo) * tileHeight,0);
    }

    /// <summary>
    /// Reads the type from _data, returning -1 for out-of-range coordinates or an empty cell, so
    /// neighbour checks can call it at the board edges.
    /// </summary>
    private int GetCubeTypeEx(int xCo,int yCo) {
        if (xCo < 0 || xCo >= row) {
            return -1;
        }

        if (yCo < 0 || yCo >= colum) {
            return -1;
        }

        if (_cubeData[xCo,yCo] == null) {
            return -1;
        }

        return _data[xCo,yCo];
    }

    public int CurrentDiamondNum {
        get { return _currentDiamondNum; }
        set { _currentDiamondNum = value; }
    }

    /// <summary>
    /// Picks a random column for the next diamond and repeats until the top row's background at
    /// that column is mud or a blank block. If no column in that row is either, the loop never
    /// ends.
    /// </summary>
    void GenerateDiamondPos() {
        _nextDiamondPos = UnityEngine.Random.Range(0,colum);
        Debug.Log("GenerateDiamondPos  next dimaond pos=" + _nextDiamondPos);
        while (!StageManager.GetInstance().BackgroundMud(
            StageManager.GetInstance().GetToppestRow(),
            _nextDiamondPos) && !StageManager.GetInstance().BackgroundBlockBlank(
                StageManager.GetInstance().GetToppestRow(),
                _nextDiamondPos)) {
            _nextDiamondPos = UnityEngine.Random.Range(0,colum);
        }
    }

    /// <summary>
    /// Finds a type by searching allCubes for a cube at those coordinates, not by reading _data. It
    /// returns -1 when no cube is there, including outside the board, so this is a linear scan for
    /// each lookup.
    /// </summary>
    private int GetCubeTypeEx1(int xCo,int yCo) {
        foreach (GameObject cubeObj in allCubes) {
            var script = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (script.GetCOX() == xCo && script.GetCOY() == yCo) {
                return script.GetCubeType();
            }
        }
        return -1;
    }

    /// <summary>
    /// Draws a tile type from 1 to _cubeTypeCount. While the board is being filled it rerolls to
    /// avoid runs, and afterwards it may turn top-row tiles into diamonds. On egg stages the result
    /// is then mapped from 4 to the egg type 31.
    /// </summary>
    private int GenerateRandomType(int xCo,int yCo) {
        int newType = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
        if (InState(GAME_STATE_INIT))
        {
          int belowType1 = -1;
          int belowType2 = -1;
          int leftType1 = -1;
          int leftType2 = -1;
          // Cells are filled bottom-up and left to right, so only the two cells below (xCo - 1,
          // xCo - 2) and the two to the left (yCo - 1, yCo - 2) can already hold cubes.
          belowType1 = GetCubeTypeEx1(xCo - 1,yCo);
          if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG
          || StageManager.GetInstance().IsGatherEgg()) {
            // An egg (31) counts as type 4 for this check, because eggs are produced from type 4
            // and match as it.
            if (belowType1 == 31) {
              belowType1 = 4;
            }
          }
          belowType2 = GetCubeTypeEx1(xCo - 2,yCo);
          if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG
          || StageManager.GetInstance().IsGatherEgg()) {
            if (belowType2 == 31) {
              belowType2 = 4;
            }
          }
          leftType1 = GetCubeTypeEx1(xCo,yCo - 1);
          if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG
          || StageManager.GetInstance().IsGatherEgg()) {
            if (leftType1 == 31) {
              leftType1 = 4;
            }
          }
          leftType2 = GetCubeTypeEx1(xCo,yCo - 2);
          if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG
          || StageManager.GetInstance().IsGatherEgg()) {
            if (leftType2 == 31) {
              leftType2 = 4;
            }
          }
          // Rerolls only when both cells on one side already share the candidate's type. For
          // example, with types 3 and 3 below, a 3 is rerolled, while 3 and 5 below allow a 3.
          while ((newType == belowType1 && newType == belowType2) || (newType == leftType1 && newType == leftType2)) {
            newType = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
          }
        }

        if(!InState(GAME_STATE_INIT))
        {
          // After the fill, a new top-row tile on a diamond stage may become a diamond (type 100),
          // but only while the diamonds on the board plus those collected stay below the target.
          // The first diamond always appears. A second appears with chance 1 in
          // 20, and never more than two.
          if(xCo == StageManager.GetInstance().GetToppestRow()
          && StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_DIAMOND
          && _currentDiamondNum + StageManager.GetInstance().DiamondNum < StageManager.GetInstance().TargetDiamondNum)
          {
            if(_currentDiamondNum < 1)
            {
              newType = 100;
              _currentDiamondNum++;
            }
            else if(_currentDiamondNum == 1)
            {
              if(UnityEngine.Random.Range(0,20) == 1)
              {
                newType = 100;
                _currentDiamondNum++;
              }
            }
          }
        }
        // Runs after the diamond step, so a diamond (100) is never remapped. On egg and gather-egg
        // stages type 4 never leaves this method as 4, only as 31.
        if(StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG && newType == 4)
        {
          newType = 31;
        }
        if(StageManager.GetInstance().IsGatherEgg() && newType == 4)
        {
          newType = 31;
        }
        return newType;
    }

    public int GetMagicFactor() {
        return magicFactor;
    }

    /// <summary>
    /// Saves the panel's position at the start of the shake so it can be put back when the shake
    /// ends.
    /// </summary>
    public void Shake(int amount) {

        _shaking = true;
        shakeFrameIndex = 0;
        shakeAmt = amount;
        _shakeOrigPosition = _gamePanel.transform.localPosition;
    }

    /// <summary>
    /// Checks every cell in the visible window. A cell already being destroyed by an earlier match
    /// in the same scan is skipped, so it is not counted or destroyed twice. The result is true if
    /// any run was found.
    /// </summary>
    public bool CheckDisappearAll() {
        bool ret = false;
        for (int r = _currentWindowStartRow;r < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT;r++) {

            for (int c = 0;c < colum;c++) {
                if (ISDestroying(r,c)) {
                    continue;
                }
                if (CheckDisappear(r,c)) {
                    ret = true;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Measures the vertical and horizontal runs through (xCo, yCo) and destroys each run of three
    /// or more. Both branches can run for one cell when runs cross, as in an L or T shape.
    /// </summary>
    private bool CheckDisappear(int xCo,int yCo) {
        int columCount,
            rowCount;
        bool ret = false;
        GameCube cube;
        int fruitType = 0;
        int preColCount = 0;
        int preRowCount = 0;
        int topCount = 0;
        int belowCount = 0;

        if (_cubeData[xCo,yCo] == null) {
            return ret;
        }
        // Cells outside the visible window never start a match.
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) {
            return ret;
        }
        fruitType = _data[xCo,yCo];
        cube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;

        // A super bomb does not match by colour.
        if (cube.IsPowerSuperBomb()) {


            return false;
        }

        // Apart from eggs, only types 1 to 6 can match, so diamonds (100), eggs mapped elsewhere
        // and other large types are ignored.
        if (!cube.IsEggCube()) {
            if (fruitType > 6 || fruitType <= 0) {

                return false;
            }
        }

        // Counts same-type cubes downward, then upward, staying inside the window. belowCount and
        // topCount keep each side's length for the destroy loops. Example: one match below and two
        // above give rowCount 4, belowCount 1 and topCount 2.
        rowCount = 1;
        for (int r1 = xCo - 1; r1 >= _currentWindowStartRow;r1--) {
            if (IsCubeOfType(r1,yCo,_data[xCo,yCo])) {
                rowCount++;
                belowCount++;
            }
            else {
                // Setting the index past the loop bound ends the scan at the first cube of another
                // type.
                r1 = -1;
            }

        }
        for (int r1 = xCo + 1;r1 < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT;r1++) {
            if (IsCubeOfType(r1,yCo,_data[xCo,yCo])) {
                rowCount++;
                topCount++;
            }
            else {
                r1 = 100;
            }

        }


        // preColCount holds the vertical run length and preRowCount, set below, the horizontal
        // one, even though rowCount and columCount name them the other way around.
        preColCount = rowCount;
        columCount = 1;

        for (int c = yCo - 1;c >= 0;c--) {
            if (IsCubeOfType(xCo,c,_data[xCo,yCo])) {
                columCount++;
            }
            else {
                c = -1;
            }

        }
        for (int c = yCo + 1;c < colum;c++) {
            if (IsCubeOfType(xCo,c,_data[xCo,yCo])) {
                columCount++;
            }
            else {
                c = 100;
            }

        }

        preRowCount = columCount;
        // A vertical run of three or more.
        if (preColCount >= 3) {
            bool power_flag = false;
            int destruction_turn = 0;
            _lastEggScript = cube;
            // A player swap (_switching) resets magicFactor to 1 and updates the moves banner. A
            // match made by falling tiles increments magicFactor instead, so cascades build it up.
            if (_switching) {
                if (SkillManager.GetInstance().AddTypeEx(_data[xCo,yCo])) {
                    power_flag = true;
                }
                magicFactor = 1;
                MessageWindow.GetInstance().CloseTrainingBanner();
                GameTopBannerView.GetInstance().UpdateMoves();
            }
            else {
                magicFactor++;
            }
            // scoreFactor grows by the run length, so a run of 4 adds 4.
            scoreFactor += preColCount;
            if (power_flag) {
                InvokeSkillMagic(xCo,yCo,_data[xCo,yCo]);
            }
            // Destroys from the top of the counted run down to the cube above the centre, then the
            // centre, then downward. destruction_turn rises by one per cube so each gets its own
            // turn number. The comparisons use fruitType, which was read before any cube was
            // destroyed.
            for (int r1 = xCo + topCount; r1 > xCo;r1--) {
                if (IsCubeOfType(r1,yCo,fruitType)) {
                    if (power_flag && _data[xCo,yCo] != 4) {
                        InvokeSkillMagic(r1,yCo,_data[xCo,yCo]);
                    }
                    if (IsTrappedCube(r1,yCo)) {
                        StoreTrappedTargetsEx(r1,yCo);
                    }
                    DestroyCube(r1,yCo,destruction_turn++);
                }
                else {
                    r1 = 100;
                }

            }
            DestroyCube(xCo,yCo,destruction_turn++);

            // The downward destroy loop runs to row 0, not just to the window start, ending at the
            // first cube of another type.
            for (int r1 = xCo - 1; r1 >= 0;r1--) {
                if (IsCubeOfType(r1,yCo,fruitType)) {
                    if (power_flag && _data[xCo,yCo] != 4) {
                        InvokeSkillMagic(r1,yCo,_data[xCo,yCo]);
                    }
                    if (IsTrappedCube(r1,yCo)) {
                        StoreTrappedTargetsEx(r1,yCo);
                    }
                    DestroyCube(r1,yCo,destruction_turn++);
                }
                else {
                    r1 = -1;
                }

            }
            ret = true;
        }

        // A horizontal run of three or more is scored like the vertical one, but every cube in it
        // is destroyed with turn 0.
        if (preRowCount >= 3) {
            bool power_flag = false;
            _lastEggScript = cube;
            if (_switching) {
                if (SkillManager.GetInstance().AddTypeEx(_data[xCo,yCo])) {
                    power_flag = true;
                }
                magicFactor = 1;
                MessageWindow.GetInstance().CloseTrainingBanner();
                GameTopBannerView.GetInstance().UpdateMoves();
            }
            else {
                magicFactor++;
            }
            scoreFactor += preRowCount;
            // The centre cube is destroyed first, then the cubes to the left and to the right,
            // each loop ending at the first cube of another type.
            DestroyCube(xCo,yCo,0);

            for (int r1 = yCo - 1; r1 >= 0;r1--) {
                if (IsCubeOfType(xCo,r1,fruitType)) {
                    if (power_flag && _data[xCo,yCo] != 4) {
                        InvokeSkillMagic(xCo,r1,_data[xCo,yCo]);
                    }
                    if (IsTrappedCube(xCo,r1)) {
                        StoreTrappedTargetsEx(xCo,r1);
                    }
                    DestroyCube(xCo,r1,0);
                }
                else {
                    r1 = -1;
                }

            }
            for (int r1 = yCo + 1;r1 < colum;r1++) {
                if (IsCubeOfType(xCo,r1,fruitType)) {
                    if (power_flag && _data[xCo,yCo] != 4) {
                        InvokeSkillMagic(xCo,r1,_data[xCo,yCo]);
                    }
                    if (IsTrappedCube(xCo,r1)) {
                        StoreTrappedTargetsEx(xCo,r1);
                    }
                    DestroyCube(xCo,r1,0);
                }
                else {
                    r1 = 100;
                }

            }
            ret = true;
        }

        return ret;
    }

    public bool IsSuperPowerSplashing() {
        return _superPowerFlag;
    }

    /// <summary>
    /// Launches one super power piece from (x1, y1) toward the cube at (x2, y2). Nothing is created
    /// unless both rows are in the visible window, both columns are on the board and a cube exists
    /// at the target.
    /// </summary>
    void SuperPowerPieceFlyFromTo(int x1,int y1,int x2,int y2) {
        if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) {
            return;
        }
        if (x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) {
            return;
        }
        if (y1 < 0 || y1 >= colum) {
            return;
        }
        if (y2 < 0 || y2 >= colum) {
            return;
        }
        if (_cubeData[x2,y2] == null) {
            return;
        }
        GameObject piece = Instantiate(superPowerPiecePrefab);
        piece.transform.parent = _gamePanel.transform;
        piece.name = "SuperPower";
        piece.transform.localPosition = GetCubePosition(x1,y1);
        piece.transform.localScale = new Vector3(1f,1f,1f);
        //设置角度
        Vector3 offset = GetCubePosition(x1,y1) - GetCubePosition(x2,y2);
        // Atan only covers -90..90 degrees, so a negative x difference needs an extra -180 to
        // point the other way. When offset.x is 0 the division gives infinity or NaN.
        if (offset.x >= 0) {
            piece.transform.Rotate(new Vector3(0,0,1),Mathf.Atan(offset.y / offset.x) * 180 / 3.1415926f);
        }
        else {
            piece.transform.Rotate(new Vector3(0,0,1),Mathf.Atan(offset.y / offset.x) * 180 / 3.1415926f - 180);
        }
        // The piece is given its target position, the current power type and the target cube
        // object to act on.
        var pieceScript = piece.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
        pieceScript.TargetPos = GetCubePosition(x2,y2);
        pieceScript.PowerFlag = _superBombTargetPowerType;
        pieceScript.CubeObj = _cubeData[x2,y2];
    }

    /// <summary>
    /// Fires a power gem at (xCo, yCo). The type picks the effect, and tScript.FruitScore sets its
    /// score: type 1 clears the 3 by 3 square (800), type 5 clears by colour (1500), and types 3
    /// and 2 clear a column or a row (900).
    /// </summary>
    public void InvokePowerGemEx(int xCo,int yCo,int type,GameCube tScript,int cubeType = -1) {
        GameCube script;
        switch (type) {
        case 1: //  XX 
                //  XX 
                //  四方炸弹
            tScript.FruitScore = 800;
            // Covers the nine cells from xCo - 1 to xCo + 1 and yCo - 1 to yCo + 1.
            for (int r = xCo - 1; r <= xCo + 1; r++) {
                for (int c = yCo - 1; c <= yCo + 1; c++) {
                    DestroyCubeByPower(r,c);
                }
            }
            MessageWindow.GetInstance().CloseTrainingBanner();
            break;
        case 5:
            MusicManager.GetInstance().PlaySE(6,100,2);
            int powertype = UnityEngine.Random.Range(1,_cubeTypeCount + 1);
            tScript.FruitScore = 1500;
            int targetType;
            // The colour bomb takes its target type from a stored target cube when there is one.
            // Otherwise it uses its own type and records it in _superBombTargetCubeType.
            if (_superBombTargetCube != null) {
                script = _superBombTargetCube.GetComponent(typeof(GameCube)) as GameCube;
                targetType = script.GetCubeType();
            }
            else {
                targetType = tScript.GetCubeType();
                _superBombTargetCubeType = targetType;
            }

            Debug.Log("InvokePowerGemEx  enter  target type=" + (targetType));
            // Sends a piece to every cube of the target type in the visible window; pieces are
            // launched and none are destroyed directly here.
            foreach (GameObject cubeObj in allCubes) {
                script = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
                if (script != null) {
                    int currentCox = script.GetCOX();
                    int currentCoy = script.GetCOY();
                    int currenttype = script.GetCubeType();
                    if (currenttype == targetType && currentCox >= _currentWindowStartRow && currentCox < _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) {
                        SuperPowerPieceFlyFromTo(xCo,yCo,currentCox,currentCoy);
                    }
                }
            }
            // The bomb cube itself is destroyed by power only when the target type differs from
            // the passed cubeType, which is -1 by default.
            if (targetType != cubeType) {
                script = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
                script.DestroyMeByPower();
            }
            // Starts the splash phase that IsSuperPowerSplashing reports, with its frame counter
            // at zero.
            _superPowerFlag = true;
            _superPowerFrameIndex = 0;
            MessageWindow.GetInstance().CloseTrainingBanner();
            break;
        case 3:
            tScript.FruitScore = 900;
            InvokeColumPowerAt(xCo,yCo);
            break;
        case 2:
            tScript.FruitScore = 900;
            InvokeRowPowerAt(xCo,yCo);
            break;
        case 4:
            break;
        }
    }

    public int TotalJewels {
        get { return totalJewels; }
    }

    public int ScoreFactor {
        get { return scoreFactor; }
    }

    /// <summary>
    /// Shows the magic square effect at the cell and destroys the 3 by 3 block around it, all with
    /// turn 0.
    /// </summary>
    public void InvokeBombSquare(int xCo,int yCo) {
        GameObject squareEffect = Instantiate(magicSquarePrefab);
        squareEffect.transform.parent = _gamePanel.transform;
        squareEffect.transform.localScale = new Vector3(1f,1f,1f);
        squareEffect.transform.localPosition = GetCubePosition(xCo,yCo);
        for (int r = xCo - 1;r <= xCo + 1;r++) {
            for (int c = yCo - 1;c <= yCo + 1;c++) {
                DestroyCube(r,c,0);
            }
        }
    }

    public void InvokeSkillMagic(int xCo,int yCo,int type) {
    }

    /// <summary>
    /// Asks for a check of whether any swap is still possible; this sets only the request and its
    /// frame counter.
    /// </summary>
    public void NotifyGamePlayOn() {
        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Gives time back by moving the start time forward, capped at the whole seconds already
    /// played. For example, with 12.7 s elapsed, asking for 30 s adds only 12 s.
    /// </summary>
    public void AddTime(float second) {
        int elapsedSeconds;
        DateTime now = DateTime.Now;
        double elapsedMs = now.Subtract(_gameStartTime).TotalMilliseconds;

        elapsedSeconds = (int)(elapsedMs / 1000);
        if (second > elapsedSeconds) {
            second = elapsedSeconds;
        }
        _gameStartTime = _gameStartTime.AddSeconds(second);
    }

    /// <summary>
    /// A move is allowed only when a cube is held (both pressed coordinates 0 or more) and the
    /// target is its direct orthogonal neighbour. Pressed (3,4) with target (3,5) gives distance 1
    /// and is allowed; (4,5) gives 2 and is refused, and the held cell itself is refused.
    /// </summary>
    private bool CheckCanMove(int xCo,int yCo) {
        if (_pressedCubeX == xCo && _pressedCubeY == yCo) {
            return false;
        }

        if (_pressedCubeX >= 0 && _pressedCubeY >= 0 && Mathf.Abs(xCo - _pressedCubeX) + Mathf.Abs(yCo - _pressedCubeY) == 1) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Score grows with the square of the count: 4 cubes give 16 * scoreFactor *
    /// 10. If no cube matched, lastCube stays null and the text position lookup
    /// throws.
    /// </summary>
    public void DestroyByBomb(int targetType) {
        // The bomb state is cleared before clearing, whether or not any cube matches.
        bombPressed = false;

        int destTimes = 0;
        GameCube lastCube = null;
        // Scans allCubes, so cubes of the type outside the visible window are destroyed too.
        foreach (GameObject cubeObj in allCubes) {
            var script = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (script.GetCubeType() == targetType) {
                script.DestroyMe(0);

                destTimes++;
                lastCube = script;
            }
        }

        GameView.GetInstance().AddScore(destTimes * destTimes * scoreFactor * 10);
        Vector3 worldPos = GetCubePosition(lastCube.GetCOX(),lastCube.GetCOY());
        FloatingTextManager.GetInstance().DisplayTextAt(this.transform,worldPos.x,worldPos.y,
      (destTimes) * (destTimes) * (scoreFactor) * 10 + "",2.0f,0.5f);
    }

    /// <summary>
    /// Fires every shadowed line: each flagged row at that row and column yCo, and each flagged
    /// column at row xCo and that column. The shadows are then cleared.
    /// </summary>
    public void PowerShadowAt(int xCo,int yCo) {
        for (int r = 0;r < row;r++) {
            if (IsRowPower(r)) {
                InvokeRowPowerAt(r,yCo);
            }
        }

        for (int c = 0;c < colum;c++) {
            if (IsColumPower(c)) {
                InvokeColumPowerAt(xCo,c);
            }
        }
        SetAllCubePowerUnShadow();
    }

    /// <summary>
    /// Rows outside the board are never powered; in range, shadowRowFlag decides.
    /// </summary>
    private bool IsRowPower(int r) {
        if (r < 0 || r >= row) {
            return false;
        }

        return shadowRowFlag[r];
    }

    private bool IsColumPower(int c) {
        if (c < 0 || c >= colum) {
            return false;
        }

        return shadowColumFlag[c];
    }

    /// <summary>
    /// Checks only that the row index is in range; any row on the board returns true.
    /// HaveFruitInColum does the same for columns.
    /// </summary>
    private bool HaveFruitInRow(int r) {
        if (r < 0 || r >= row) {
            return false;
        }

        return true;
    }

    private bool HaveFruitInColum(int c) {
        if (c < 0 || c >= colum) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True when the cell is on the board, has a background block and its shadow block's alpha is
    /// above 0.7.
    /// </summary>
    private bool IsBackgroundShadow(int xCo,int yCo) {
        if (xCo < 0 || xCo >= row) {
            return false;
        }
        if (yCo < 0 || yCo >= colum) {
            return false;
        }
        if (_backgroundBlock[xCo,yCo] != null && _backgroundShadowBlock[xCo,yCo].alpha > 0.7f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Credits are the selected jewels plus five for each selected shadow power plus one. For
    /// example, 4 jewels and 2 shadow powers give 4 + 10 + 1 = 15. With no jewels selected the
    /// result is 0 whatever the shadow count.
    /// </summary>
    private int GetSelectedCredits() {
        if (_selectedJewels > 0) {
            return _selectedJewels + shadowPowerSelectedNum * 5 + 1;
        }
        return 0;
    }
}
