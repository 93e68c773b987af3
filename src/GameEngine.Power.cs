/*
 * Picks random target cubes for flying white jewels and fruit, peels mushroom background layers
 * one stage per power hit, spawns row and column power pieces, and sets the Covered flag on cubes.
 * Most methods read the _cubeData grid, which holds null for empty cells, and the allCubes list.
 * backgroundBlockDestroyFlag links DestroyCubeByPower to ResetBackgroundBlockFlags: after a cell
 * is downgraded, a later hit in the same round goes to the cube instead. NotifyWhiteJewelsAt
 * counts each jewel it launches with a target, and WhiteJewelsFlyFinish counts them down and calls
 * CheckDisappearAll at zero.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {
    /// <summary>
    /// Runs two passes. The first makes up to 1000 random draws inside the visible window and takes
    /// the first non-empty cell that none of the checks below rejects and whose type is below 6. If
    /// all draws fail, the second pass returns the first qualifying cube in allCubes order. On
    /// success it returns the cube's GameObject and fills xCo, yCo and targetCube. Callers should
    /// test the result or targetCube for null, because the coordinates are set on every path.
    /// </summary>
    public GameObject GetARandomJewelForWhite(out int xCo, out int yCo, out GameCube targetCube) {
        GameCube script;
        bool found;
        int i;

        found = false;
        i = 0;

        // Out parameters must be assigned on every path. The loop overwrites these values, so a
        // null result leaves the last random draw in xCo and yCo, not zero.
        xCo = yCo = 0;
        targetCube = null;

        while (i < 1000) {
            i++;

            // Integer Random.Range excludes its upper bound. With a window start of 10 and a
            // height of 9, rows 10 to 18 can be drawn, and columns run from 0 to colum - 1.
            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + CURRENT_WINDOW_HEIGHT);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null) {
                continue;
            }

            script = _cubeData[xCo, yCo].GetComponent<GameCube>();

            if (script.IsPowerCube()) {
                continue;
            }
            if (script.IsDiamondCube()) {
                continue;
            }
            if (script.IsEnemyCube()) {
                continue;
            }
            if (script.IsBugCube()) {
                continue;
            }
            if (script.IsPigCube()) {
                continue;
            }
            if (script.IsFlowerCube()) {
                continue;
            }
            if (script.IsChained()) {
                continue;
            }
            if (script.IsBlackHole()) {
                continue;
            }
            if (script.IsEggCube()) {
                continue;
            }
            if (script.Trapped) {
                continue;
            }
            if (script.IsWhiteMine1()) {
                continue;
            }
            if (script.IsWhiteMine2()) {
                continue;
            }
            if (script.IsWhiteMine3()) {
                continue;
            }
            // Only cube types below 6 can be targets. This cap is checked in both passes.
            if (script.GetCubeType() >= 6) {
                continue;
            }
            // The break leaves xCo and yCo at this accepted draw, and the else branch below
            // returns that cell.
            found = true;

            targetCube = script;
            break;
        }

        // The fallback scan uses a different filter from the random pass. It skips spread ice, but
        // it does not skip black holes, eggs or white mines.
        if (!found) {
            // This pass goes in list order, so whenever the random pass fails, the same earliest
            // qualifying cube is chosen every time.
            foreach (GameObject cubeObj in allCubes) {
                script = cubeObj.GetComponent<GameCube>();

                if (script.IsPowerCube()) {
                    continue;
                }
                if (script.IsDiamondCube()) {
                    continue;
                }
                if (script.IsEnemyCube()) {
                    continue;
                }
                if (script.IsBugCube()) {
                    continue;
                }
                if (script.IsPigCube()) {
                    continue;
                }
                if (script.IsFlowerCube()) {
                    continue;
                }
                if (script.IsChained()) {
                    continue;
                }
                if (script.IsSpreadIce()) {
                    continue;
                }
                if (script.Trapped) {
                    continue;
                }
                if (script.GetCubeType() >= 6) {
                    continue;
                }

                // Here the coordinates come from the cube itself, not from a draw, so they match
                // the returned object.
                xCo = script.GetCOX();
                yCo = script.GetCOY();
                targetCube = script;
                return cubeObj;
            }
        }
        else {
            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Uses the same two passes as GetARandomJewelForWhite, with a different filter. There is no
    /// type cap here, and black holes and white mines are not checked. The random pass rejects
    /// spread ice and eggs; the fallback pass rejects spread ice but not eggs. Only the GameObject
    /// and its coordinates come back; no GameCube is returned.
    /// </summary>
    public GameObject GetARandomFruit(out int xCo, out int yCo) {
        GameCube script;
        bool found;
        int i;
        found = false;
        i = 0;

        xCo = yCo = 0;

        while (i < 1000) {
            i++;

            // The draw covers the same window rows and all columns, with exclusive upper bounds,
            // as in the jewel search.
            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + CURRENT_WINDOW_HEIGHT);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null) {
                continue;
            }

            script = _cubeData[xCo, yCo].GetComponent<GameCube>();

            if (script.IsPowerCube()) {
                continue;
            }
            if (script.IsDiamondCube()) {
                continue;
            }
            if (script.IsEnemyCube()) {
                continue;
            }
            if (script.IsBugCube()) {
                continue;
            }
            if (script.IsPigCube()) {
                continue;
            }
            if (script.IsFlowerCube()) {
                continue;
            }
            if (script.IsChained()) {
                continue;
            }
            if (script.IsSpreadIce()) {
                continue;
            }
            if (script.IsEggCube()) {
                continue;
            }
            if (script.Trapped) {
                continue;
            }
            // found makes the else branch return _cubeData at the accepted draw, which still holds
            // a cube because the null check passed.
            found = true;
            break;
        }

        if (!found) {
            foreach (GameObject cubeObj in allCubes) {
                script = cubeObj.GetComponent<GameCube>();

                if (script.IsPowerCube()) {
                    continue;
                }
                if (script.IsDiamondCube()) {
                    continue;
                }
                if (script.IsEnemyCube()) {
                    continue;
                }
                if (script.IsBugCube()) {
                    continue;
                }
                if (script.IsPigCube()) {
                    continue;
                }
                if (script.IsFlowerCube()) {
                    continue;
                }
                if (script.IsChained()) {
                    continue;
                }
                if (script.IsSpreadIce()) {
                    continue;
                }
                if (script.Trapped) {
                    continue;
                }

                xCo = script.GetCOX();
                yCo = script.GetCOY();
                return cubeObj;
            }
        }
        else {
            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Arms splash mode from step 0. The step limit is read once, from the stage's move count at
    /// the time of this call.
    /// </summary>
    public void NotifySplashTimeStart() {
        _splashTime = true;
        _splashTimeIndex = 0;
        _splashMaxStep = StageManager.GetInstance().StageMoves;
    }

    /// <summary>
    /// Starts a new round for power hits. Clearing every cell's flag lets DestroyCubeByPower
    /// downgrade each background block again. On every cube it also sets PowerFruitsLiveOneStepFlag
    /// to true and HaveDestroyedByPower to false. The two loops over allCubes give the same result
    /// as one loop setting both fields.
    /// </summary>
    private void ResetBackgroundBlockFlags() {
        int i;
        int j;

        for (i = 0; i < row; i++) {
            for (j = 0; j < colum; j++) {
                // Only cells below row and colum are cleared. Window-limited hits in
                // DestroyCubeByPower stay inside these bounds.
                backgroundBlockDestroyFlag[i, j] = false;
            }
        }

        GameCube script;

        foreach (GameObject cubeObj in allCubes) {
            script = cubeObj.GetComponent<GameCube>();

            script.PowerFruitsLiveOneStepFlag = true;
        }

        foreach (GameObject cubeObj in allCubes) {
            script = cubeObj.GetComponent<GameCube>();

            script.HaveDestroyedByPower = false;
        }
    }

    /// <summary>
    /// Applies one power hit to a cell. Hits outside the visible window rows, or outside columns 0
    /// to colum - 1, are ignored. The branches peel mushroom layers in a fixed order: stage 2
    /// becomes stage 1, stage 1 becomes the plain mushroom, and the plain mushroom becomes a blank
    /// or mud background. Each of these has a plain variant and three mud variants. Each matching
    /// branch returns, so a hit that peels a layer leaves the cube on that cell alone.
    /// </summary>
    public void DestroyCubeByPower(int xCo, int yCo) {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + CURRENT_WINDOW_HEIGHT) {
            return;
        }
        if (yCo < 0 || yCo >= colum) {
            return;
        }

        // The flag check in every branch means a cell peels at most one layer between resets. For
        // example, a row blast and a column blast crossing (4,2) in one round downgrade it once.
        // Because the flag fails every background branch, the second hit falls through to the
        // cube.
        if (StageManager.GetInstance().BackgroundBlockMushroom2(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundBlockMushroom1(xCo, yCo);

            // Alpha is forced to 1 and MarkAsChanged is called so that NGUI redraws the sprite
            // with its new name.
            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "CubeMushroom1";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            MusicManager.GetInstance().PlaySE(21, 100, 2);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroom2Mud(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundBlankMushroom1Mud(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "CubeMushroom1Mud";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            MusicManager.GetInstance().PlaySE(21, 100, 2);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroom2Mud1(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundBlankMushroom1Mud1(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "CubeMushroom1Mud1";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            MusicManager.GetInstance().PlaySE(21, 100, 2);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroom2Mud2(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundBlankMushroom1Mud2(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "CubeMushroom1Mud2";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            MusicManager.GetInstance().PlaySE(21, 100, 2);
            return;
        }

        // Stage-1 layers become the plain mushroom sprites. The plain variant records its new
        // state through SetBackgroundWall1, while the mud variants use the matching Mushroom
        // setters.
        if (StageManager.GetInstance().BackgroundBlockMushroom1(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundWall1(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "CubeMushroom";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();
            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            MusicManager.GetInstance().PlaySE(21, 100, 2);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroom1Mud(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundBlankMushroomMud(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "CubeMushroomMud";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();
            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            MusicManager.GetInstance().PlaySE(21, 100, 2);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroom1Mud1(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundBlankMushroomMud1(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "CubeMushroomMud1";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();
            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            MusicManager.GetInstance().PlaySE(21, 100, 2);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroom1Mud2(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundBlankMushroomMud2(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "CubeMushroomMud2";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            MusicManager.GetInstance().PlaySE(21, 100, 2);
            return;
        }

        // Removing the last mushroom layer also reports the cell through NotifyWallDestroyed,
        // passing the same coordinates as both pairs. The earlier branches do not make this call.
        if (StageManager.GetInstance().BackgroundBlockMushroom(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "cubeBackground";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            MusicManager.GetInstance().PlaySE(21, 100, 2);
            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            NotifyWallDestroyed(xCo, yCo, xCo, yCo);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroomMud(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundMud(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "FruitBgMud1";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            MusicManager.GetInstance().PlaySE(21, 100, 2);
            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            NotifyWallDestroyed(xCo, yCo, xCo, yCo);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroomMud1(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "FruitBgMud2";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            MusicManager.GetInstance().PlaySE(21, 100, 2);
            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            NotifyWallDestroyed(xCo, yCo, xCo, yCo);
            return;
        }
        if (StageManager.GetInstance().BackgroundBlankMushroomMud2(xCo, yCo) && backgroundBlockDestroyFlag[xCo, yCo] == false) {
            backgroundBlockDestroyFlag[xCo, yCo] = true;
            StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);

            UISprite backgroundSprite = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
            backgroundSprite.spriteName = "FruitBgMud3";
            backgroundSprite.alpha = 1.0F;
            backgroundSprite.MarkAsChanged();

            MusicManager.GetInstance().PlaySE(21, 100, 2);
            PlayMushroomDowngradeEffect(backgroundSprite.transform.position);
            NotifyWallDestroyed(xCo, yCo, xCo, yCo);
            return;
        }
        // A cube is destroyed only when its reflected type is non-negative, a script is recorded,
        // and it is not already being destroyed. This keeps overlapping hits from destroying it
        // twice.
        if (cubesTypeReflection[xCo, yCo] >= 0) {
            if (cubesScriptReflection[xCo, yCo] != null) {
                if (cubesScriptReflection[xCo, yCo].IsDestroying() == false) {
                    cubesScriptReflection[xCo, yCo].DestroyMeByPower();
                }
            }
        }
    }

    /// <summary>
    /// Bounds are checked against the whole board, not the visible window as in DestroyCubeByPower.
    /// The gold state is always written to StageManager. The sprite name changes only in SJQMode,
    /// but the sprite is marked for redraw either way.
    /// </summary>
    public void NotifyBackgroundGolden(int xCo, int yCo, GameCube tScript) {
        if (xCo < 0 || xCo >= row) {
            return;
        }
        if (yCo < 0 || yCo >= colum) {
            return;
        }

        StageManager.GetInstance().SetBackgroundGold(xCo, yCo);

        if (_backgroundTileBlockSprite[xCo, yCo] != null) {
            if (SJQMode) {
                _backgroundTileBlockSprite[xCo, yCo].spriteName = "FruitBg1";
            }
            _backgroundTileBlockSprite[xCo, yCo].MarkAsChanged();
        }
    }

    /// <summary>
    /// Keeps _data and the reflection arrays in step. The local type grid is written first, then
    /// NotifyCubeTypeChangeReflection receives the same type and script. Off-board coordinates
    /// change neither.
    /// </summary>
    public void NotifyCubeTypeChanged(int xCo, int yCo, int cubeType, GameCube tScript) {
        if (xCo < 0 || xCo >= row) {
            return;
        }
        if (yCo < 0 || yCo >= colum) {
            return;
        }

        _data[xCo, yCo] = cubeType;
        NotifyCubeTypeChangeReflection(xCo, yCo, cubeType, tScript);
    }

    /// <summary>
    /// Fires the pending power marker placed by MoveCubePowerTo; nothing happens without a marker.
    /// Power 1 fires a single line: a row when _cubePower1Direction is 0, otherwise a column. Power
    /// 2 fires a cross. Power 3 fires a cross at the marker plus a cross at one diagonal neighbour.
    /// Power 4 fires crosses at three cells along the down-right diagonal.
    /// </summary>
    private void NotifyCubePowerInvoked() {
        if (cubePowerObj != null) {
            switch (_cubePower) {
            case 1:
                if (_cubePower1Direction == 0) {
                    InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                }
                else {
                    InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                }
                break;
            case 2:
                InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                break;
            case 3:
                InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                // The neighbour goes toward the board interior on any axis at 0: -1 on an axis
                // above 0, +1 on an axis at 0. For example, a marker at (0,3) adds a cross at
                // (1,2), and one at (5,0) adds a cross at (4,1).
                if (_cubePowerX > 0) {
                    if (_cubePowerY > 0) {
                        InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                        InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                    }
                    else {
                        InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY + 1);
                        InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY + 1);
                    }
                }
                else {
                    if (_cubePowerY > 0) {
                        InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY - 1);
                        InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY - 1);
                    }
                    else {
                        InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                        InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                    }
                }
                break;
            case 4:
                InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                break;
            }

            // The marker is destroyed and its reference cleared, so the next MoveCubePowerTo
            // creates a fresh one.
            Destroy(this.cubePowerObj);
            cubePowerObj = null;

            // The new value is 0 or 1. MoveCubePowerTo reads it only when creating a marker, so
            // the next power-1 marker is rotated to match the line it will fire.
            _cubePower1Direction = UnityEngine.Random.Range(0, 2);

            MusicManager.GetInstance().PlaySE(11, 100, 2);
        }
    }

    public int FlyEggNumber {
        get {
            return _flyEggNumber;
        }

        set {
            _flyEggNumber = value;
        }
    }

    /// <summary>
    /// The counter is only read here. Other code changes it through FlyEggNumber, and any value
    /// above zero counts as an egg in flight.
    /// </summary>
    public bool HaveEggFlying() {
        return (_flyEggNumber > 0);
    }

    public bool HavePowerFlying() {
        return false;
    }

    /// <summary>
    /// Spawns two pieces at the cell under _powerPanel. One is unrotated with direction 3; the
    /// other is turned 180 degrees with direction 4, so they head opposite ways along the row.
    /// Scale is reset after parenting because setting transform.parent keeps the world transform,
    /// which changes the local scale. Every piece gets the name powerTag.
    /// </summary>
    private void InvokeRowPowerAt(int xCo, int yCo) {
        GameObject powerObj;
        CubePowerPieceScript script;

        powerObj = Instantiate(cubePowerPiecePrefab);
        powerObj.transform.parent = _powerPanel.transform;
        powerObj.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
        powerObj.transform.localPosition = GetCubePosition(xCo, yCo);

        script = powerObj.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        script.SetDirection(3);

        powerObj.name = "powerTag";

        powerObj = Instantiate(cubePowerPiecePrefab);
        powerObj.transform.parent = _powerPanel.transform;
        powerObj.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
        powerObj.transform.localPosition = GetCubePosition(xCo, yCo);
        powerObj.transform.Rotate(new Vector3(0.0F, 0.0F, 1.0F), 180.0F);

        script = powerObj.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        script.SetDirection(4);

        powerObj.name = "powerTag";
    }

    /// <summary>
    /// Matches the row version, but the pieces are turned 90 degrees with direction 1 and 270
    /// degrees with direction 2, so they run both ways along the column.
    /// </summary>
    private void InvokeColumPowerAt(int xCo, int yCo) {
        GameObject powerObj;
        CubePowerPieceScript script;

        powerObj = Instantiate(cubePowerPiecePrefab);
        powerObj.transform.parent = _powerPanel.transform;
        powerObj.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
        powerObj.transform.localPosition = GetCubePosition(xCo, yCo);
        powerObj.transform.Rotate(new Vector3(0.0F, 0.0F, 1.0F), 90.0F);

        script = powerObj.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        script.SetDirection(1);

        powerObj.name = "powerTag";

        powerObj = Instantiate(cubePowerPiecePrefab);
        powerObj.transform.parent = _powerPanel.transform;
        powerObj.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
        powerObj.transform.localPosition = GetCubePosition(xCo, yCo);
        powerObj.transform.Rotate(new Vector3(0.0F, 0.0F, 1.0F), 270.0F);

        script = powerObj.GetComponent(typeof(CubePowerPieceScript)) as CubePowerPieceScript;
        script.SetDirection(2);

        powerObj.name = "powerTag";
    }

    /// <summary>
    /// Stays true while any launched jewel has not yet reported through WhiteJewelsFlyFinish.
    /// </summary>
    public bool WhiteJewelsFlying {
        get {
            return (_whiteJewelsFlying > 0);
        }
    }

    /// <summary>
    /// Each landing jewel decrements the count. CheckDisappearAll runs only when it reaches zero or
    /// below, so the board resolves once, after the last jewel.
    /// </summary>
    public void WhiteJewelsFlyFinish() {
        _whiteJewelsFlying--;

        if (_whiteJewelsFlying <= 0) {

            CheckDisappearAll();
        }
    }

    /// <summary>
    /// Launches three jewels from the cell, and each one picks its target on its own. Two jewels
    /// can pick the same cube, for instance when both fall back to the first qualifying cube in
    /// allCubes. Only jewels that get a target are counted. If 2 of 3 find one, the count rises by
    /// 2, and the third is destroyed at once.
    /// </summary>
    public void NotifyWhiteJewelsAt(int xCo, int yCo) {
        GameObject jewelObj;
        WhiteJewelsFlyingScript script;
        GameCube targetCube;
        int targetXCo;
        int targetYCo;

        for (int i = 0; i < 3; i++) { // three flys
            jewelObj = Instantiate(whiteJewelsFlyPrefab);
            jewelObj.transform.parent = _gamePanel.transform;
            jewelObj.transform.localPosition = GetCubePosition(xCo, yCo);
            script = jewelObj.GetComponent(typeof(WhiteJewelsFlyingScript)) as WhiteJewelsFlyingScript;

            GetARandomJewelForWhite(out targetXCo, out targetYCo, out targetCube);

            // A jewel with no target is removed and never counted, so no WhiteJewelsFlyFinish call
            // is expected for it.
            if (targetCube == null) {
                Destroy(jewelObj);
            }
            else {
                script.SetTarget(targetXCo, targetYCo, targetCube);

                _whiteJewelsFlying++;
            }
        }
    }

    /// <summary>
    /// Creates the marker only on the first call. The power-1 rotation is therefore applied only at
    /// creation, and later moves keep whatever rotation the marker had. The sprite name is power
    /// followed by power - 1: power 1 gives power0 and power 4 gives power3. The stored power and
    /// cell are what NotifyCubePowerInvoked fires.
    /// </summary>
    private void MoveCubePowerTo(int xCo, int yCo, int power) {

        if (cubePowerObj == null) {
            cubePowerObj = Instantiate(cubePowerPrefab);

            if (power == 1) {
                if (_cubePower1Direction != 0) {
                    cubePowerObj.transform.Rotate(new Vector3(0.0F, 0.0F, 1.0F), 90.0F);
                }
            }

            cubePowerObj.transform.parent = _powerPanel.transform;

            UISprite sprite = cubePowerObj.GetComponent(typeof(UISprite)) as UISprite;
            sprite.MakePixelPerfect();
        }

        UISprite tSprite = cubePowerObj.GetComponent(typeof(UISprite)) as UISprite;
        tSprite.spriteName = "power" + (power - 1).ToString();

        cubePowerObj.transform.localPosition = GetCubePosition(xCo, yCo);

        _cubePower = power;
        _cubePowerX = xCo;
        _cubePowerY = yCo;
    }

    private void NotifyCubeSelected(int xCo, int yCo) {
    }

    private void NotifyCubeDeselected(int xCo, int yCo) {
    }

    /// <summary>
    /// Covers every cube, then clears Covered on the listed cells. For {2,3,4,5}, cells (2,3) and
    /// (4,5) stay uncovered. Every index must lie within _cubeData's bounds, because none is
    /// checked.
    /// </summary>
    public void CoverCubesExceptPos(int[] positions) {
        GameCube script;
        int i;

        foreach (GameObject cubeObj in allCubes) {
            script = cubeObj.GetComponent<GameCube>();

            script.Covered = true;
        }

        // positions holds flat (x, y) pairs. A trailing odd element is ignored, and empty cells are
        // skipped.
        for (i = 0; i < positions.Length - 1; i += 2) {
            if (_cubeData[positions[i], positions[i + 1]] == null) {
                continue;
            }

            script = _cubeData[positions[i], positions[i + 1]].GetComponent<GameCube>();
            script.Covered = false;
        }
    }

    /// <summary>
    /// Cubes of the given type are skipped, not set to false. A matching cube that was already
    /// covered therefore stays covered.
    /// </summary>
    public void CoverCubesExceptType(int cubeType) {
        GameCube script;

        foreach (GameObject cubeObj in allCubes) {
            script = cubeObj.GetComponent<GameCube>();

            if (script.GetCubeType() == cubeType) {
                continue;
            }

            script.Covered = true;
        }
    }

    public void UnCoverAllCubes() {
        GameCube script;

        foreach (GameObject cubeObj in allCubes) {
            script = cubeObj.GetComponent<GameCube>();

            script.Covered = false;
        }
    }

    public void CoverAllCubes() {
        GameCube script;

        foreach (GameObject cubeObj in allCubes) {
            script = cubeObj.GetComponent<GameCube>();

            script.Covered = true;
        }
    }

    /// <summary>
    /// Clears Covered on every cube in allCubes whose coordinates match, not only the first one
    /// found.
    /// </summary>
    public void CoverCube(int xCo, int yCo) {
        GameCube script;

        foreach (GameObject cubeObj in allCubes) {
            script = cubeObj.GetComponent<GameCube>();

            if (script.GetCOX() == xCo && script.GetCOY() == yCo) {
                script.Covered = false;
            }
        }
    }

    /// <summary>
    /// Sets Covered on every cube whose coordinates match. It uses the same full scan of allCubes
    /// as CoverCube.
    /// </summary>
    public void UnCoverCube(int xCo, int yCo) {
        GameCube script;

        foreach (GameObject cubeObj in allCubes) {
            script = cubeObj.GetComponent<GameCube>();

            if (script.GetCOX() == xCo && script.GetCOY() == yCo) {
                script.Covered = true;
            }
        }
    }

    /// <summary>
    /// Returns the shared _instance field as it is; this method does not set it.
    /// </summary>
    public static GameEngine GetInstance() {
        return _instance;
    }

    public bool GameTimePlaying() {
        return _gamePlaying;
    }

    /// <summary>
    /// When nothing is moving, the next training step runs at once. Otherwise the pending flag is
    /// set and its frame counter restarts from 0, leaving the step for a later check to pick up.
    /// </summary>
    public void CheckTrainingPending() {
        if (HaveMovingCubes() == false) {
            MessageWindow.GetInstance().CheckNextTrainingStep();
            return;
        }

        _checkTraningPending = true;
        _checkTraningPendingFrameIndex = 0;
    }

    public bool GamePendingEnd() {
        return (_pendingGameLose || _pendingGameVictory);
    }

    /// <summary>
    /// Ignored while an end is already pending, while gather bullets are flying, or while cubes are
    /// moving, so callers must call again once the board settles. When accepted, the loss analytics
    /// event is logged once.
    /// </summary>
    public void GameLosePending() {
        if (_pendingGameLose || _pendingGameVictory) {
            return;
        }
        if (HaveGatherBulletFlying()) {
            return;
        }
        if (HaveMovingCubes()) {
            return;
        }

        _pendingFrameCount = 1;
        _pendingGameLose = true;

        FireBaseManager.GetInstance().AnalyticsLevelFail(UserManager.GetInstance().Stage);
    }

    /// <summary>
    /// A pending loss is turned into a victory and returns early. In that case the frame count,
    /// _gamePendingV, the time bonus and the finish analytics are all skipped. Otherwise a victory
    /// is recorded only once.
    /// </summary>
    public void GameVictoryPending() {
        System.DateTime currentTime;

        if (_pendingGameLose) {
            _pendingGameLose = false;
            _pendingGameVictory = true;

            return;
        }
        // After the branch above, _pendingGameLose is false here, so this check only blocks a
        // repeated victory.
        if (_pendingGameLose || _pendingGameVictory) {
            return;
        }

        _pendingFrameCount = 1;
        _pendingGameVictory = true;

        _gamePendingV = true;
        // The time is measured on the wall clock from _gameStartTime, so it includes any time
        // spent paused.
        currentTime = System.DateTime.Now;
        // The value is in milliseconds; it is divided by 1000 below. Example:
        // 95,400 ms gives 95 whole seconds, so with timeLimit 120 the bonus is 25. It is negative
        // once the limit has passed.
        double usedMilliseconds = currentTime.Subtract(_gameStartTime).TotalMilliseconds; // used ms
        this._timeBonusValue = this.timeLimit - (int)(usedMilliseconds / 1000.0);

        FireBaseManager.GetInstance().AnalyticsLevelFinish(UserManager.GetInstance().Stage);
    }

    /// <summary>
    /// Recurses until it draws a cube that is not an enemy, egg, pig, bug, flower or chained cube
    /// (spread ice counts as allowed even when chained) and whose row is within
    /// [_currentWindowStartRow, row). Like the random passes above it gives up after 1000 draws,
    /// and returns null then or when allCubes is empty.
    /// </summary>
    private GameObject GetARandomFruitR(int tries = 1000) {
        GameCube script;

        if (allCubes.Count == 0 || tries <= 0) {
            return null;
        }
        int r = UnityEngine.Random.Range(0, allCubes.Count);

        script = ((allCubes[r] as GameObject).GetComponent(typeof(GameCube)) as GameCube);
        if (script.IsEnemyCube() || script.IsEggCube() || script.IsPigCube() || script.IsBugCube() || (script.IsChained() && !script.IsSpreadIce()) || script.IsFlowerCube()) {
            // Each rejected draw adds a stack frame. A board with no eligible cube recurses up to
            // 1000 calls deep before returning null.
            return GetARandomFruitR(tries - 1);
        }
        else if (script.GetCOX() >= row || script.GetCOX() < _currentWindowStartRow) {
            return GetARandomFruitR(tries - 1);
        }
        else {
            return allCubes[r] as GameObject;
        }
    }
}
