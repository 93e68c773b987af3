/*
 * Drives the per-frame behaviour of the match board inside GameEngine's Unity Update loop. Some
 * timed effects run every frame: panel shake, the fade-out and rebuild of cube types, the delayed
 * super bomb, the sliding view window and the deferred checks for falling fruit. Then a chain of
 * exclusive phases follows, each ending the frame with a return: splash time, time bonus, the
 * game-clear fall, pending lose, pending victory and pause. After those come the live timer, idle
 * hints and the row-by-row building of the initial grid. Frame counters and flags shared with
 * other parts of the class set when each step fires.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class GameEngine : MonoBehaviour {
                /// <summary>
                /// Exposes destroyCubeCurrentFrameFlag to other code. Update sets it back to false
                /// near the start of every frame, so a true value only lasts from the point where
                /// it is set until the next Update.
                /// </summary>
                public bool DestoryCubeCurrentFrameFlag { get { return destroyCubeCurrentFrameFlag; } set { destroyCubeCurrentFrameFlag = value; } }


                /// <summary>
                /// Runs once per rendered frame. Everything above the splash-time block runs
                /// unconditionally each frame. The phase blocks after it return early, so at most
                /// one of splash time, time bonus, game clear, pending lose or pending victory
                /// advances per frame. When any of them is active, the timer, hint logic, board
                /// building and birth queue below them are skipped.
                /// </summary>
                private void Update () {
                                // While shaking, each frame places the panel at a random offset of
                                // up to shakeAmt in x and y from the saved origin, keeping z. Once
                                // the counter passes SHAKE_MAX_FRAME, the panel returns exactly to
                                // _shakeOrigPosition so that no drift is left.
                                if (_shaking) {
                                    shakeFrameIndex++;
                                    if (shakeFrameIndex > SHAKE_MAX_FRAME) {
                                        _gamePanel.transform.localPosition = _shakeOrigPosition;
                                        _shaking = false;
                                    } else {
                                        // The offset is drawn fresh every frame rather than added
                                        // to the last position, so the panel jitters around the
                                        // origin instead of wandering away from it.
                                        _gamePanel.transform.localPosition = new Vector3(_shakeOrigPosition.x + UnityEngine.Random.Range(-shakeAmt, shakeAmt),
                                            _shakeOrigPosition.y + UnityEngine.Random.Range(-shakeAmt, shakeAmt),
                                            _shakeOrigPosition.z
                                        );
                                    }
                                }

                                // Cleared at this point so the flag only tells later code whether
                                // a cube was destroyed during the current frame.
                                DestoryCubeCurrentFrameFlag = false;

                                // Deferred "any legal swap left?" check. It is armed when the view
                                // window finishes sliding, with the counter set to 0. It runs once
                                // the counter exceeds PENDING_CHECK_FRAME_GAP, and rebuilds the
                                // board if no swap exists.
                                if (_pendingCheckIfCanSwitch) {
                                    _pendingCheckFrameIndex++;
                                    if (_pendingCheckFrameIndex > PENDING_CHECK_FRAME_GAP) {
                                                        // The flag is dropped before checking, so the check
                                                        // happens once per arming even if GameReinit arms
                                                        // other checks.
                                                        _pendingCheckIfCanSwitch = false;
                                                        if (!CheckIfCanSwitch ()) {
                                                                GameReinit ();
                                                        }
                                    }
                                }


                                // Counts only frames on which no cube is moving. On the seventh
                                // such frame (the counter must exceed 6), the training window is
                                // asked for its next step. Frames with moving cubes pause the
                                // count but do not reset it.
                                if (_checkTraningPending && !HaveMovingCubes()) {
                                    _checkTraningPendingFrameIndex++;
                                    if (_checkTraningPendingFrameIndex > 6) {
                                        _checkTraningPending = false;
                                        MessageWindow.GetInstance().CheckNextTrainingStep();
                                    }
                                }


                                // fade redraw
                                if (_gameReinitFlaging) {
                                    // Fade-and-rebuild sequence, driven by one frame counter. As
                                    // an example with GAME_REINIT_FRAME_COUNT = 10: frames 1 to 9
                                    // shrink all cubes from 0.9 to 0.1. At frame 10 the types are
                                    // re-rolled at zero size. Frames 11 to 29 grow the scale by
                                    // 0.1 per frame. Frames 30 to 44 change nothing, and frame 45
                                    // snaps the scale to 1 and ends the sequence.
                                    _gameReinitFrameIndex++;
                                    if (_gameReinitFrameIndex < GAME_REINIT_FRAME_COUNT) {
                                        // The scale is (N - index) / N, which falls linearly
                                        // toward 0 as the index approaches N. It is computed in
                                        // float through the 1f factor, so the division does not
                                        // truncate to 0.
                                        SetAllCubesScale(1f * (GAME_REINIT_FRAME_COUNT - _gameReinitFrameIndex) / GAME_REINIT_FRAME_COUNT);
                                    }
                                    else if (_gameReinitFrameIndex == GAME_REINIT_FRAME_COUNT) {
                                        // Cube types are replaced while the cubes are invisible,
                                        // so the new layout only appears as they grow back.
                                        ReinitCubesTypes();
                                    }
                                    else if (_gameReinitFrameIndex < 30) {
                                        // The scale is (index - N) / N, the mirror of the shrink.
                                        // This branch ends at frame 29 no matter what N is.
                                        SetAllCubesScale(1f * (_gameReinitFrameIndex - GAME_REINIT_FRAME_COUNT) / GAME_REINIT_FRAME_COUNT);
                                    }
                                    else {
                                        // Frames from 30 to 44 fall through here with no change.
                                        // This gives a pause at whatever scale was last set,
                                        // before the final reset at 45.
                                        if (_gameReinitFrameIndex >= 45) {
                                            SetAllCubesScale(1f);
                                            _gameReinitFlaging = false;
                                            // A rebuilt board that already contains matches is
                                            // left for CheckDisappearAll to resolve. Only a board
                                            // with no matches is tested for a legal swap, and it
                                            // is rebuilt again when none exists.
                                            if (CheckDisappearAll()) {
                                            }
                                            else if (!CheckIfCanSwitch()) {
                                                Debug.Log("There is no swich you can do. Should restart this game!!! again");
                                                GameReinit();
                                            }
                                            // Resets the idle-hint clock, so that the 4-second
                                            // hint timer further down starts counting from the end
                                            // of the rebuild.
                                            lastMatchTime = System.DateTime.Now;
                                        }
                                    }
                                }


                                // The super bomb waits until no child named "SuperPower" remains
                                // under the panel. Only then does it count frames, and it
                                // detonates once the counter exceeds SUPER_POWER_FRAME_MAX.
                                if (_superPowerFlag && _gamePanel.transform.Find("SuperPower") == null) {
                                    _superPowerFrameIndex++;
                                    if (_superPowerFrameIndex > SUPER_POWER_FRAME_MAX) {
                                        Debug.Log("_superBombTargetCubeType = " + _superBombTargetCubeType);


                                        // Every cube of _superBombTargetCubeType is destroyed
                                        // unless it is itself a super bomb or its row coordinate
                                        // is below _currentWindowStartRow. When
                                        // _superBombTargetPowerType is 5, every cube that fails
                                        // those conditions is destroyed as well.
                                        GameCube cube;
                                        foreach (GameObject cubeObj in allCubes) {
                                            cube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;

                                            if (cube != null
                                                    && cube.IsPowerSuperBomb() == false
                                                    && cube.GetCubeType() == _superBombTargetCubeType
                                                    && cube.GetCOX() >= _currentWindowStartRow) {
                                                cube.DestroyMe();
                                            }
                                            else {
                                                if (_superBombTargetPowerType == 5) {
                                                    cube.DestroyMe();
                                                }
                                            } // ONLY destroy visible cube of that type!!! THIS IS super bomb because the target colume has been cleared!!!
                                        }
                                        // Cleared after one pass over allCubes, so the bomb fires
                                        // once per arming.
                                        _superPowerFlag = false;
                                    }
                                }

                                // slip view windows one row
                                if (_viewWindowSlipping) {

                                    // speed up the window at the onset of slipping, speed down at the end of slipping
                                    float targetY = -_currentWindowStartRow * tileHeight;

                                    // The step for this frame uses the speed from before the
                                    // adjustment below, so any acceleration or braking takes
                                    // effect on the next frame.
                                    float speed = viewWindowSpeed * Time.deltaTime;

                                    float panelY = _gamePanel.transform.localPosition.y;
                                    // Within SPEED_DE_Y_POS_LEVEL_MAGIC of the target, the speed
                                    // drops by VIEW_WINDOW_MOVE_SPEED_STEP per frame, down to
                                    // VIEW_WINDOW_MOVE_INIT_SPEED. Farther away it rises by the
                                    // same step, up to VIEW_WINDOW_MOVE_SPEED_MAX. This gives
                                    // ease-in at the start of a slide and ease-out near the
                                    // target.
                                    if (Mathf.Abs(panelY - targetY) <= SPEED_DE_Y_POS_LEVEL_MAGIC) {
                                        viewWindowSpeed -= VIEW_WINDOW_MOVE_SPEED_STEP;
                                        if (viewWindowSpeed < VIEW_WINDOW_MOVE_INIT_SPEED) {
                                            viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
                                        }
                                    }
                                    else {
                                        viewWindowSpeed += VIEW_WINDOW_MOVE_SPEED_STEP;
                                        if (viewWindowSpeed > VIEW_WINDOW_MOVE_SPEED_MAX) {
                                            viewWindowSpeed = VIEW_WINDOW_MOVE_SPEED_MAX;
                                        }
                                    }

                                    
                                    // The panel snaps to targetY when the remaining distance is no
                                    // larger than this frame's step. This keeps it from
                                    // overshooting and oscillating around the target.
                                    panelY = _gamePanel.transform.localPosition.y;
                                    if (Mathf.Abs(panelY - targetY) <= speed) {
                                        SetViewWindowByY(targetY);
                                        _viewWindowSlipping = false;

                                        // The first completed slide marks the board as ready. From
                                        // then on, the idle-hint check in the timer block can
                                        // fire.
                                        if (gameInitFinished == false) {
                                            gameInitFinished = true;
                                            lastMatchTime = System.DateTime.Now;
                                        }

                                        // When slipping complete, destroy cubes ABOVE window!
                                        row = _currentWindowStartRow + CURRENT_WINDOW_HEIGHT;

                                        // row is set to the window's start row plus its height
                                        // just above, so cubes above the visible window are
                                        // removed. The same shared row field bounds the
                                        // initial-build and lose-animation loops further down. As
                                        // an example, a start row of 3 and a height of 9 give row
                                        // = 12.
                                        DestoryCubesAboveRow();

                                        CheckEmptyCubeAll();

                                        // Records the panel's settled position only after the
                                        // snap, so it holds an exact multiple of tileHeight.
                                        _orignalPosition = _gamePanel.transform.localPosition;

                                        GameTopBannerView.GetInstance().UpdateTargetObj();

                                        CheckDisappearAll();

                                        // This immediate check is followed by a deferred one armed
                                        // on the next lines. Together they cover both the board as
                                        // it stands now and the board after any in-flight effects
                                        // have landed.
                                        if (!CheckIfCanSwitch()) {
                                            Debug.Log("There is no swich you can do. Should restart this game!!! windowslider");
                                            GameReinit();
                                        }
                                        _pendingCheckIfCanSwitch = true; // postpone the check action, because some bullet maybe in air
                                        _pendingCheckFrameIndex = 0;

                                        lastMatchTime = System.DateTime.Now;
                                    }
                                    else {
                                        // The panel moves toward targetY by one speed step, upward
                                        // when below the target and downward otherwise.
                                        if (_gamePanel.transform.localPosition.y < targetY) {
                                                                        // C# keeps the sign of the dividend in %, so for a
                                                                        // negative y the remainder lies between -tileHeight
                                                                        // and 0. The test is true only on the frame where
                                                                        // the step carries the remainder from -70 or below
                                                                        // to above -70. For example, with tileHeight 100 and
                                                                        // speed 5, y = -172 gives -72 and y + 5 gives -67,
                                                                        // so power fruits are re-launched once per tile
                                                                        // crossed.
                                                                        if ((_gamePanel.transform.localPosition.y % tileHeight) <= -70f
                                                                             && ((_gamePanel.transform.localPosition.y + speed) % tileHeight) > -70f) {
                                                                                // The integer cast truncates toward zero, so a y of
                                                                                // -172 with tileHeight 100 passes -1.
                                                                                // CheckPowerFruitFlyAgain then turns that into a
                                                                                // grid row.
                                                                                CheckPowerFruitFlyAgain((int)(_gamePanel.transform.localPosition.y / tileHeight));
                                                                        }

                                                                        SetViewWindowByY(_gamePanel.transform.localPosition.y + speed);
                                        }
                                        else {
                                            SetViewWindowByY(_gamePanel.transform.localPosition.y - speed);
                                        }
                                    }
                                }

                                // update data grid if there is some vacant grid below, in each row

                                if (_pendingCheckFruitsMoveFlag) {
                                    // With PENDING_CHECK_FRUITS_MOVE_FRAME_GAP as G, pigs are
                                    // cleared on frames where counter % G is 15, which can only
                                    // happen when G is above 15. The falling-fruit check runs on
                                    // multiples of G.
                                    _pendingCheckFruitsFrameIndex++;
                                    if (_pendingCheckFruitsFrameIndex % PENDING_CHECK_FRUITS_MOVE_FRAME_GAP == 15 && HavePigs ()) {
                                        DestoryAllPigs ();
                                    }
                                    if (_pendingCheckFruitsFrameIndex % PENDING_CHECK_FRUITS_MOVE_FRAME_GAP == 0) {
                                        // Falling is only resolved on a still board. If cubes are
                                        // still being destroyed or moving, the counter goes back
                                        // to 1, so the next attempt comes G - 1 frames later.
                                        if (DestroyingCubes == false && HaveMovingCubes () == false) {
                                            CheckFruitsMoving ();
                                            _pendingCheckFruitsMoveFlag = false;
                                        } else {
                                            _pendingCheckFruitsFrameIndex = 1;
                                        }
                                    }
                                }


                                // Splash time spends leftover moves at the end of a stage. Every
                                // SPLASH_TIME_GAP frames, on a board with nothing moving or
                                // splashing, it takes one of three steps. It first detonates all
                                // power fruits; once none remain, it fires bullets for the
                                // remaining moves; with no moves left, it declares victory.
                                if (_splashTime) {
                                                int i;
                                    if (_splashTimeIndex % SPLASH_TIME_GAP == 0) {
                                        if (HaveMovingCubes () == false && HavePowerSplashing () == false) {

                                                                // The score multiplier goes back to 1 before each
                                                                // splash wave.
                                                                scoreFactor = 1;
                                            // InvokeAllPowerFruits destroys every power cube and
                                            // reports whether it found any. Bullets are only fired
                                            // on a tick where no power fruit was left to detonate.
                                            if (!InvokeAllPowerFruits ()) {


                                                                // With no moves left, victory is declared once
                                                                // nothing is moving. That ends splash time.
                                                                if (StageManager.GetInstance ().StageMoves <= 0) {
                                                                                if (HaveMovingCubes () == false) {
                                                                    _splashTime = false;
                                                                    GameView.GetInstance().StageVictory();
                                                                                        }
                                            } else if (StageManager.GetInstance().StageMoves <= 4) {
                                                ResetBackgroundBlockFlags();

                                                for (i = StageManager.GetInstance().StageMoves; i > 0; i--) {
                                                    int xCo, yCo;
                                                    // GetARandomFruit picks the target cell for the
                                                    // bullet launched next.
                                                    GetARandomFruit(out xCo, out yCo);

                                                    GameObject powerTag =
                                                        UnityEngine.Object.Instantiate(splashTimeBulletPrefab);
                                                    // Bullets are parented to the power panel, so they
                                                    // render apart from the cubes on the game panel.
                                                    powerTag.transform.parent = _powerPanel.transform;
                                                    powerTag.transform.localScale = new Vector3(1f, 1f, 1f);
                                                    // Bullets start at the top banner's world position,
                                                    // pulled toward the camera on z by 0.1.
                                                    powerTag.transform.position = new Vector3(GameTopBannerView.GetInstance().transform.position.x,
                                                        GameTopBannerView.GetInstance().transform.position.y,
                                                                         GameTopBannerView.GetInstance().transform.position.z - 0.1f
                                    );
                                                    // Named "powerTag" so other code can look these
                                                    // bullets up by name.
                                                    powerTag.name = "powerTag";

                                                                SplashTimeBulletScript splashTimeBulletScript =
                                                                                powerTag.GetComponent(typeof(SplashTimeBulletScript)) as SplashTimeBulletScript;

                                                    // The bullet is sent toward the chosen grid cell.
                                                    // The score and sound are granted as it is launched,
                                                    // not when it lands.
                                                    splashTimeBulletScript.SetTarget(xCo, yCo);
                                                    MusicManager.GetInstance().PlaySE(8,channel:3);
                                                    GameView.GetInstance().AddScore(2000);
                                                }
                                                StageManager.GetInstance().StageMoves = 0;
                                                GameTopBannerView.GetInstance().UpdateMoves();
                                            }
                                            else {

                                                                ResetBackgroundBlockFlags();

                                                // Random.Range with integer bounds excludes the
                                                // upper bound, so each wave spends 2, 3 or 4 moves.
                                                // As an example, 10 moves might drop to 7, then 4,
                                                // after which the 1-to-4 branch spends the rest in
                                                // one wave.
                                                i = UnityEngine.Random.Range(2, 5);
                                                // Moves are subtracted before the bullets are fired.
                                                // The banner shows the reduced count while this wave
                                                // is in flight.
                                                StageManager.GetInstance().StageMoves -= i;
                                                GameTopBannerView.GetInstance().UpdateMoves();

                                                for (; i > 0; i--) {
                                                    int xCo, yCo;
                                                    GetARandomFruit(out xCo, out yCo);

                                                    GameObject powerTag =
                                                        UnityEngine.Object.Instantiate(splashTimeBulletPrefab);
                                                                                powerTag.transform.parent = _powerPanel.transform;
                                                    powerTag.transform.localScale = new Vector3(1f, 1f, 1f);
                                                    powerTag.transform.position = new Vector3(GameTopBannerView.GetInstance().transform.position.x,
                                                        GameTopBannerView.GetInstance().transform.position.y,
                                                                         GameTopBannerView.GetInstance().transform.position.z - 0.1f
                                    );

                                                                SplashTimeBulletScript splashTimeBulletScript =
                                                                                powerTag.GetComponent(typeof(SplashTimeBulletScript)) as SplashTimeBulletScript;

                                                    splashTimeBulletScript.SetTarget(xCo, yCo);

                                                    MusicManager.GetInstance().PlaySE(8,channel:3);
                                                    GameView.GetInstance().AddScore(2000);
                                                }

                                            }
                                        }

                                                    

                                            }
                                                    }
                                        // The splash index advances every frame, even when the
                                        // board is busy, so a wave is only tried on frames that
                                        // land on a multiple of SPLASH_TIME_GAP. The return keeps
                                        // every later phase and the timer from running during
                                        // splash time.
                                        _splashTimeIndex++;
                                        return;
                                    }

                                    // Time-bonus tally. Every _timeBonusFrameGap frames, one unit
                                    // of _timeBonusValue is spent, and the clock is shown as
                                    // timeLimit*1000 - value*1000 milliseconds. For example, with
                                    // timeLimit 60 and value 20, the clock reads 40000 ms. It runs
                                    // up toward the limit as the value drains, and it notifies
                                    // that the game clear is finished once the value reaches 0.
                                    if (_timeBonus) {
                                        _timeFrameIndex++;

                                        if (_timeFrameIndex % _timeBonusFrameGap == 0) {
                                            if (_timeBonusValue > 0) {
                                                GameClock.GetInstance().UpdateTimeEx(timeLimit * 1000 - _timeBonusValue * 1000, timeLimit);
                                                // A coin is granted only when the remaining value is
                                                // a multiple of _timeBonusStep; the sound plays only
                                                // when the frame index is also a multiple of
                                                // 20, so not every coin has a
                                                // sound.
                                                if (_timeBonusValue % _timeBonusStep == 0) {
                                                    if (_timeFrameIndex % 20 == 0) {
                                                        MusicManager.GetInstance().PlaySE(18, channel: 2);
                                                    }
                                                    UserManager.GetInstance().AddCorns(1);
                                                }

                                                // The value drops by one per tick whether or not a
                                                // coin was granted, so the number of coins equals
                                                // the count of multiples of _timeBonusStep between
                                                // the starting value and 1.
                                                _timeBonusValue -= 1;
                                            }
                                            else {
                                                _timeBonus = false;

                                                GameView.GetInstance().NotifyGameClearFinish();
                                            }
                                        }

                                        // The return keeps the clear, lose and timer logic from
                                        // running while the bonus is being counted.
                                        return;
                                    }


                                    // Game-clear fall. Every GAME_CLEAR_GAP frames, the next cube
                                    // in allCubes is dropped, indexed by counter / GAP. For
                                    // example, with GAP 3, frames 0, 3 and 6 drop cubes 0, 1 and
                                    // 2. Ticks past the end of the list drop nothing.
                                    if (_gameClear) {
                                        if (_gameClearIndex % GAME_CLEAR_GAP == 0) {
                                            if (_gameClearIndex / GAME_CLEAR_GAP < allCubes.Count) {
                                                GameObject cubeObj = allCubes[_gameClearIndex / GAME_CLEAR_GAP] as GameObject;
                                                GameCube cube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
                                                cube.FallClear();
                                            }
                                        }

                                        _gameClearIndex++;
                                        // After GAME_CLEAR_FRAME_COUNTS frames, the fall hands
                                        // over to the time-bonus tally with its counter at 0. This
                                        // happens whether or not every cube has been dropped by
                                        // then.
                                        if (_gameClearIndex > GAME_CLEAR_FRAME_COUNTS) {
                                            _gameClear = false;
                                            _timeBonus = true;
                                            _timeFrameIndex = 0;
                                        }

                                        return;
                                    }

                                    if (_pendingGameLose) {
                                        // In timed stages, the loss is reported after a plain
                                        // delay of GAME_OVER_PENDING_FRAMES frames.
                                        if (timeMode) {
                                            _pendingFrameCount++;

                                            if (_pendingFrameCount > GAME_OVER_PENDING_FRAMES) {
                                                _pendingGameLose = false;
                                                GameView.GetInstance().StageLose();
                                            }
                                        }
                    else {
                                            _pendingFrameCount++;


                                            // Every 12 frames the next row hops, counting from row
                                            // 0: frame 12 is row 0, frame 24 is row 1. Lose is
                                            // raised after 12 * (row + 10)
                                            // frames, which leaves a tail after the last row.
                                            if (_pendingFrameCount % 12 == 0) {
                                                int index = _pendingFrameCount / 12 - 1;
                                                // The index is checked against row because the loop
                                                // runs on past the last row into the tail frames.
                                                // Empty cells are skipped, and every cube in the
                                                // selected row performs SniffStageJump.
                                                if (index >= 0 && index <= row - 1) {
                                                    GameCube cube;
                                                    for (int j = 0; j < colum; j++) {
                                                        if (_cubeData[index, j] != null) {
                                                            cube = _cubeData[index, j].GetComponent(typeof(GameCube)) as GameCube;
                                                            cube.SniffStageJump();
                                                        }
                                                    }
                                                }
                                            }

                                            // For example, with row 9 the loss is reported once
                                            // the counter passes 108 frames. The last row hops at
                                            // frame 108.
                                            if (_pendingFrameCount > 12 * (row + 10)) {
                                                _pendingGameLose = false;
                                                GameView.GetInstance().StageLose();
                                            }
                                        }

                                        // While a loss is pending, the return keeps the timer,
                                        // hints and board building from running.
                                        return;
                                    }

                                    if (_pendingGameVictory) {
                                        // The victory counter only advances on frames with no
                                        // moving cubes. The loss counter in the branch above
                                        // advances unconditionally.
                                        if (!HaveMovingCubes()) {
                                            _pendingFrameCount++;
                                        }

                                        // The modulo test runs even on frames where the counter
                                        // did not advance. A counter that already sits on a
                                        // multiple of GAME_OVER_PENDING_FRAMES, such as 0, reports
                                        // victory on that same frame.
                                        if (_pendingFrameCount % GAME_OVER_PENDING_FRAMES == 0) {
                                            _pendingGameVictory = false;
                                            GameView.GetInstance().StageVictory();
                                        }

                                        return;
                                    }

                                    // A paused game skips the timer, hints, board building and
                                    // birth queue. The effects above still run.
                                    if (_gamePause) {
                                        return;
                                    }

                                    // Elapsed play time is measured in milliseconds of wall-clock
                                    // time since _gameStartTime and pushed to the clock every
                                    // frame. timeLimit is scaled by 1000 for comparison, so a
                                    // limit of 90 times out after 90000 ms.
                                    if (_gamePlaying && !_gamePause && !_timeBonus && !_pendingGameVictory && !_gameClear && !_gamePendingV) {
                                        DateTime timeNow = System.DateTime.Now;
                                        double timeDouble;

                                        TimeSpan timespan = timeNow.Subtract(_gameStartTime);
                                        timeDouble = timespan.TotalMilliseconds;
                                        GameClock.GetInstance().UpdateTime(timeDouble, timeLimit);
                                        if (timeDouble > timeLimit * 1000) {
                                            Debug.Log("GameEngine ||||| time out");

                                            // Pausing here stops this block on later frames
                                            // through the _gamePause test above, once the
                                            // stage-failed window is shown.
                                            GamePause();
                                            MessageWindow.GetInstance().StageFailed();
                                        }

                                        // Idle hint: after more than 4000 ms without a match, and
                                        // only once the first window slide has completed, a hint
                                        // is shown. If no hint can be shown and no swap is
                                        // possible, the board is rebuilt.
                                        timespan = timeNow.Subtract(lastMatchTime);
                                        timeDouble = timespan.TotalMilliseconds;
                                        if (timeDouble > 4000
                                            && gameInitFinished
                                        ) {
                                            if (!ShowHintEx() && !CheckIfCanSwitch()) {
                                                GameReinit();
                                            }
                                            // Resetting lastMatchTime spaces hints at least 4
                                            // seconds apart, even when the player keeps idling.
                                            lastMatchTime = timeNow;
                                        }
                                    }


                                    // Initial board build. Every GAME_INIT_FRMAE_GAP frames, the
                                    // inner loop handles colum cells in sequence, advancing the
                                    // column and wrapping to the next row. When it starts at
                                    // column 0, that fills one row per tick.
                                    if (InState(GAME_STATE_INIT)) {
                                        if (_gameInitFrameIndex % GAME_INIT_FRMAE_GAP == 0) {
                                            for (int k = 0; k < colum; k++) {
                                                // A cube is created only on cells that are not walls
                                                // and not one of the five no-fruit blank or mud
                                                // backgrounds.
                                                if (!StageManager.GetInstance().BackgroundBlockWall(_gameInitIndexX, _gameInitIndexY) &&
                                                    !StageManager.GetInstance().BackgroundBlockBlankNoFruit(_gameInitIndexX, _gameInitIndexY) &&
                                                    !StageManager.GetInstance().BackgroundBlankNoFruitMud(_gameInitIndexX, _gameInitIndexY) &&
                                                    !StageManager.GetInstance().BackgroundBlankNoFruitMud1(_gameInitIndexX, _gameInitIndexY) &&
                                                    !StageManager.GetInstance().BackgroundBlankNoFruitMud2(_gameInitIndexX, _gameInitIndexY) &&
                                                    !StageManager.GetInstance().BackgroundBlankNoFruitMud3(_gameInitIndexX, _gameInitIndexY)
                                                ) {
                                                    // The type is built up by later assignments
                                                    // overriding earlier ones. First comes the random
                                                    // type, then the diamond, then the fixed layouts for
                                                    // certain stage numbers, then the background
                                                    // overrides (flower, enemies, key, bug), and finally
                                                    // the egg substitution. Where several flags match
                                                    // one cell, the last check wins.
                                                    int type = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);
                                                    // ONLY for DIAMOND MODE!!!
                                                    // sequentially generate diamond cube
                                                    if (
                                                                                        StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_DIAMOND &&
                                                                                        _gameInitIndexX == StageManager.GetInstance().GetToppestRow() && // diamond generated ONLY in the debris row
                                                                                        _gameInitIndexY == _nextDiamondPos &&
                                                                                        type != 100) { // this pos allocated for diamond
                                                        // Diamonds are placed only in the top row reported
                                                        // by StageManager, at column _nextDiamondPos. The
                                                        // count rises only when the random type was not
                                                        // already 100.
                                                        Debug.Log("===== Generate a diamond!");
                                                        type = 100;
                                                        _currentDiamondNum++;
                                                    }


                                                    // For these stage numbers, the cell type comes from
                                                    // a fixed table indexed by row and column. It
                                                    // replaces the random and diamond choices.
                                                    if (UserManager.GetInstance().Stage == 1) {
                                                        type = stage1[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    if (UserManager.GetInstance().Stage == 11) {
                                                        type = stage11[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    if (UserManager.GetInstance().Stage == 21) {
                                                        type = stage21[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    if (UserManager.GetInstance().Stage == 61) {
                                                        type = stage61[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    if (UserManager.GetInstance().Stage == 71) {
                                                        type = stage71[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    if (UserManager.GetInstance().Stage == 101) {
                                                        type = stage101[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    if (UserManager.GetInstance().Stage == 151) {
                                                        type = stage151[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    if (UserManager.GetInstance().Stage == 201) {
                                                        type = stage201[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    if (UserManager.GetInstance().Stage == 251) {
                                                        type = stage251[_gameInitIndexX, _gameInitIndexY];
                                                    }

                                                    // Flower and bug cells clear their background flag
                                                    // (to blank or the matching mud level) once their
                                                    // cube is created. This keeps the background from
                                                    // marking them again.
                                                    if (StageManager.GetInstance().BackgroundFlower1(_gameInitIndexX, _gameInitIndexY)) {
                                                        type = 46;
                                                        StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                                                    }

                                                    if (StageManager.GetInstance().BackgroundBlockEnemy3(_gameInitIndexX, _gameInitIndexY)) {
                                                         type = 13; 
                                                    }

                                                    if (StageManager.GetInstance().BackgroundChainKey(_gameInitIndexX, _gameInitIndexY)) {
                                                         type = 62; 
                                                    }

                                                    if (StageManager.GetInstance().BackgroundBlockEnemy2(_gameInitIndexX, _gameInitIndexY)) { 
                                                        type = 14; 
                                                    }

                                                    if (StageManager.GetInstance().BackgroundBlockEnemy1(_gameInitIndexX, _gameInitIndexY)) { 
                                                        type = 15; 
                                                    }

                                                    if (StageManager.GetInstance().BackgroundBlankFruitBug(_gameInitIndexX, _gameInitIndexY)) {
                                                        type = 26;
                                                        StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                                                    }

                                                    if (StageManager.GetInstance().BackgroundBlankFruitBugMud(_gameInitIndexX, _gameInitIndexY)) {
                                                        type = 26;
                                                        StageManager.GetInstance().SetBackgroundMud(_gameInitIndexX, _gameInitIndexY);
                                                    }

                                                    if (StageManager.GetInstance().BackgroundBlankFruitBugMud1(_gameInitIndexX, _gameInitIndexY)) {
                                                        type = 26;
                                                        StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                                                    }

                                                    if (StageManager.GetInstance().BackgroundBlankFruitBugMud2(_gameInitIndexX, _gameInitIndexY)) {
                                                        type = 26;
                                                        StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
                                                    }

                                                    if (StageManager.GetInstance().BackgroundBlankFruitBugMud3(_gameInitIndexX, _gameInitIndexY)) {
                                                        type = 26;
                                                        StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
                                                    }

                                                    // In egg stages, or stages that gather eggs, type 4
                                                    // becomes type 31.
                                                    if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg()) {
                                                        if (type == 4) {
                                                            type = 31;
                                                        }
                                                    }

                                                    // === common part of geting a fruit generated ====
                                                    GameObject cubeIns = UnityEngine.Object.Instantiate(cubePrefab);
                                                    cubeIns.transform.parent = _gamePanel.transform;
                                                    cubeIns.transform.localScale = new Vector3(1f, 1f, 1f);
                                                    // GetCubePosition places the cube at its final grid
                                                    // spot, and StartMove below then starts it from
                                                    // outside the board.
                                                    cubeIns.transform.localPosition = GetCubePosition(_gameInitIndexX, _gameInitIndexY);

                                                    GameCube cube = cubeIns.GetComponent(typeof(GameCube)) as GameCube;

                                                    // if background is trapped block, turn it to trapped cube
                                                    if (StageManager.GetInstance().BackgroundBlockBlankTrappedFruit(_gameInitIndexX, _gameInitIndexY)) {
                                                        if (_trappedFruit1 == null) {
                                                            _trappedFruit1 = cubeIns;
                                                            _trappedFruit1Type = type;
                                                            cube.TrappedType = 1;
                                                            cube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
                                                        }
                                                        else {
                                                            _trappedFruit2 = cubeIns;
                                                            _trappedFruit2Type = type;
                                                            cube.TrappedType = 1;
                                                            cube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
                                                        }
                                                        cube.TrappedCredit = 0;
                                                        cube.Trapped = true;
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(_gameInitIndexX, _gameInitIndexY)) {
                                                        if (_trappedFruit1 == null) {
                                                            _trappedFruit1 = cubeIns;
                                                            _trappedFruit1Type = type;
                                                            cube.TrappedType = 2;
                                                            cube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
                                                        }
                                                        else {
                                                            _trappedFruit2 = cubeIns;
                                                            _trappedFruit2Type = type;
                                                            cube.TrappedType = 2;
                                                            cube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
                                                        }
                                                        cube.TrappedCredit = 0;
                                                        cube.Trapped = true;
                                                    }

                                                    // The grid coordinate is set before StartMove and
                                                    // SetCubeType, so the cube knows its cell when its
                                                    // movement and type are applied.
                                                    cube.SetGameCoordinate(_gameInitIndexX, _gameInitIndexY);

                                                    cube.StartMove(1f); // the cube reside outside of game area ceiling firstly
                                                    cube.SetCubeType(type, false);

                                                    // Only the first matching background in this else-if
                                                    // chain decorates the cube. In egg-gathering stages,
                                                    // chained and locked cells re-roll type 31 until
                                                    // another type comes up, and then reapply it.
                                                    if (StageManager.GetInstance().BackgroundBlockChain(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableChain1();
                                                        if (StageManager.GetInstance().IsGatherEgg() && type == 31) {
                                                            while (type == 31) {
                                                                type = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);
                                                            }
                                                            cube.SetCubeType(type, false);
                                                        }
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlockDChain(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableChain2(false);
                                                        if (StageManager.GetInstance().IsGatherEgg() && type == 31) {
                                                            while (type == 31) {
                                                                type = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);
                                                            }
                                                            cube.SetCubeType(type, false);
                                                        }
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlockTChain(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableChain3();
                                                        if (StageManager.GetInstance().IsGatherEgg() && type == 31) {
                                                            while (type == 31) {
                                                                type = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);
                                                            }
                                                            cube.SetCubeType(type, false);
                                                        }
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundChainLock(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableChainLock();
                                                        if (StageManager.GetInstance().IsGatherEgg() && type == 31) {
                                                            while (type == 31) {
                                                                type = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);
                                                            }
                                                            cube.SetCubeType(type, false);
                                                        }
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundSpreadIce(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableSpreadIce(0);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundCaseJewelRed(_gameInitIndexX, _gameInitIndexY)) {
                                                        // Each jewel case gets its own type code and the
                                                        // shared case target from StageManager.
                                                        cube.EnableCase(55, StageManager.GetInstance().GetCaseTarget());
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundCaseJewelWhite(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableCase(57, StageManager.GetInstance().GetCaseTarget());
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundCaseJewelBlue(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableCase(56, StageManager.GetInstance().GetCaseTarget());
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundCaseJewelPurple(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableCase(59, StageManager.GetInstance().GetCaseTarget());
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundCaseJewelGreen(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableCase(58, StageManager.GetInstance().GetCaseTarget());
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole1(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(1);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole2(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(2);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole3(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(3);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole4(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(4);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole5(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(5);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole6(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(6);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole7(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(7);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole8(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(8);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundBlackHole9(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableBlackHole(9);
                                                    }
                                                    else if (StageManager.GetInstance().BackgroundWhiteMine1(_gameInitIndexX, _gameInitIndexY)) {
                                                        cube.EnableWhiteMine1();
                                                    }

                                                    // Each new cube is added to allCubes and reported
                                                    // through NotifyCubeBirth with its type and cell.
                                                    allCubes.Add(cubeIns);
                                                    NotifyCubeBirth(cubeIns, type, _gameInitIndexX, _gameInitIndexY);
                                                }
                                                else if (StageManager.GetInstance().BackgroundBlockBlankNoFruit(_gameInitIndexX, _gameInitIndexY) ||
                                                    StageManager.GetInstance().BackgroundBlankNoFruitMud(_gameInitIndexX, _gameInitIndexY) ||
                                                    StageManager.GetInstance().BackgroundBlankNoFruitMud1(_gameInitIndexX, _gameInitIndexY) ||
                                                    StageManager.GetInstance().BackgroundBlankNoFruitMud2(_gameInitIndexX, _gameInitIndexY) ||
                                                    StageManager.GetInstance().BackgroundBlankNoFruitMud3(_gameInitIndexX, _gameInitIndexY)) {
                                                    // No-fruit cells are recorded as 0 in _data. Wall
                                                    // cells leave _data as it was.
                                                    _data[_gameInitIndexX, _gameInitIndexY] = 0;
                                                }

                                                _gameInitIndexY += 1;
                                                if (_gameInitIndexY >= colum) {
                                                    _gameInitIndexY = 0;
                                                    _gameInitIndexX += 1;
                                                }
                                                // After the last row, the state moves to ready, the
                                                // top banner is shown and post-init runs. A full row
                                                // is processed per tick, so the inner loop ends on
                                                // the same iteration.
                                                if (_gameInitIndexX >= row) {
                                                    ToState(GAME_STATE_READY);
                                                    GameTopBannerView.GetInstance().ShowWindow();
                                                    GamePostInit();
                                                }
                                            }
                                        }
                                        // The frame counter advances every frame while
                                        // initialising, not only on build ticks, so building
                                        // happens on every GAME_INIT_FRMAE_GAP-th frame.
                                        _gameInitFrameIndex++;
                                    }

                                    if (birthQueue != null && birthQueue.Count > 0) {
                                        Debug.Log("birthQueueIndex=" + birthQueueIndex);
                                        birthQueueIndex++;
                                        // Any integer modulo 1 is 0, so one queued birth is
                                        // handled on every frame the queue has entries.
                                        if (birthQueueIndex % 1 == 0) {
                                            birthOneCubeDo((int)birthQueue.Dequeue());
                                        }
                                    }
                }

                /// <summary>
                /// Scans every cube in allCubes without stopping early and reports whether any is a
                /// power cube. An empty list returns false.
                /// </summary>
                private bool HavePowerFruits () {
                                bool ret = false;
                                GameCube cube;
                                foreach (GameObject cubeObj in allCubes) {
                                    cube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
                                    if (cube.IsPowerCube ()) {
                                        ret = true;
                                    }
                                }
                                return ret;
                }

                /// <summary>
                /// Destroys every power cube in allCubes and returns true if at least one was
                /// found. Splash time uses the false result to move on to firing bullets.
                /// </summary>
                private bool InvokeAllPowerFruits () {
                                bool ret = false;
                                GameCube cube;
                                foreach (GameObject cubeObj in allCubes) {
                                    cube = cubeObj.GetComponent (typeof(GameCube)) as GameCube;
                                    if (cube.IsPowerCube ()) {
                                                                ret = true;
                                                                cube.DestroyMe ();
                                    }
                                }
                                return ret;
                }

                /// <summary>
                /// True only during splash time while HavePowerSplashing reports an active splash.
                /// Outside splash time it is always false.
                /// </summary>
                public bool SplashingCubes{
                                get{
                                                if (!_splashTime) { 
                                                                return false;
                                                } else { // _splashing TIME
                                                                if(HavePowerSplashing ()){
                                                                                return true;
                                                                }
                                                                return false;
                                                }
                                }
                }

                /// <summary>
                /// Transform.Find with a plain name looks only at direct children of the game
                /// panel. This is true while an instantiated trapped-bullet object, which gets the
                /// "(Clone)" suffix from Instantiate, sits directly under it.
                /// </summary>
                public bool TrapBulletFlying{
                                get{
                                                if (_gamePanel.transform.Find ("cubeTrappedBullet(Clone)") != null) {
                                                                return true;
                                                }
                                                
                                                return false;
                                }
                }

                /// <summary>
                /// Reports the raw splash-time flag, whether or not anything is currently
                /// splashing.
                /// </summary>
                public bool Splashing {
                                get {
                                                return _splashTime;
                                }
                }

                // r is window row level!
                public void CheckPowerFruitFlyAgain (int r) {
                                // The passed value is subtracted from 9 to get the grid row. For
                                // example, 2 selects row 7, and the value -1 sent from the window
                                // slide selects row 10. Empty cells are skipped, and each power
                                // cube in that row flies to a random fruit.
                                r = 9 - r;

                                for (int j = 0; j < colum; j++) {
                                                if (_cubeData[r, j] == null) {
                                                                continue;
                                                }
                                                GameCube cube = _cubeData [r, j].GetComponent (typeof(GameCube)) as GameCube;
                                                if (cube.IsPowerCube ()) {
                                                                cube.FruitPowerFlyToRandomFruit ();
                                                }
                                }
                }

                /// <summary>
                /// A splash plays its sound, then triggers row powers and then column powers at the
                /// given cell.
                /// </summary>
                public void NotifySplashAt(int xCo, int yCo) {
                                MusicManager.GetInstance().PlaySE(11, channel: 2);
                                InvokeRowPowerAt(xCo, yCo);
                                InvokeColumPowerAt(xCo, yCo);
                }

                /// <summary>
                /// Picks a cube for a pig to occupy. It makes up to 1000 random picks inside the
                /// visible window: rows from _currentWindowStartRow up to but not including the
                /// start plus CURRENT_WINDOW_HEIGHT, and any column. Each pick rejects empty cells
                /// and special, chained, iced, egg, key and trapped cubes.
                /// </summary>
                public GameObject GetARandomFruitForPig(out int xCo, out int yCo) {
                                GameCube cube;
                                bool found = false;
                                int loop = 0;

                                xCo = yCo = 0;

                                while (loop < 1000) {
                                                loop++;
                                                xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + CURRENT_WINDOW_HEIGHT);
                                                yCo = UnityEngine.Random.Range(0, colum);
                                                if (_cubeData[xCo, yCo] == null) {
                                                                continue;
                                                }
                                                cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

                                                if (cube.IsPowerCube()) {
                                                                continue;
                                                }

                                                if (cube.IsDiamondCube()) {
                                                                continue;
                                                }

                                                if (cube.IsEnemyCube()) {
                                                                continue;
                                                }

                                                if (cube.IsBugCube()) {
                                                                continue;
                                                }

                                                if (cube.IsPigCube()) {
                                                                continue;
                                                }

                                                if (cube.IsFlowerCube()) {
                                                                continue;
                                                }


                                                if (cube.IsChained()) {
                                                                continue;
                                                }

                                                if (cube.IsSpreadIce()) {
                                                                continue;
                                                }

                                                if (cube.IsEggCube()) {
                                                                continue;
                                                }

                                                if (cube.IsKey()) {
                                                                continue;
                                                }

                                                //FIX. Avoid to pose pig on white mine!!! until white mines num >= 6!!!
                                                if (StageData.GetInstance().GetStageMineNum() > 0 && StageData.GetInstance().GetCubeTypeCount() < 6 && cube.GetCubeType() == 6) {
                                                    continue;
                                                }

                                                if (cube.Trapped) {
                                                                continue;
                                                }

                                                found = true;
                                                break;
                                }

                                // If every random pick fails, the whole of allCubes is scanned in
                                // order and the first cube passing a shorter filter list is
                                // returned. That list has no egg or mine checks and no window
                                // limit. If none passes, null is returned with the coordinates of
                                // the last random pick left in the out parameters.
                                if (!found) { // no fruit found by random picking
                                                foreach (GameObject cubeObj in allCubes) {
                                                                cube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;

                                                                if (cube.IsPowerCube()) {
                                                                                continue;
                                                                }

                                                                if (cube.IsDiamondCube()) {
                                                                                continue;
                                                                }

                                                                if (cube.IsEnemyCube()) {
                                                                                continue;
                                                                }

                                                                if (cube.IsBugCube()) {
                                                                                continue;
                                                                }

                                                                if (cube.IsPigCube()) {
                                                                                continue;
                                                                }

                                                                if (cube.IsFlowerCube()) {
                                                                                continue;
                                                                }

                                                                if (cube.IsKey()) {
                                                                                continue;
                                                                }


                                                                if (cube.IsChained()) {
                                                                                continue;
                                                                }

                                                                if (cube.IsSpreadIce()) {
                                                                                continue;
                                                                }

                                                                if (cube.Trapped) {
                                                                                continue;
                                                                }
                                                                xCo = cube.GetCOX();
                                                                yCo = cube.GetCOY();
                                                                return cubeObj;
                                                }
                                }
                                else {
                                                // On a random hit, the out coordinates already hold
                                                // the chosen cell.
                                                return _cubeData[xCo, yCo];
                                }

                                return null;
                }
}
