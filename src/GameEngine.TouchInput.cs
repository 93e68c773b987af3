/*
 * Handles Escape-key navigation and single-finger drag selection over a grid of cubes, plus
 * helpers for swapping, destroying and type-checking cells and for building the tile background.
 * OnGUI first turns an Escape press and release into a UI action; while _dragging is set, it
 * follows touch 0 and maps the finger to one of the eight neighbours of the last selected cell
 * through GetCubeByScreenPos and IsHitCube. IsValidConnect then accepts or rejects that neighbour,
 * and an accepted cell becomes the new anchor in _lastDragX/_lastDragY and is pushed onto
 * lineStack. Cells are indexed [x, y], with x checked against row and y against colum. _data holds
 * each cell's type, and Switch and ReSwitch set it to -2 while cubes move; _cubeData holds each
 * cell's GameObject or null. GenerateGameTileBackground uses NotValidCube to place a tile sprite
 * under each non-wall cell and a border piece on each side that faces a non-playable cell.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

    /// <summary>
    /// Escape is handled in two steps: escPressed is set on key-down and must still be set on
    /// key-up, so a key-up with no matching key-down here does nothing.
    /// </summary>
    void OnGUI()
    {
        if( Input.GetKeyDown( KeyCode.Escape ) ) {
            escPressed = true;
        }
        // An open message window takes priority and is only hidden. Otherwise the action depends
        // on the id returned by CurrentView(). Every handled case returns, so no drag processing
        // runs in that call. View ids not listed fall through to the drag code.
        if( Input.GetKeyUp( KeyCode.Escape ) && escPressed) {
            escPressed = false;
            if( MessageWindow.GetInstance().IsMessageWindowOn() ) {
                // The click sound plays only when sound effects are enabled; each branch below
                // repeats this check.
                if( SettingManager.GetInstance().IsSEEnable() ) {
                    MusicManager.GetInstance().PlayButtonClickSound();
                }
                MessageWindow.GetInstance().Hide();
                return;
            } else {
                switch( UIManager.GetInstance().CurrentView() ) {
                // View id 2 opens the pause window.
                case 2 :
                    if( SettingManager.GetInstance().IsSEEnable() ) {
                        MusicManager.GetInstance().PlayButtonClickSound();
                    }
                    MessageWindow.GetInstance().ShowPauseWindow();
                    return;
                // View ids 1 and 13 share one action. If the stage view is showing, Escape closes
                // the stage description and hides the leaderboard panel; otherwise it asks for
                // quit confirmation with message type 8.
                case 1 :
                case 13 :
                    if( SettingManager.GetInstance().IsSEEnable() ) {
                        MusicManager.GetInstance().PlayButtonClickSound();
                    }
                    if( MainView.GetInstance().IsStageViewShow() ) {
                        MessageWindow.GetInstance().CloseStageDescWindow();
                        FacebookLeaderboardPannel.GetInstance().HideWindow();
                    } else {
                        MessageWindow.GetInstance().ShowMessage("Quit game?", "Are you sure to quit game?", 8);
                    }
                    return;
                // View id 4 is left by showing view 13.
                case 4 :
                    if( SettingManager.GetInstance().IsSEEnable() ) {
                        MusicManager.GetInstance().PlayButtonClickSound();
                    }
                    UIManager.GetInstance().ShowView(13);
                    return;
                }
            }
        }
        // Only the first touch is followed, and only while _dragging is set. The Moved phase
        // extends the chain, and the Ended phase below stops the drag.
        if( _dragging && Input.touchCount > 0 ) {
            Touch touch = Input.GetTouch(0);
            if( touch.phase == TouchPhase.Moved ) {
                // The touch position is in screen pixels. It is converted to world space so it can
                // be compared with cube transform positions in IsHitCube.
                Vector3 position = new Vector3( Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0 );
                Vector3 worldPos = _camera.ScreenToWorldPoint(position);
                // check on line active
                ShowActiveDragLine(worldPos);

                // check collide with an active cube
                int x, y;
                // Only the eight neighbours of the last selected cell are tested, and x and y come
                // back as -1 when none is hit. A finger that jumps past a cell therefore adds
                // nothing in this event.
                GetCubeByScreenPos(worldPos.x, worldPos.y, out x, out y);
                // When CheckLineReverse returns true, no cell is added in this event; only the
                // drag line and the count display are updated.
                if( CheckLineReverse(x, y) ) {
                } else {
                    // Hovering over the current anchor adds nothing. A miss of (-1, -1) is
                    // rejected by the negative-coordinate check in IsValidConnect.
                    if( !(x==_lastDragX && y ==_lastDragY)) {
                        // result is the direction code 1 to 8 from the previous anchor to (x, y),
                        // or -1 when the move is rejected.
                        int result = IsValidConnect(x, y, _lastDragX, _lastDragY);

                        // Logs every attempted connection with both cells and the result code, so
                        // it fires on each Moved event that reaches a new cell.
                        Debug.Log("[" + x + "," + y + "]  [" + _lastDragX + "," + _lastDragY 
                                  + "]  connect = " + result);
                        // The eight branches are identical except for the value passed to
                        // SetSelectedType on the previous cell, which stores the direction toward
                        // the new cell. For example, with the anchor at (3,4) and the finger on
                        // (3,3), the result is 1, so cell (3,4) gets selected type 1. Any change
                        // must be made in all eight branches.
                        if(result == 1) {
                            GameCube script = _cubeData[_lastDragX, _lastDragY].GetComponent(typeof(GameCube)) as GameCube;
                            script.SetSelectedType(1);

                            script = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                            // _selectedJewels counts the cells added to the chain.
                            // shadowPowerSelectedNum counts the power cubes among them;
                            // shadowDirect keeps the first power cube's direction and
                            // lastShadowDirect the latest one.
                            _selectedJewels ++;
                            if( script.IsPowerCube() ) {
                                shadowPowerSelectedNum ++;
                                if( shadowPowerSelectedNum == 1 ) {
                                    shadowDirect = script.GetPowerDirect();
                                }
                                lastShadowDirect = script.GetPowerDirect();
                            }
                            // Once Selected is true, IsValidConnect rejects this cell, so the
                            // chain cannot pass through it again.
                            script.Selected = true;

                            // In egg mode, or when the stage gathers eggs, the script of the
                            // newest cell is kept in _lastEggScript.
                            if( StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg() ) {
                                _lastEggScript = script;
                            }
                            // The new cell becomes the anchor for the next neighbour search.
                            // ShowShadowAt gets (-1, -1), which lies outside the grid.
                            _lastDragX = x;
                            _lastDragY = y;
                            ShowShadowAt(-1, -1);

                            // Two entries are pushed per cell, x then y, so anything that pops
                            // lineStack gets y before x.
                            lineStack.Push(_lastDragX);
                            lineStack.Push(_lastDragY);

                            PlayFruitSelectSound();

                            // NotifyCubeSelected receives the anchor after it has been updated,
                            // that is, the newly added cell.
                            NotifyCubeSelected(_lastDragX, _lastDragY);
                        } else if(result ==2) {
                            GameCube script = _cubeData[_lastDragX, _lastDragY].GetComponent(typeof(GameCube)) as GameCube;
                            script.SetSelectedType(2);

                            script = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                            _selectedJewels ++;
                            if( script.IsPowerCube() ) {
                                shadowPowerSelectedNum ++;
                                if( shadowPowerSelectedNum == 1 ) {
                                    shadowDirect = script.GetPowerDirect();
                                }
                                lastShadowDirect = script.GetPowerDirect();
                            }
                            script.Selected = true;

                            if( StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg() ) {
                                _lastEggScript = script;
                            }
                            _lastDragX = x;
                            _lastDragY = y;
                            ShowShadowAt(-1, -1);

                            lineStack.Push(_lastDragX);
                            lineStack.Push(_lastDragY);

                            PlayFruitSelectSound();

                            NotifyCubeSelected(_lastDragX, _lastDragY);
                        } else if(result ==3) {
                            GameCube script = _cubeData[_lastDragX, _lastDragY].GetComponent(typeof(GameCube)) as GameCube;
                            script.SetSelectedType(3);

                            script = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                            _selectedJewels ++;
                            if( script.IsPowerCube() ) {
                                shadowPowerSelectedNum ++;
                                if( shadowPowerSelectedNum == 1 ) {
                                    shadowDirect = script.GetPowerDirect();
                                }
                                lastShadowDirect = script.GetPowerDirect();
                            }
                            script.Selected = true;

                            if( StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg() ) {
                                _lastEggScript = script;
                            }
                            _lastDragX = x;
                            _lastDragY = y;
                            ShowShadowAt(-1, -1);

                            lineStack.Push(_lastDragX);
                            lineStack.Push(_lastDragY);

                            PlayFruitSelectSound();

                            NotifyCubeSelected(_lastDragX, _lastDragY);
                        } else if(result ==4) {
                            GameCube script = _cubeData[_lastDragX, _lastDragY].GetComponent(typeof(GameCube)) as GameCube;
                            script.SetSelectedType(4);

                            script = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                            _selectedJewels ++;
                            if( script.IsPowerCube() ) {
                                shadowPowerSelectedNum ++;
                                if( shadowPowerSelectedNum == 1 ) {
                                    shadowDirect = script.GetPowerDirect();
                                }
                                lastShadowDirect = script.GetPowerDirect();
                            }
                            script.Selected = true;

                            if( StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg() ) {
                                _lastEggScript = script;
                            }
                            _lastDragX = x;
                            _lastDragY = y;
                            ShowShadowAt(-1, -1);

                            lineStack.Push(_lastDragX);
                            lineStack.Push(_lastDragY);

                            PlayFruitSelectSound();

                            NotifyCubeSelected(_lastDragX, _lastDragY);
                        } else if(result ==5) {
                            GameCube script = _cubeData[_lastDragX, _lastDragY].GetComponent(typeof(GameCube)) as GameCube;
                            script.SetSelectedType(5);

                            script = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                            _selectedJewels ++;
                            if( script.IsPowerCube() ) {
                                shadowPowerSelectedNum ++;
                                if( shadowPowerSelectedNum == 1 ) {
                                    shadowDirect = script.GetPowerDirect();
                                }
                                lastShadowDirect = script.GetPowerDirect();
                            }
                            script.Selected = true;

                            if( StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg() ) {
                                _lastEggScript = script;
                            }
                            _lastDragX = x;
                            _lastDragY = y;
                            ShowShadowAt(-1, -1);

                            lineStack.Push(_lastDragX);
                            lineStack.Push(_lastDragY);

                            PlayFruitSelectSound();

                            NotifyCubeSelected(_lastDragX, _lastDragY);
                        } else if(result ==6) {
                            GameCube script = _cubeData[_lastDragX, _lastDragY].GetComponent(typeof(GameCube)) as GameCube;
                            script.SetSelectedType(6);

                            script = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                            _selectedJewels ++;
                            if( script.IsPowerCube() ) {
                                shadowPowerSelectedNum ++;
                                if( shadowPowerSelectedNum == 1 ) {
                                    shadowDirect = script.GetPowerDirect();
                                }
                                lastShadowDirect = script.GetPowerDirect();
                            }
                            script.Selected = true;

                            if( StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg() ) {
                                _lastEggScript = script;
                            }
                            _lastDragX = x;
                            _lastDragY = y;
                            ShowShadowAt(-1, -1);

                            lineStack.Push(_lastDragX);
                            lineStack.Push(_lastDragY);

                            PlayFruitSelectSound();

                            NotifyCubeSelected(_lastDragX, _lastDragY);
                        } else if(result ==7) {
                            GameCube script = _cubeData[_lastDragX, _lastDragY].GetComponent(typeof(GameCube)) as GameCube;
                            script.SetSelectedType(7);

                            script = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                            _selectedJewels ++;
                            if( script.IsPowerCube() ) {
                                shadowPowerSelectedNum ++;
                                if( shadowPowerSelectedNum == 1 ) {
                                    shadowDirect = script.GetPowerDirect();
                                }
                                lastShadowDirect = script.GetPowerDirect();
                            }
                            script.Selected = true;

                            if( StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg() ) {
                                _lastEggScript = script;
                            }
                            _lastDragX = x;
                            _lastDragY = y;
                            ShowShadowAt(-1, -1);

                            lineStack.Push(_lastDragX);
                            lineStack.Push(_lastDragY);

                            PlayFruitSelectSound();

                            NotifyCubeSelected(_lastDragX, _lastDragY);
                        } else if(result ==8) {
                            GameCube script = _cubeData[_lastDragX, _lastDragY].GetComponent(typeof(GameCube)) as GameCube;
                            script.SetSelectedType(8);

                            script = _cubeData[x, y].GetComponent(typeof(GameCube)) as GameCube;
                            _selectedJewels ++;
                            if( script.IsPowerCube() ) {
                                shadowPowerSelectedNum ++;
                                if( shadowPowerSelectedNum == 1 ) {
                                    shadowDirect = script.GetPowerDirect();
                                }
                                lastShadowDirect = script.GetPowerDirect();
                            }
                            script.Selected = true;

                            if( StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_EGG || StageManager.GetInstance().IsGatherEgg() ) {
                                _lastEggScript = script;
                            }
                            _lastDragX = x;
                            _lastDragY = y;
                            ShowShadowAt(-1, -1);

                            lineStack.Push(_lastDragX);
                            lineStack.Push(_lastDragY);

                            PlayFruitSelectSound();

                            NotifyCubeSelected(_lastDragX, _lastDragY);
                        }
                    }
                }
                // show fruit num dragged
                ShowFruitNumDragged(worldPos.x, worldPos.y);
            }

            // The phase is read again after the Moved handling. Ending the touch clears _dragging,
            // so NotifyDragStopped runs once, and later touch events are ignored until _dragging
            // is set again.
            if (Input.GetTouch(0).phase == TouchPhase.Ended ) {
                _dragging = false;

                NotifyDragStopped();
            }
        }
    }

    /// <summary>
    /// Returns a direction code for (xCo, yCo) relative to (lx, ly): 1 is y-1, 2 is y+1, 3 is x+1,
    /// 4 is x-1, 5 is (x+1, y-1), 6 is (x-1, y-1), 7 is (x+1, y+1) and 8 is (x-1, y+1). For
    /// example, previous cell (2,2) and target (1,3) give 8. It returns -1 when the range checks
    /// fail, the types differ, the cell is empty, the cube is already selected, or the target is
    /// not adjacent.
    /// </summary>
    int IsValidConnect(int xCo, int yCo, int lx, int ly) {
        if( xCo < 0 || xCo > row ) {
            return -1;
        }
        if( yCo < 0 || yCo > colum ) {
            return -1;
        }
        // Only a cell whose _data type equals the previous cell's type can join the chain. A cell
        // marked -2 during a swap matches only another -2 cell.
        if( _data[xCo, yCo] != _data[lx, ly] ) {
            return -1;
        }
        if( _cubeData[xCo, yCo] == null ) {
            return -1;
        }
        GameCube script = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        if( script.Selected ) {
            return -1;
        }
        // The eight positions cannot overlap, so the order of these tests does not change the
        // result. The same cell, or any cell two or more steps away, falls through to -1.
        if( xCo == lx && yCo == ly -1 ) {
            return 1;
        } else if( xCo == lx && yCo == ly +1 ) {
            return 2;
        } else if( yCo == ly && xCo == lx +1 ) {
            return 3;
        } else if( yCo == ly && xCo == lx -1 ) {
            return 4;
        } else if( xCo == lx+1 && yCo == ly -1 ) {
            return 5;
        } else if( xCo == lx-1 && yCo == ly -1 ) {
            return 6;
        } else if( xCo == lx+1 && yCo == ly +1) {
            return 7;
        } else if( xCo == lx-1 && yCo == ly +1) {
            return 8;
        }
        return -1;
    }

    /// <summary>
    /// Hit test for one neighbour cell in world space. It returns false for cells outside the grid
    /// or without a cube. Otherwise it tests the point against a box covering the inner 80% of the
    /// tile around the cube's position, and falls back to IsInterect with that box and the
    /// direction code.
    /// </summary>
    private bool IsHitCube( float xp, float yp, int xT, int yT, int direction ) {
        if( xT < 0 || xT >= row ) {
            return false;
        }
        if( yT < 0 || yT >= colum ) {
            return false;
        }
        if( _cubeData[xT, yT] == null) {
            return false;
        }
        GameObject go = _cubeData[xT, yT];
        float halfWidth, halfHeight;
        // Half sizes are tileWidth and tileHeight scaled by this object's localScale. For example,
        // tileWidth 80 with scale 0.01 gives halfWidth 0.4, so the box reaches 0.32 either side of
        // the cube's centre.
        halfWidth = tileWidth * base.transform.localScale.x / 2;
        halfHeight = tileHeight * base.transform.localScale.y / 2;
        float l,r,t,b;
        l = go.transform.position.x - halfWidth * 4 / 5;
        r = go.transform.position.x + halfWidth * 4 / 5;
        b = go.transform.position.y - halfHeight * 4 / 5;
        t = go.transform.position.y + halfHeight * 4 / 5;
        if( xp >= l && xp <= r && yp >= b && yp <= t) {
            return true;
        } else if(IsInterect(new Rect(l, b, r, t), direction)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tests the eight neighbours of the current anchor in a fixed order: the x-1 cells first, then
    /// the same x, then x+1. The first hit wins, which decides the cell when hit regions overlap.
    /// The zeros set first only satisfy the out-parameter rules; every return path overwrites them,
    /// and a miss gives (-1, -1) and false.
    /// </summary>
    private bool GetCubeByScreenPos(float xp, float yp, out int xCo, out int yCo) {
        xCo = 0;
        yCo = 0;
        if( IsHitCube(xp, yp, _lastDragX-1, _lastDragY-1, 6 ) ) {
            xCo = _lastDragX-1;
            yCo = _lastDragY-1;
            return true;
        } else if( IsHitCube( xp, yp, _lastDragX-1, _lastDragY, 2 ) ) {
            xCo = _lastDragX-1;
            yCo = _lastDragY ;
            return true;
        } else if( IsHitCube( xp, yp, _lastDragX-1, _lastDragY+1, 8 ) ) {
            xCo = _lastDragX-1;
            yCo = _lastDragY+1;
            return true;
        } else if( IsHitCube( xp, yp, _lastDragX, _lastDragY-1, 3 ) ) {
            xCo = _lastDragX;
            yCo = _lastDragY - 1;
            return true;
        } else if( IsHitCube( xp, yp, _lastDragX, _lastDragY+1, 4 ) ) {
            xCo = _lastDragX;
            yCo = _lastDragY+1;
            return true;
        } else if( IsHitCube( xp, yp, _lastDragX+1, _lastDragY-1, 5 ) ) {
            xCo = _lastDragX+1;
            yCo = _lastDragY-1;
            return true;
        } else if( IsHitCube( xp, yp, _lastDragX+1, _lastDragY, 1 ) ) {
            xCo = _lastDragX+1;
            yCo = _lastDragY;
            return true;
        } else if( IsHitCube( xp, yp, _lastDragX+1, _lastDragY+1, 7 ) ) {
            xCo = _lastDragX+1;
            yCo = _lastDragY+1;
            return true;
        }

        xCo = -1;
        yCo = -1;
        return false;
    }

    /// <summary>
    /// Ignores presses while a swap is running or while the cell is being destroyed. Otherwise it
    /// stores the pressed cell, which Switch later reads as its first cube. It returns false on all
    /// three paths.
    /// </summary>
    public bool NotifyClickCube( int xCo, int yCo, GameObject cube) {
        if( _switching) {
            return false;
        }
        if( ISDestroying(xCo, yCo)) {
            return false;
        }

        _pressedCubeX = xCo;
        _pressedCubeY = yCo;
        return false;
    }

    /// <summary>
    /// Sends both cubes recorded by Switch back to each other's cells. _switchingPass = true
    /// distinguishes this return move from the first swap, which sets it false. Both old cells get
    /// -2 in _data, so no type check matches them while they move, and ComboManager is told the
    /// move was wrong.
    /// </summary>
    void ReSwitch() {
        _switching = true;
        _switchingPass = true;
        _switchingCount = 0;
        if( _cubeData[_switchingCube1X, _switchingCube1Y] == null ) {
            return;
        }
        if( _cubeData[_switchingCube2X, _switchingCube2Y] == null) {
            return;
        }
        GameCube script;
        script = _cubeData[_switchingCube1X, _switchingCube1Y].GetComponent(typeof(GameCube)) as GameCube;
        script.SetGameCoordinate(_switchingCube2X, _switchingCube2Y);
        script.StartMoveSwitch();
        _data[_switchingCube1X, _switchingCube1Y] = -2;

        script = _cubeData[_switchingCube2X, _switchingCube2Y].GetComponent(typeof(GameCube)) as GameCube;
        script.SetGameCoordinate(_switchingCube1X, _switchingCube1Y);
        script.StartMoveSwitch();
        _data[_switchingCube2X, _switchingCube2Y] = -2;

        ComboManager.GetInstance().Wrong();
    }

    /// <summary>
    /// Expects _pressedCubeX and _pressedCubeY to be set by NotifyClickCube. The null checks run
    /// before any state changes, so an empty cell leaves the swap flags untouched.
    /// </summary>
    void Switch(int xCo, int yCo) {
        if( _cubeData[_pressedCubeX, _pressedCubeY] == null) {
            Debug.Log("Switch   one null");
            return;
        }
        if( _cubeData[xCo, yCo] == null) {
            Debug.Log("Switch   one null");
            return;
        }
        // Both cell coordinates are saved in the _switchingCube fields so that ReSwitch can
        // reverse this exact pair. _switchingCount is reset for the new swap.
        _switching = true;
        _switchingPass = false;
        _switchingCube1X = _pressedCubeX;
        _switchingCube1Y = _pressedCubeY;
        _switchingCube2X = xCo;
        _switchingCube2Y = yCo;
        _switchingCount = 0;
        GameCube script;
        script = _cubeData[_pressedCubeX, _pressedCubeY].GetComponent(typeof(GameCube)) as GameCube;
        script.SetGameCoordinate(xCo, yCo);
        script.StartMoveSwitch();
        // -2 in _data marks the cell as in motion, so type comparisons in IsCubeOfType and
        // IsValidConnect do not match it.
        _data[_pressedCubeX, _pressedCubeY] = -2;

        script = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        script.SetGameCoordinate(_pressedCubeX, _pressedCubeY);
        script.StartMoveSwitch();
        _data[xCo, yCo] = -2;
}

    /// <summary>
    /// Ignores cells outside the grid and rows outside the 9-row window that starts at
    /// _currentWindowStartRow. For example, a start of 4 accepts rows 4 to 12. An empty cell can
    /// still turn its background golden when the stage reports a blank background block there.
    /// </summary>
    void DestroyCube( int xCo, int yCo, int delayFrames = 0) {
        if( xCo < 0 || xCo >= row ) {
            return;
        }
        if( yCo < 0 || yCo >= colum ) {
            return;
        }
        if( xCo< _currentWindowStartRow || xCo >= _currentWindowStartRow + 9) {
            return;
        }
        if( _cubeData[xCo, yCo] == null) {
            if( StageManager.GetInstance().BackgroundBlockBlank(xCo, yCo) ) {
                SetBackgroundGolden(xCo, yCo);
            }
        } else {
            GameCube script = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
            // Power tiles keep their own FruitScore; every other tile gets 100 + scoreFactor *
            // 10.
            if( script.IsPowerCube() ) {
            } else {
                script.FruitScore = 100 + scoreFactor * 10;
            }
            // Case cubes and the three white-mine kinds are not destroyed here, though they still
            // get the score set above. All others get DestroyMe with the given frame delay.
            if( !script.IsCase() && !script.IsWhiteMine1() && !script.IsWhiteMine2()&& !script.IsWhiteMine3() ) {
                script.DestroyMe(delayFrames);
            }
        }
    }

    /// <summary>
    /// Reads the cached script and type arrays instead of calling GetComponent. A cell counts only
    /// if it is in range, has a cached script, has a positive cached type, is not moving, is not
    /// chain-locked and is not a super-bomb power cube; only then is its _data compared with type.
    /// </summary>
    bool IsCubeOfType( int xCo, int yCo, int type) {
        if( xCo < 0 || xCo >= row ) {
            return false;
        }
        if( yCo < 0 || yCo >= colum ) {
            return false;
        }
        if( cubesScriptReflection[xCo, yCo] == null) {
            return false;
        }
        if( cubesTypeReflection[xCo, yCo] <= 0 ) {
            return false;
        }
        if( cubesScriptReflection[xCo, yCo].IsMoving() ) {
            return false;
        }
        if( cubesScriptReflection[xCo, yCo].IsChainLock() ) {
            return false;
        }
        if( cubesScriptReflection[xCo, yCo].IsPowerSuperBomb() ) {
            return false;
        }
        if( _data[xCo, yCo] == type ) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only for an in-range cell whose cube is marked Trapped; out-of-range and empty
    /// cells give false.
    /// </summary>
    bool IsTrappedCube(int xCo, int yCo) {
        if( xCo < 0 || xCo >= row ) {
            return false;
        }
        if( yCo < 0 || yCo >= colum ) {
            return false;
        }
        if( _cubeData[xCo, yCo] == null) {
            return false;
        }
        GameCube script = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        if( script.Trapped ) {
            return true;
        }
        return false;
   }

    /// <summary>
    /// _background1Panel is deactivated rather than destroyed, while every child of
    /// _backgroundPanel is destroyed. Unity's Destroy takes effect at the end of the frame, so
    /// childCount and GetChild(i) stay stable during the index loop.
    /// </summary>
    private void DestroyGameBackground() {
        if( _background1Panel != null ) {
            _background1Panel.gameObject.SetActive(false);
        }
        for(int i=0, j = _backgroundPanel.transform.childCount; i<j;i++) {
            Destroy(_backgroundPanel.transform.GetChild(i).gameObject);
        }
        DestroyGameTileBackground();
    }

    /// <summary>
    /// Returns "F" for an empty cell; otherwise it returns the cube's own type as a string.
    /// </summary>
    private string GetCubeTypeStringEx( int xCo, int yCo ) {
        if( _cubeData[xCo, yCo] == null) {
            return "F";
        }
        GameCube script = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return script.GetCubeType().ToString();
    }

    /// <summary>
    /// Builds "data:cubeType:cachedType". For example, an empty cell with _data 3 and cached type 0
    /// gives "3:F:0". There is no range check, so x and y must be valid indices.
    /// </summary>
    public string GetCubeType( int x, int y ) {
        return _data[x, y].ToString() + ":" + GetCubeTypeStringEx(x, y) + ":" + cubesTypeReflection[x, y];
    }

    public bool HasCubeObject( int x, int y ) {
        return _cubeData[x, y] != null;
    }

    /// <summary>
    /// For each cell, the four mud checks run in order and only the first that matches applies its
    /// mud setting, so a cell gets at most one variant.
    /// </summary>
    private void GamePostInit()
    {
        for(int x = 0; x < row; ++x)
        {
            for(int y = 0; y < colum; ++y)
            {
                if(StageManager.GetInstance().BackgroundBlankNoFruitMud(x, y))
                {
                    StageManager.GetInstance().SetBackgroundMud(x, y);
                }
                else if(StageManager.GetInstance().BackgroundBlankNoFruitMud1(x, y))
                {
                    StageManager.GetInstance().SetBackgroundMud1(x, y);
                }
                else if(StageManager.GetInstance().BackgroundBlankNoFruitMud2(x, y))
                {
                    StageManager.GetInstance().SetBackgroundMud2(x, y);
                }
                else if(StageManager.GetInstance().BackgroundBlankNoFruitMud3(x, y))
                {
                    StageManager.GetInstance().SetBackgroundMud3(x, y);
                }
            }
        }
    }
    /// <summary>
    /// Returns true when, in any of the four straight directions from the cell to the grid edge,
    /// every cell is a wall. A cell on the edge has no cells in one direction, so its loop never
    /// sets ok and the method returns true; for example, (0, 5) returns true from the first check.
    /// </summary>
    private bool IsWallOnBorder( int xCo, int yCo ) {
        if( xCo < 0 || xCo >= row ) {
            return false;
        }
        if( yCo < 0 || yCo >= colum ) {
            return false;
        }
        int i;
        bool ok;
        ok = false;
        for(i=0; i<xCo; i ++) {
            if( !StageManager.GetInstance().BackgroundWallSingle(i, yCo) ) {
                ok = true;
            }
        }
        if( !ok ) {
            return true;
        }
        ok = false;
        for(i=xCo+1; i<row; i ++) {
            if( !StageManager.GetInstance().BackgroundWallSingle(i, yCo) ) {
                ok= true;
            }
        }
        if( !ok ) {
            return true;
        }
        ok = false;
        for(i=0; i<yCo; i ++) {
            if( !StageManager.GetInstance().BackgroundWallSingle(xCo, i) ) {
                ok = true;
            }
        }
        if( !ok ) {
            return true;
        }
        ok = false;
        for(i=yCo+1; i<colum; i ++) {
            if( !StageManager.GetInstance().BackgroundWallSingle(xCo, i) ) {
                ok= true;
            }
        }
        if( !ok ) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true for coordinates outside the grid and for cells the stage marks as walls.
    /// GenerateGameTileBackground uses it to find where a playable cell meets a non-playable one.
    /// </summary>
    private bool NotValidCube( int xCo, int yCo ) {
        if( xCo < 0 || xCo >= row ) {
            return true;
        }
        if( yCo < 0 || yCo >= colum ) {
            return true;
        }
        if( StageManager.GetInstance().BackgroundWallSingle(xCo, yCo) && (!IsWallOnBorder(xCo, yCo) || true)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Relies on Unity's end-of-frame Destroy so the index loop over childCount stays valid.
    /// </summary>
    private void DestroyGameTileBackground() {
        for(int i=0, j = _backgroundTilePanel.transform.childCount; i<j;i++) {
            Destroy(_backgroundTilePanel.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The y index maps to the horizontal position and x to the vertical position: a tile sits at
    /// (y*tileWidth, x*tileHeight). Each non-wall cell gets a tile sprite scaled to the tile size
    /// and stored in _backgroundTileBlockSprite[x, y].
    /// </summary>
    private void GenerateGameTileBackground() {
        int x, y;
        GameObject go;
        UISprite sprite;
        for(x=0; x<row; x++) {
            for(y=0; y<colum; y++) {
                if( !StageManager.GetInstance().BackgroundWallSingle(x, y)) {
                    go = Instantiate(cubeBackgroundPrefab);
                    go.transform.parent = _backgroundTilePanel.transform;
                    go.transform.localScale = new Vector3(tileWidth, tileHeight, 1.0f);
                    go.transform.localPosition = new Vector3(y*tileWidth, x*tileHeight, 1f);
                    sprite = go.GetComponent(typeof(UISprite)) as UISprite;
                    _backgroundTileBlockSprite[x,y] = sprite;
                    sprite.spriteName = "FruitBg2";
                    sprite.alpha = 1.0f;
                } 
                if( !NotValidCube(x, y) ) {
                    // point_1 and point_2 choose the shape of each end of a border piece. The
                    // value is 3 when the diagonal cell beyond that end is playable, 1 when the
                    // cell beside along the edge is playable, and 2 when both are not, which is an
                    // outer corner. For example, cell (2,2) with (1,2) a wall, (1,3) playable, and
                    // (1,1) a wall but (2,1) playable gives "TileBorder_3_1". Each branch below
                    // reassigns both values.
                    int point_1 = 1;
                    int point_2 = 1;
                    int border = 5;
                    // x-1 is the row below, so this is the bottom edge. The piece is rotated 180
                    // degrees and anchored at the cell's right side, offset by border; point_1 is
                    // taken from the y+1 side and point_2 from the y-1 side.
                    if( NotValidCube(x-1, y)) {
                        if( !NotValidCube(x-1, y+1)) {
                            point_1 = 3;
                        } else if( !NotValidCube(x, y+1)) {
                            point_1= 1;
                        } else {
                            point_1 = 2;
                        }
                        if( !NotValidCube(x-1, y-1)) {
                            point_2 = 3;
                        } else if( !NotValidCube(x, y-1)) {
                            point_2 = 1;
                        } else {
                            point_2 = 2;
                        }
                        GameObject bottomBorder = Instantiate(cubeBackgroundPrefab);
                        bottomBorder.transform.parent = _backgroundTilePanel.transform;
                        bottomBorder.name = "bottomBoarder" + x + "_" + y;
                        sprite = bottomBorder.GetComponent(typeof(UISprite)) as UISprite;
                        sprite.spriteName = "TileBorder_" + point_1 + "_" + point_2;
                        sprite.MarkAsChanged();
                        // Unlike the tile sprite, each border piece is sized by NGUI's
                        // MakePixelPerfect to the sprite's own pixel size rather than to tileWidth
                        // and tileHeight.
                        sprite.MakePixelPerfect();
                        bottomBorder.transform.localPosition = new Vector3((y+1)*tileWidth + border, x*tileHeight, 1f);
                        bottomBorder.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
                    }
                    // Top edge, facing x+1. The piece is not rotated and is anchored at the cell's
                    // left side shifted by -border at height (x+1)*tileHeight; point_1 is taken
                    // from the y-1 side.
                    if( NotValidCube(x+1, y)) {
                        if( !NotValidCube(x+1, y-1)) {
                            point_1 = 3;
                        } else if( !NotValidCube(x, y-1)) {
                            point_1= 1;
                        } else {
                            point_1 = 2;
                        }
                        if( !NotValidCube(x+1, y+1)) {
                            point_2 = 3;
                        } else if( !NotValidCube(x, y+1)) {
                            point_2 = 1;
                        } else {
                            point_2 = 2;
                        }
                        GameObject topBorder = Instantiate(cubeBackgroundPrefab);
                        topBorder.transform.parent = _backgroundTilePanel.transform;
                        topBorder.name = "topBoarder" + x + "_" + y;
                        sprite = topBorder.GetComponent(typeof(UISprite)) as UISprite;
                            sprite.spriteName = "TileBorder_" + point_1 + "_" + point_2;
                        sprite.MarkAsChanged();
                        sprite.MakePixelPerfect();
                        topBorder.transform.localPosition = new Vector3((y)*tileWidth - border, (x+1)*tileHeight, 1f);
                    }
                    // Left edge, facing y-1. The piece is rotated 90 degrees and anchored at the
                    // cell's lower-left corner moved down by border; point_1 is taken from the x-1
                    // side.
                    if( NotValidCube(x, y-1)) {
                        if( !NotValidCube(x-1, y-1)) {
                            point_1 = 3;
                        } else if( !NotValidCube(x-1, y)) {
                            point_1= 1;
                        } else {
                            point_1 = 2;
                        }
                        if( !NotValidCube(x+1, y-1)) {
                            point_2 = 3;
                        } else if( !NotValidCube(x+1, y)) {
                            point_2 = 1;
                        } else {
                            point_2 = 2;
                        }
                        GameObject leftBorder = Instantiate(cubeBackgroundPrefab);
                        leftBorder.transform.parent = _backgroundTilePanel.transform;
                        leftBorder.name = "leftBoarder" + x + "_" + y;
                        sprite = leftBorder.GetComponent(typeof(UISprite)) as UISprite;
                        sprite.spriteName = "TileBorder_" + point_1 + "_" + point_2;
                        sprite.MarkAsChanged();
                        sprite.MakePixelPerfect();
                        leftBorder.transform.localPosition = new Vector3(y*tileWidth, x*tileHeight-border, 1f);
                        leftBorder.transform.Rotate(new Vector3(0f, 0f, 1f), 90f);
                    }
                    // Right edge, facing y+1. The piece is rotated 270 degrees and anchored at the
                    // cell's upper-right corner moved up by border; point_1 is taken from the x+1
                    // side.
                    if( NotValidCube(x, y+1)) {
                        if( !NotValidCube(x+1, y+1)) {
                            point_1 = 3;
                        } else if( !NotValidCube(x+1, y)) {
                            point_1= 1;
                        } else {
                            point_1 = 2;
                        }
                        if( !NotValidCube(x-1, y+1)) {
                            point_2 = 3;
                        } else if( !NotValidCube(x-1, y)) {
                            point_2 = 1;
                        } else {
                            point_2 = 2;
                        }
                        GameObject rightBorder = Instantiate(cubeBackgroundPrefab);
                        rightBorder.transform.parent = _backgroundTilePanel.transform;
                        rightBorder.name = "rightBoarder" + x + "_" + y;
                        sprite = rightBorder.GetComponent(typeof(UISprite)) as UISprite;
                        sprite.spriteName = "TileBorder_" + point_1 + "_" + point_2;
                        sprite.MarkAsChanged();
                        sprite.MakePixelPerfect();
                        rightBorder.transform.localPosition = new Vector3((y+1)*tileWidth, (x+1)*tileHeight+border, 1f);
                        rightBorder.transform.Rotate(new Vector3(0f, 0f, 1f), 270f);
                    }
                }
            }
        }
    }

}
