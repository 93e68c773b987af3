/*
 * Runs the board's reaction to player drags and to cubes coming to rest, and searches for a move
 * the player can still make so it can be shown as a hint. A drag enters through NotifyCubeDragged,
 * which either slides a cube into an empty cell or starts a swap and sets _userDragFlag. Each
 * landing then reaches CubeAtPosition, which waits for both swapped cells, keeps the swap if
 * either cell matched (spending a move only for a user drag) or calls ReSwitch otherwise. Once
 * HaveMovingCubes reports a still board, CubeAtPosition runs the settle steps in a fixed order.
 * CheckIfCanSwitch then trial-swaps types in _data to find a move, stores it through StoreHint for
 * ShowHint and ShowHintEx, or triggers GameReinit when none exists. All of this shares _data (cell
 * types), _cubeData (cube objects), the 9-row window starting at _currentWindowStartRow, and the
 * switching and hint fields.
 */
using System;
using Firebase.Analytics;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Called as a cube finishes moving into (xCo, yCo). It either drops the cube further down its
    /// column, or records it in _data and _cubeData and then advances swap bookkeeping and, once
    /// nothing moves, the settle sequence. Lower x is the falling direction: drops are counted
    /// downward toward _currentWindowStartRow.
    /// </summary>
    public void CubeAtPosition(int xCo, int yCo, int type, GameObject cube)
    {
        // Type 26 is only recorded and queues the deferred switch check. It skips the speed
        // update, the drop test, swap bookkeeping and RemoveFalling.
        if (type == 26)
        {
            _data[xCo, yCo] = type;
            _cubeData[xCo, yCo] = cube;
            _pendingCheckIfCanSwitch = true;
            _pendingCheckFrameIndex = 0;
            return;
        }

        // Each landing raises speedFactor by SPEED_FACTOR_ACC, clamped at SPEED_MAX.
        speedFactor += SPEED_FACTOR_ACC;
        if (speedFactor > SPEED_MAX)
        {
            speedFactor = SPEED_MAX;
        }

        if (gameInitFinished)
        {
            // A cube that already completes a run of three here stays put instead of falling
            // further, so its match is kept.
            var completesLine = CheckIfCanWitchSingleEx(xCo, yCo, type, cube);
            // Requiring xCo > _currentWindowStartRow guarantees the cell below, xCo - 1, is inside
            // the window before it is indexed.
            if (xCo > _currentWindowStartRow)
            {
                if (!completesLine && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
                    !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo - 1, yCo) &&
                    !this.IsCubeBug(xCo - 1, yCo) &&
                    !StageManager.GetInstance().BackgroundBlockChain(xCo - 1, yCo) &&
                    !StageManager.GetInstance().BackgroundBlockDChain(xCo - 1, yCo) &&
                    !this.HaveCubeWithTarget(xCo - 1, yCo))
                {
                    if (this._data[xCo - 1, yCo] == 0)
                    {
                        // n counts consecutive empty, unblocked cells going down from xCo - 1,
                        // stopping at the first occupied or blocked cell or at the window's first
                        // row. Example: window start 2, xCo 5, rows 4 and 3 empty, row 2 a wall,
                        // gives n = 2.
                        var n = 0;
                        for (var j = xCo - 1; j >= _currentWindowStartRow; j--)
                        {
                            if (this._data[j, yCo] == 0 &&
                                !StageManager.GetInstance().BackgroundBlockWall(j, yCo) &&
                                !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(j, yCo) &&
                                !this.IsCubeBug(j, yCo) &&
                                !StageManager.GetInstance().BackgroundBlockChain(j, yCo) &&
                                !StageManager.GetInstance().BackgroundBlockDChain(j, yCo) &&
                                !this.HaveCubeWithTarget(j, yCo))
                            {
                                n++;
                            }
                            else
                            {
                                break;
                            }
                        }

                        // The cube's FallNLevel animates the drop, while the engine's FallNLevel
                        // moves grid state after the source cell is zeroed. The method returns
                        // before the cube is recorded at (xCo, yCo).
                        var gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
                        gameCube.FallNLevel(n);
                        this._data[xCo, yCo] = 0;

                        this.FallNLevel(xCo, yCo, n);
                        return;
                    }
                }
            }
        }

        this._data[xCo, yCo] = type;
        // A blank-without-fruit background under the landed cube is converted through
        // SetBackgroundBlank.
        if (StageManager.GetInstance().BackgroundBlockBlankNoFruit(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
        }

        this._cubeData[xCo, yCo] = cube;

        var landedCube = this._cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        // A cube of type 100 landing in row 0 is flagged with PendingDiamondGather.
        if (type == 100 && xCo == 0)
        {
            landedCube = (this._cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
            landedCube.PendingDiamondGather();
        }

        // During a swap, landings at either swapped cell increment _switchingCount, and the match
        // test runs once it reaches 2.
        if (this._switching && ((xCo == this._switchingCube1X && yCo == this._switchingCube1Y) ||
                                (xCo == this._switchingCube2X && yCo == this._switchingCube2Y)))
        {
            this._switchingCount++;
            if (this._switchingCount >= 2)
            {
                this._iceDestroyed = false;
                // Both cells are tested into separate variables before being combined, so each
                // gets its own CheckDisappear call rather than the second being short-circuited.
                var firstMatched = CheckDisappear(this._switchingCube1X, this._switchingCube1Y);
                var secondMatched = CheckDisappear(this._switchingCube2X, this._switchingCube2Y);
                if (firstMatched || secondMatched)
                {
                    this._switchingPass = true;
                    // _userDragFlag comes from NotifyCubeDragged. Clearing it here means a move is
                    // spent and the combo advanced once per player swap, and only when that swap
                    // produced a match.
                    if (this._userDragFlag)
                    {
                        this._userDragFlag = false;
                        StageManager.GetInstance().StageMoves -= 1;
                        ComboManager.GetInstance().Action();
                        this._bugDestroyed = false;
                        this._checkFruitsMovingFlag = true;
                    }
                }

                // Without _switchingPass the pair is sent back through ReSwitch; with it,
                // switching simply ends.
                if (this._switchingPass)
                {
                    this._switching = false;
                }
                else
                {
                    ReSwitch();
                }
            }
        }
        else if (xCo == this.moveBlankCubeX && yCo == this.moveBlankCubeY)
        {
            // moveBlankCubeX/Y mark a cube that NotifyCubeDragged slid into an empty cell. The
            // marker returns to -1 once that cube's landing produces a match.
            if (CheckDisappear(this.moveBlankCubeX, this.moveBlankCubeY))
            {
                this.moveBlankCubeX = -1;
                this.moveBlankCubeY = -1;
            }
        }

        RemoveFalling(cube);

        // The settle sequence runs only when no cube is moving, destroying or falling and no
        // destroy or reinit is in progress. Each early return below skips every later step,
        // including the switch check at the end.
        if (!HaveMovingCubes())
        {
            this._switching = false;
            MessageWindow.GetInstance().CheckNextTrainingStepForStage4();
            SyncCubeDatas();
            ResetBackgroundBlockFlags();
            // New matches found on the settled board end this pass before window movement, slides
            // or win and loss checks run.
            if (CheckDisappearAll())
            {
                return;
            }

            CheckViewWindowMoving();
            if (CheckEmptyCubeSlide())
            {
                return;
            }

            // The fruit-move check is deferred through _pendingCheckFruitsMoveFlag with its frame
            // counter reset to 0.
            if (this._checkFruitsMovingFlag)
            {
                this._pendingCheckFruitsMoveFlag = true;
                this._pendingCheckFruitsFrameIndex = 0;
            }

            // Victory is tested before loss, so when CheckVictory and CheckLose are both true the
            // stage counts as won.
            if (StageManager.GetInstance().CheckVictory())
            {
                GameVictoryPending();
                return;
            }

            if (StageManager.GetInstance().CheckLose())
            {
                GameLosePending();
                return;
            }

            // lastMatchTime is refreshed only after a settle that found no further matches, slides
            // or result.
            this.lastMatchTime = DateTime.Now;
        }

        // A board with no available move is rebuilt through GameReinit. CheckIfCanSwitch returns
        // true while anything is busy, so this can fire only on a settled board.
        if (!CheckIfCanSwitch())
        {
            Debug.Log("There is no swich you can do. Should restart this game!!!");
            GameReinit();
        }

        // Queues the deferred switch check with its frame counter reset to 0.
        this._pendingCheckIfCanSwitch = true;
        this._pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Reports whether a cube of the given type at (xCo, yCo) makes a run of at least three along
    /// either axis, counting contiguous matching cells on both sides. The x walk is bounded by the
    /// 9-row window and the y walk by 0..colum-1. Unlike CheckIfCanWitchSingle, it makes no
    /// exclusions for special cubes.
    /// </summary>
    private bool CheckIfCanWitchSingleEx(int xCo, int yCo, int type, GameObject cube)
    {
        var inLine = false;
        if (xCo < this._currentWindowStartRow || xCo >= this._currentWindowStartRow + 9)
        {
            return inLine;
        }

        if (yCo < 0 || yCo >= this.colum)
        {
            return inLine;
        }

        // runLength starts at 1 for the cell itself. Example: x-1 and x-2 match, x-3 and x+1 do
        // not, giving 3, which counts as a line.
        var runLength = 1;
        var i = xCo - 1;
        while (i >= this._currentWindowStartRow)
        {
            if (this.IsCubeOfType(i, yCo, type))
            {
                runLength++;
            }
            else
            {
                // Setting i to -1 drops it below the loop bound, so the walk stops at the first
                // cell that doesn't match.
                i = -1;
            }

            i--;
        }

        i = xCo + 1;

        while (i < this._currentWindowStartRow + 9)
        {
            if (this.IsCubeOfType(i, yCo, type))
            {
                runLength++;
            }
            else
            {
                // The forward walk uses 100 as its stop value in the same way.
                i = 100;
            }

            i++;
        }

        if (runLength >= 3)
        {
            inLine = true;
        }

        // The y axis is counted afresh from 1 and the two axes are never added together, so an L
        // or T shape needs three in a single axis.
        runLength = 1;
        i = yCo - 1;
        while (i >= 0)
        {
            if (this.IsCubeOfType(xCo, i, type))
            {
                runLength++;
            }
            else
            {
                i = -1;
            }

            i--;
        }

        i = yCo + 1;
        while (i < colum)
        {
            if (this.IsCubeOfType(xCo, i, type))
            {
                runLength++;
            }
            else
            {
                i = 100;
            }

            i++;
        }

        if (runLength >= 3)
        {
            inLine = true;
        }

        return inLine;
    }

    /// <summary>
    /// Same run test as CheckIfCanWitchSingleEx, but it first rejects cells whose cube can't join a
    /// match: trapped with TrappedType 2, pig, enemy, bug, flower, diamond, spreading ice, chained,
    /// or a trial type of 62. CheckIfCanSwitch calls it on a neighbour cell with the origin's type.
    /// </summary>
    private bool CheckIfCanWitchSingle(int xCo, int yCo, int type)
    {
        var inLine = false;
        if (xCo < this._currentWindowStartRow || xCo >= this._currentWindowStartRow + 9)
        {
            return inLine;
        }

        if (yCo < 0 || yCo >= this.colum)
        {
            return inLine;
        }

        // _cubeData at this cell must not be null, since GetComponent is called on it directly.
        // CheckIfCanSwitch tests for null before each call.
        var gameCube = (this._cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
        if (gameCube.Trapped && gameCube.TrappedType == 2)
        {
            return inLine;
        }

        if (gameCube.IsPigCube())
        {
            return inLine;
        }

        if (gameCube.IsEnemyCube())
        {
            return inLine;
        }

        if (gameCube.IsBugCube())
        {
            return inLine;
        }

        if (gameCube.IsFlowerCube())
        {
            return inLine;
        }

        if (gameCube.IsDiamondCube())
        {
            return inLine;
        }

        if (gameCube.IsSpreadIce())
        {
            return inLine;
        }

        if (gameCube.IsChained())
        {
            return inLine;
        }

        if (type == 62)
        {
            return inLine;
        }

        var runLength = 1;
        var i = xCo - 1;
        while (i >= this._currentWindowStartRow)
        {
            if (this.IsCubeOfType(i, yCo, type))
            {
                runLength++;
            }
            else
            {
                i = -1;
            }

            i--;
        }

        i = xCo + 1;

        while (i < this._currentWindowStartRow + 9)
        {
            if (this.IsCubeOfType(i, yCo, type))
            {
                runLength++;
            }
            else
            {
                i = 100;
            }

            i++;
        }

        if (runLength >= 3)
        {
            inLine = true;
        }

        runLength = 1;
        i = yCo - 1;
        while (i >= 0)
        {
            if (this.IsCubeOfType(xCo, i, type))
            {
                runLength++;
            }
            else
            {
                i = -1;
            }

            i--;
        }

        i = yCo + 1;
        while (i < colum)
        {
            if (this.IsCubeOfType(xCo, i, type))
            {
                runLength++;
            }
            else
            {
                i = 100;
            }

            i++;
        }

        if (runLength >= 3)
        {
            inLine = true;
        }

        return inLine;
    }


    /// <summary>
    /// True while _powerPanel has a child named powerTag.
    /// </summary>
    private bool HavePowerSplashing()
    {
        return (this._powerPanel.transform.Find("powerTag") != null);
    }

    /// <summary>
    /// True when a destroy or reinit is running, or when any cell with a positive type and a script
    /// holds a cube that is moving, destroying or falling. The scan covers every row from
    /// _currentWindowStartRow to row - 1, not only the 9-row window.
    /// </summary>
    private bool HaveMovingCubes()
    {
        if (DestroyingCubes)
        {
            return true;
        }

        if (this.IsGameReiniting())
        {
            return true;
        }

        for (var i = this._currentWindowStartRow; i < this.row; i++)
        {
            for (var j = 0; j < this.colum; j++)
            {
                if (this.cubesTypeReflection[i, j] > 0 && this.cubesScriptReflection[i, j] != null)
                {
                    if (this.cubesScriptReflection[i, j].IsMoving() ||
                        this.cubesScriptReflection[i, j].IsDestroying() ||
                        this.cubesScriptReflection[i, j].IsFalling())
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Shows the stored hint only when it is still usable. It returns false if the hint cell is off
    /// the board or empty, or if its partner in hintDirection is off the board. Example: hint (0,
    /// 3) with direction 4 gives partner x = -1, so the result is false. Otherwise the hint cube
    /// animates itself through HintWithDirection.
    /// </summary>
    public bool ShowHintEx()
    {
        if (this.hintX < 0 || this.hintX >= this.row)
        {
            return false;
        }

        if (this.hintY < 0 || this.hintY >= this.colum)
        {
            return false;
        }

        if (this.cubesTypeReflection[this.hintX, this.hintY] <= 0)
        {
            return false;
        }

        // Direction codes match those stored by CheckIfCanSwitch: 4 is x - 1, 3 is x + 1, 1 is y -
        // 1 and 2 is y + 1. Any other value falls back to the y + 1 default set here.
        var partnerX = this.hintX;
        var partnerY = this.hintY + 1;
        switch (this.hintDirection)
        {
            case 4:
                partnerX = this.hintX - 1;
                partnerY = this.hintY;
                break;
            case 3:
                partnerX = this.hintX + 1;
                partnerY = this.hintY;
                break;
            case 1:
                partnerX = this.hintX;
                partnerY = this.hintY - 1;
                break;
            case 2:
                partnerX = this.hintX;
                partnerY = this.hintY + 1;
                break;
        }

        if (partnerX < 0 || partnerX >= this.row)
        {
            return false;
        }

        if (partnerY < 0 || partnerY >= this.colum)
        {
            return false;
        }

        this.cubesScriptReflection[this.hintX, this.hintY].HintWithDirection(this.hintDirection);
        return true;
    }

    /// <summary>
    /// Passes the hint to GameHint as (x, y, partnerX, partnerY), using the same direction mapping
    /// as ShowHintEx but with no bounds or occupancy checks. The stored hint fields must therefore
    /// already be valid.
    /// </summary>
    public void ShowHint()
    {
        var partnerX = this.hintX;
        var partnerY = this.hintY + 1;
        switch (this.hintDirection)
        {
            case 4:
                partnerX = this.hintX - 1;
                partnerY = this.hintY;
                break;
            case 3:
                partnerX = this.hintX + 1;
                partnerY = this.hintY;
                break;
            case 1:
                partnerX = this.hintX;
                partnerY = this.hintY - 1;
                break;
            case 2:
                partnerX = this.hintX;
                partnerY = this.hintY + 1;
                break;
        }

        GameHint.GetInstance().Show(new[]
        {
            this.hintX, this.hintY, partnerX, partnerY
        });
    }

    /// <summary>
    /// Records the origin cell and direction of an available move for ShowHint and ShowHintEx.
    /// </summary>
    private void StoreHint(int x, int y, int direction)
    {
        this.hintX = x;
        this.hintY = y;
        this.hintDirection = direction;
    }

    /// <summary>
    /// True when the cell is on the board, holds a positive type and a cube object, the cube isn't
    /// trapped, and no chain, DChain or TChain background covers it.
    /// </summary>
    private bool CanMovingCube(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= this.row)
        {
            return false;
        }

        if (yCo < 0 || yCo >= this.colum)
        {
            return false;
        }

        if (this._data[xCo, yCo] <= 0)
        {
            return false;
        }

        if (this._cubeData[xCo, yCo] == null)
        {
            return false;
        }

        var gameCube = (this._cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
        if (gameCube.Trapped)
        {
            return false;
        }

        if (StageManager.GetInstance().BackgroundBlockChain(xCo, yCo) ||
            StageManager.GetInstance().BackgroundBlockDChain(xCo, yCo) ||
            StageManager.GetInstance().BackgroundBlockTChain(xCo, yCo))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Answers whether the player still has a move. While splashing, before init finishes, in state
    /// 1, during view-window movement, outside GameTimePlaying, while destroying or while cubes
    /// move, it returns true without searching, so a transient board is never judged stuck.
    /// Otherwise the first move found is stored as the hint.
    /// </summary>
    private bool CheckIfCanSwitch()
    {
        if (Splashing)
        {
            return true;
        }

        if (!this.gameInitFinished)
        {
            return true;
        }

        if (this.InState(1))
        {
            return true;
        }

        if (this.IsViewWindowMoving())
        {
            return true;
        }

        if (!this.GameTimePlaying())
        {
            return true;
        }

        if (this.destroyingCubesFlag)
        {
            return true;
        }

        if (this.IsViewWindowMoving())
        {
            return true;
        }

        if (this.HaveMovingCubes())
        {
            return true;
        }

        // Origin cells come only from the 9 visible rows. Cells with a blocking background, no
        // cube, or a cube that can't be swapped are skipped.
        for (var i = this._currentWindowStartRow; i < this._currentWindowStartRow + 9; i++)
        {
            for (var j = 0; j < this.colum; j++)
            {
                if (StageManager.GetInstance().BackgroundBlockWall(i, j) ||
                    StageManager.GetInstance().BackgroundBlockChain(i, j) ||
                    StageManager.GetInstance().BackgroundBlockBlankNoFruit(i, j) ||
                    StageManager.GetInstance().BackgroundBlockDChain(i, j) ||
                    StageManager.GetInstance().BackgroundBlockWall2(i, j) ||
                    StageManager.GetInstance().BackgroundBlockMushroomAll(i, j))
                {
                    continue;
                }

                if (this._cubeData[i, j] == null)
                {
                    continue;
                }

                var gameCube = (this._cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube);
                if (gameCube.IsEnemyCube())
                {
                    continue;
                }

                if (gameCube.IsBugCube())
                {
                    continue;
                }

                if (gameCube.IsPigCube())
                {
                    continue;
                }

                if (gameCube.IsFlowerCube())
                {
                    continue;
                }

                if (gameCube.IsDiamondCube())
                {
                    continue;
                }

                if (gameCube.IsChained())
                {
                    continue;
                }

                if (gameCube.IsSpreadIce())
                {
                    continue;
                }

                if (gameCube.Trapped && gameCube.TrappedType == 2)
                {
                    continue;
                }

                // This is a trial swap on _data alone. The cell briefly takes its neighbour's
                // type, and then the neighbour's cell is tested as if it held ownType. _data[i, j]
                // must be restored to ownType on every path, or the board would be left corrupted.
                var ownType = this._data[i, j];
                // The x - 1 partner is tried only inside the window. It succeeds when ownType
                // placed at x - 1 forms a run, and direction 4 is stored with the cell restored
                // first.
                if (i >= 1 + this._currentWindowStartRow)
                {
                    this._data[i, j] = this._data[i - 1, j];
                    if (!StageManager.GetInstance().BackgroundBlockChain(i - 1, j) &&
                        !StageManager.GetInstance().BackgroundBlockDChain(i - 1, j) &&
                        !StageManager.GetInstance().BackgroundBlockWall(i - 1, j) &&
                        this._cubeData[i - 1, j] != null && CheckIfCanWitchSingle(i - 1, j, ownType))
                    {
                        this._data[i, j] = ownType;
                        this.StoreHint(i, j, 4);
                        this._hintValid = true;
                        return true;
                    }
                }

                this._data[i, j] = ownType;
                // The x + 1 partner is bounded by row, not by the window end. For a partner just
                // past the window, CheckIfCanWitchSingle returns false because it rejects rows
                // outside the window.
                if (i < this.row - 1)
                {
                    this._data[i, j] = this._data[i + 1, j];
                    if (!StageManager.GetInstance().BackgroundBlockChain(i + 1, j) &&
                        !StageManager.GetInstance().BackgroundBlockDChain(i + 1, j) &&
                        !StageManager.GetInstance().BackgroundBlockWall(i + 1, j) &&
                        this._cubeData[i + 1, j] != null && CheckIfCanWitchSingle(i + 1, j, ownType))
                    {
                        this._data[i, j] = ownType;
                        this.StoreHint(i, j, 3);
                        this._hintValid = true;
                        return true;
                    }
                }

                this._data[i, j] = ownType;
                // The y - 1 partner is tried the same way and stored as direction 1.
                if (j >= 1)
                {
                    this._data[i, j] = this._data[i, j - 1];
                    if (!StageManager.GetInstance().BackgroundBlockChain(i, j - 1) &&
                        !StageManager.GetInstance().BackgroundBlockDChain(i, j - 1) &&
                        !StageManager.GetInstance().BackgroundBlockWall(i, j - 1) &&
                        this._cubeData[i, j - 1] != null && CheckIfCanWitchSingle(i, j - 1, ownType))
                    {
                        this._data[i, j] = ownType;
                        this.StoreHint(i, j, 1);
                        this._hintValid = true;
                        return true;
                    }
                }

                // Moving into an empty, non-wall neighbour at y - 1 also counts as a move,
                // matching NotifyCubeDragged, which lets a cube slide into an empty non-wall cell.
                if (j >= 1 && this._data[i, j - 1] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, j - 1))
                {
                    this._data[i, j] = ownType;
                    this.StoreHint(i, j, 1);
                    this._hintValid = true;
                    return true;
                }

                this._data[i, j] = ownType;
                // The y + 1 partner is tried the same way and stored as direction 2.
                if (j < this.colum - 1)
                {
                    this._data[i, j] = this._data[i, j + 1];
                    if (!StageManager.GetInstance().BackgroundBlockChain(i, j + 1) &&
                        !StageManager.GetInstance().BackgroundBlockDChain(i, j + 1) &&
                        !StageManager.GetInstance().BackgroundBlockWall(i, j + 1) &&
                        this._cubeData[i, j + 1] != null && CheckIfCanWitchSingle(i, j + 1, ownType))
                    {
                        this._data[i, j] = ownType;
                        this.StoreHint(i, j, 2);
                        this._hintValid = true;
                        return true;
                    }
                }

                // The same empty-cell rule applies at y + 1, also stored as direction 2.
                if (j < this.colum - 1 && this._data[i, j + 1] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(i, j + 1))
                {
                    this._data[i, j] = ownType;
                    this.StoreHint(i, j, 2);
                    return true;
                }

                // Restores the origin before the next cell is examined.
                this._data[i, j] = ownType;
            }
        }

        return false;
    }

    /// <summary>
    /// Logs _data and _cubeData for every row of column c.
    /// </summary>
    private void DebugColum(int c)
    {
        for (var i = 0; i < this.row; i++)
        {
            Debug.Log("_data[" + i + "," + c + "]=" + this._data[i, c]);
            Debug.Log("_cubeData[" + i + "," + c + "]=" + this._cubeData[i, c]);
        }
    }

    /// <summary>
    /// Drops the cube at (xCo, yCo) when the cell below is empty and open. It uses the same
    /// downward count as CubeAtPosition, with TChain also treated as a blocker. When the cell below
    /// is blocked or occupied, nothing changes.
    /// </summary>
    public void NotifyCubeIceNChained(int xCo, int yCo, int type, GameObject cube)
    {
        if (xCo > this._currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
            !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo - 1, yCo) &&
            !this.IsCubeBug(xCo - 1, yCo) &&
            !StageManager.GetInstance().BackgroundBlockChain(xCo - 1, yCo) &&
            !StageManager.GetInstance().BackgroundBlockDChain(xCo - 1, yCo) &&
            !StageManager.GetInstance().BackgroundBlockTChain(xCo - 1, yCo) &&
            !this.HaveCubeWithTarget(xCo - 1, yCo))
        {
            if (_data[xCo - 1, yCo] == 0)
            {
                // Example: xCo 4, window start 0, rows 3 and 2 empty, row 1 holding a cube, gives
                // openCells = 2.
                var openCells = 0;
                for (var i = xCo - 1; i >= this._currentWindowStartRow; i--)
                {
                    if (this._data[i, yCo] == 0 &&
                        !StageManager.GetInstance().BackgroundBlockWall(i, yCo) &&
                        !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo) &&
                        !this.IsCubeBug(i, yCo) &&
                        !StageManager.GetInstance().BackgroundBlockChain(i, yCo) &&
                        !StageManager.GetInstance().BackgroundBlockDChain(i, yCo) &&
                        !StageManager.GetInstance().BackgroundBlockTChain(i, yCo) &&
                        !this.HaveCubeWithTarget(i, yCo))
                    {
                        openCells++;
                    }
                    else
                    {
                        break;
                    }
                }

                var gameCube = (cube.GetComponent(typeof(GameCube)) as GameCube);
                gameCube.FallNLevel(openCells);
                // The source cell is zeroed before the engine's FallNLevel moves the grid state
                // for the drop that the cube animates.
                this._data[xCo, yCo] = 0;
                this.FallNLevel(xCo, yCo, openCells);
            }
        }
    }

    /// <summary>
    /// Same drop computation and blockers as NotifyCubeIceNChained, TChain included.
    /// </summary>
    public void NotifyCubeNChained(int xCo, int yCo, int type, GameObject cube)
    {
        if (xCo > this._currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) &&
            !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo - 1, yCo) &&
            !this.IsCubeBug(xCo - 1, yCo) &&
            !StageManager.GetInstance().BackgroundBlockChain(xCo - 1, yCo) &&
            !StageManager.GetInstance().BackgroundBlockDChain(xCo - 1, yCo) &&
            !StageManager.GetInstance().BackgroundBlockTChain(xCo - 1, yCo) &&
            !this.HaveCubeWithTarget(xCo - 1, yCo))
        {
            if (this._data[xCo - 1, yCo] == 0)
            {
                var openCells = 0;
                for (var i = xCo - 1; i >= this._currentWindowStartRow; i--)
                {
                    if (this._data[i, yCo] == 0 &&
                        !StageManager.GetInstance().BackgroundBlockWall(i, yCo) &&
                        !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo) &&
                        !this.IsCubeBug(i, yCo) &&
                        !StageManager.GetInstance().BackgroundBlockChain(i, yCo) &&
                        !StageManager.GetInstance().BackgroundBlockDChain(i, yCo) &&
                        !StageManager.GetInstance().BackgroundBlockTChain(i, yCo) &&
                        !this.HaveCubeWithTarget(i, yCo))
                    {
                        openCells++;
                    }
                    else
                    {
                        break;
                    }
                }

                var gameCube = (cube.GetComponent(typeof(GameCube)) as GameCube);
                gameCube.FallNLevel(openCells);
                this._data[xCo, yCo] = 0;
                this.FallNLevel(xCo, yCo, openCells);
            }
        }
    }

    public void NotifyCubeDragSwipeFinished(int lastX, int lastY, GameObject cube)
    {
    }

    /// <summary>
    /// Stores the cube targeted by a super bomb. NotifyCubeDragged also writes _superBombTargetCube
    /// directly.
    /// </summary>
    public void SetSuperBombTargetCube(GameObject c)
    {
        this._superBombTargetCube = c;
    }

    /// <summary>
    /// Handles a drag of cube from (xCo, yCo). The target cell is computed from
    /// _pressedCubeX/_pressedCubeY plus direction; then either the cube slides into an empty target
    /// or a swap starts through Switch. A drag is ignored when the window moves, a win or loss is
    /// pending, cubes move or are destroyed, the source is chained, or a swap is already running.
    /// </summary>
    public void NotifyCubeDragged(int xCo, int yCo, int direction, GameObject cube)
    {
        var targetX = this._pressedCubeX;
        var targetY = this._pressedCubeY;
        if (xCo < this._currentWindowStartRow || xCo >= this._currentWindowStartRow + 9)
        {
            return;
        }

        if (this.IsViewWindowMoving())
        {
            return;
        }

        if (this._pendingGameLose || this._pendingGameVictory || this._gamePendingV)
        {
            Debug.Log("cube _gamePendingV=" + this._gamePendingV + ",lose=" + this._pendingGameLose + ",vv=" +
                      this._pendingGameVictory);
            return;
        }

        if (this.HaveMovingCubes())
        {
            return;
        }

        if (this.DestroyingCubes)
        {
            Debug.Log("cube DestroyingCubes");
            return;
        }

        if (this.ISDestroying(xCo, yCo))
        {
            Debug.Log("cube destroying");
            return;
        }

        if (StageManager.GetInstance().BackgroundBlockChain(xCo, yCo))
        {
            Debug.Log("NotifyCubeDragged 3");
            return;
        }

        if (StageManager.GetInstance().BackgroundBlockDChain(xCo, yCo))
        {
            Debug.Log("NotifyCubeDragged 4");
            return;
        }

        if (this._switching)
        {
            Debug.Log("cube switching");
            return;
        }

        // Drag directions use their own codes, distinct from the hint codes: 1 is x + 1, 2 is x -
        // 1, 3 is y - 1, 4 is y + 1, and 0 ignores the drag. Any other value leaves the target on
        // the pressed cell.
        switch (direction)
        {
            case 0:
                return;
            case 1:
                targetX = this._pressedCubeX + 1;
                break;
            case 2:
                targetX = this._pressedCubeX - 1;
                break;
            case 3:
                targetY = this._pressedCubeY - 1;
                break;
            case 4:
                targetY = this._pressedCubeY + 1;
                break;
        }

        // The target must lie inside the 9-row window and the column range.
        if (targetX < this._currentWindowStartRow || targetX >= this._currentWindowStartRow + 9)
        {
            Debug.Log("tx<0 || tx>=row");
            return;
        }

        if (targetY < 0 || targetY >= this.colum)
        {
            Debug.Log("ty<0 || ty>=colum");
            return;
        }

        // An empty, non-wall target takes the cube without a swap. The cube gets its new
        // coordinate and starts moving, its destination is tracked in moveBlankCubeX/Y for
        // CubeAtPosition, and the source cell is cleared in both grids.
        if (this._data[targetX, targetY] == 0 && this._cubeData[targetX, targetY] == null &&
            !StageManager.GetInstance().BackgroundBlockWall(targetX, targetY))
        {
            var draggedCube = cube.GetComponent(typeof(GameCube)) as GameCube;
            draggedCube.SetGameCoordinate(targetX, targetY);
            draggedCube.StartMoveSwitch();
            this.moveBlankCubeX = targetX;
            this.moveBlankCubeY = targetY;
            this._data[xCo, yCo] = 0;
            this._cubeData[xCo, yCo] = null;
            // FallOneLevel on the vacated cell runs for every direction except 1, the move toward
            // x + 1.
            if (direction != 1)
            {
                this.FallOneLevel(xCo, yCo);
            }

            if (UserManager.GetInstance().Stage == 1)
            {
                MessageWindow.GetInstance().CloseTrainingBanner();
            }
        }
        else
        {
            // Any non-empty target clears the empty-move marker. The branches that follow only log
            // or do nothing when the target is blocked or busy.
            this.moveBlankCubeX = -1;
            this.moveBlankCubeY = -1;
            if (this._data[targetX, targetY] < 0)
            {
                Debug.Log("_data[tx,ty]==null");
            }
            else if (this._cubeData[targetX, targetY] == null)
            {
                Debug.Log("_cubeData[tx,ty]==null");
            }
            else if (StageManager.GetInstance().BackgroundBlockChain(targetX, targetY))
            {
            }
            else if (StageManager.GetInstance().BackgroundBlockDChain(targetX, targetY))
            {
            }
            else
            {
                var targetCube = this._cubeData[targetX, targetY].GetComponent(typeof(GameCube)) as GameCube;
                if (targetCube.IsMoving() || targetCube.IsFalling() || targetCube.IsDestroying() || targetCube.Covered)
                {
                }
                else
                {
                    // Before the swap test, special targets can absorb the dragged cube: a key
                    // into a chain lock, the listed types into a black hole with BlackHoleSize
                    // above 0, or a matching type into a case that isn't full. Each animation gets
                    // the dragged cube's local offset from the target, and execution continues to
                    // the swap test afterwards.
                    var draggedCube = cube.GetComponent(typeof(GameCube)) as GameCube;
                    if (targetCube.IsChainLock() && draggedCube.IsKey())
                    {
                        targetCube.LockKeyMoveInStart(draggedCube.transform.localPosition.x -
                                                    targetCube.transform.localPosition.x,
                            draggedCube.transform.localPosition.y - targetCube.transform.localPosition.y);
                        draggedCube.DestroyKey();
                    }

                    if (targetCube.IsBlackHole() && targetCube.BlackHoleSize > 0)
                    {
                        if (draggedCube.GetCubeType() == 1 || draggedCube.GetCubeType() == 2 ||
                            draggedCube.GetCubeType() == 3 || draggedCube.GetCubeType() == 4 ||
                            draggedCube.GetCubeType() == 5 || draggedCube.GetCubeType() == 6 ||
                            draggedCube.GetCubeType() == 31 || draggedCube.GetCubeType() == 32)
                        {
                            targetCube.BlackHoleJewelMoveInStart(draggedCube.transform.localPosition.x -
                                                               targetCube.transform.localPosition.x,
                                draggedCube.transform.localPosition.y - targetCube.transform.localPosition.y,
                                draggedCube.GetCubeType());
                            draggedCube.DestoryMeNoDelay();
                        }
                    }

                    // Each case type accepts one dragged type: 55 takes 1, 59 takes 5, 57 takes 6,
                    // 56 takes 2 and 58 takes 4.
                    if (targetCube.IsCase() && !targetCube.CaseFull())
                    {
                        if (targetCube.GetCubeType() == 55 && draggedCube.GetCubeType() == 1)
                        {
                            targetCube.CaseJewelMoveInStart(draggedCube.transform.localPosition.x -
                                                          targetCube.transform.localPosition.x,
                                draggedCube.transform.localPosition.y - targetCube.transform.localPosition.y);
                            draggedCube.DestoryMeNoDelay();
                        }

                        if (targetCube.GetCubeType() == 59 && draggedCube.GetCubeType() == 5)
                        {
                            targetCube.CaseJewelMoveInStart(draggedCube.transform.localPosition.x -
                                                          targetCube.transform.localPosition.x,
                                draggedCube.transform.localPosition.y - targetCube.transform.localPosition.y);
                            draggedCube.DestoryMeNoDelay();
                        }

                        if (targetCube.GetCubeType() == 57 && draggedCube.GetCubeType() == 6)
                        {
                            targetCube.CaseJewelMoveInStart(draggedCube.transform.localPosition.x -
                                                          targetCube.transform.localPosition.x,
                                draggedCube.transform.localPosition.y - targetCube.transform.localPosition.y);
                            draggedCube.DestoryMeNoDelay();
                        }

                        if (targetCube.GetCubeType() == 56 && draggedCube.GetCubeType() == 2)
                        {
                            targetCube.CaseJewelMoveInStart(draggedCube.transform.localPosition.x -
                                                          targetCube.transform.localPosition.x,
                                draggedCube.transform.localPosition.y - targetCube.transform.localPosition.y);
                            draggedCube.DestoryMeNoDelay();
                        }

                        if (targetCube.GetCubeType() == 58 && draggedCube.GetCubeType() == 4)
                        {
                            targetCube.CaseJewelMoveInStart(draggedCube.transform.localPosition.x -
                                                          targetCube.transform.localPosition.x,
                                draggedCube.transform.localPosition.y - targetCube.transform.localPosition.y);
                            draggedCube.DestoryMeNoDelay();
                        }
                    }

                    // A swap starts only when neither cube is a bug, flower, pig or enemy, neither
                    // is trapped with TrappedType 2, the target isn't chained or spreading ice,
                    // and the target cell isn't destroying.
                    if (!targetCube.IsBugCube() && !targetCube.IsFlowerCube() && !targetCube.IsPigCube() &&
                        !targetCube.IsEnemyCube() && !targetCube.IsChained() && !targetCube.IsSpreadIce() &&
                        (!targetCube.Trapped || targetCube.TrappedType != 2))
                    {
                        if (!draggedCube.IsBugCube() && !draggedCube.IsFlowerCube() && !draggedCube.IsEnemyCube() &&
                            !draggedCube.IsPigCube() && (!draggedCube.Trapped || draggedCube.TrappedType != 2) &&
                            !this.ISDestroying(targetX, targetY))
                        {
                            this.ResetStoreTrappedTargetsEx();
                            // When the dragged cube is a super bomb, the target's object, type and
                            // power type are saved. The trapped-fruit flags are set when that type
                            // equals _trappedFruit1Type or _trappedFruit2Type.
                            if (draggedCube.IsPowerSuperBomb())
                            {
                                this._superBombTargetCube = this._cubeData[targetX, targetY];
                                this._superBombTargetCubeType = targetCube.GetCubeType();
                                if (this._superBombTargetCubeType == this._trappedFruit1Type)
                                {
                                    this._trapped1FruitSelected = true;
                                }

                                if (this._superBombTargetCubeType == this._trappedFruit2Type)
                                {
                                    this._trapped2FruitSelected = true;
                                }

                                this._superBombTargetPowerType = targetCube.GetPowerType();
                                Debug.Log(
                                    "NotifycubeDragged   store targetcube  enter   this type=" +
                                    draggedCube.GetCubeType());
                            }

                            // draggedCube now refers to the target cube. This catches the case where
                            // the super bomb is the piece being dragged onto.
                            draggedCube = (this._cubeData[targetX, targetY].GetComponent(typeof(GameCube)) as GameCube);
                            if (draggedCube.IsPowerSuperBomb())
                            {
                                this._superBombTargetCube = cube;
                                Debug.Log(
                                    "NotifycubeDragged 1   store targetcube  enter   this type=" +
                                    draggedCube.GetCubeType());
                            }

                            // draggedCube goes back to the dragged cube, and the source cell is
                            // rewritten with its type and object so _data and _cubeData agree
                            // before Switch.
                            draggedCube = (cube.GetComponent(typeof(GameCube)) as GameCube);
                            this._data[xCo, yCo] = draggedCube.GetCubeType();
                            this._cubeData[xCo, yCo] = cube;
                            // Swapping two power cubes records both power types for a combined
                            // effect; any other pair clears _powerCubesCombine.
                            if (draggedCube.IsPowerCube() && targetCube.IsPowerCube())
                            {
                                this._powerCubesCombine = true;
                                this._powerCubeType1 = draggedCube.GetPowerType();
                                this._powerCubeType2 = targetCube.GetPowerType();
                            }
                            else
                            {
                                this._powerCubesCombine = false;
                            }

                            // Per-swap state is reset: the dragged cell is recorded, background
                            // flags cleared, the hint hidden, the idle timer restarted and
                            // scoreFactor set back to 1. _userDragFlag lets CubeAtPosition charge
                            // a move if the swap matches.
                            this._draggedCubeX = xCo;
                            this._draggedCubeY = yCo;
                            this.ResetBackgroundBlockFlags();
                            GameHint.GetInstance().Hide();
                            this.lastMatchTime = DateTime.Now;
                            this.scoreFactor = 1;
                            this._userDragFlag = true;
                            this.Switch(targetX, targetY);
                        }
                    }
                }
            }
        }
    }
}
