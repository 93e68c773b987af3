/*
 * Handles the drag gesture that selects a chain of board cells, and the work tied to it: starting
 * and ending a drag, stepping back along the line, power-cube shadows, trapped-fruit credits and a
 * few UI helpers. NotifyDragStarted checks that the board is idle, resets the per-drag counters,
 * selects the first cell and seeds lineStack with its coordinates. CheckLineReverse later pops and
 * pushes that stack as x,y pairs. Power cubes in the chain raise shadowPowerSelectedNum, which
 * ShowShadowAt turns into shadowed rows and columns before SetCubeCredits prices the trapped
 * fruits. NotifyDragStopped either commits a chain of three or more cells, which spends a move, or
 * deselects everything.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Picks which trapped fruit of type cType is a target, looking only at fruits whose selected
	/// flag was set by StoreTrappedTargets or StoreTrappedTargetsEx. When both are flagged and both
	/// match, one is chosen at random; when only one matches, that one is returned. Returns null
	/// when no flagged fruit matches, including when both are flagged but neither has type cType.
	/// </summary>
	public UnityEngine.GameObject GetRandomTrappedTarget( int cType ) {
		if( _trapped1FruitSelected && _trapped2FruitSelected ) {
			if( _trappedFruit1Type==cType && _trappedFruit2Type==cType ) {
				// Random.Range with int bounds excludes the upper bound, so roll is 1..30:
				// fifteen odd and fifteen even, an even split between the two fruits.
				int roll = UnityEngine.Random.Range( 1, 31 );
				if( roll % 2==1 ) {
					return _trappedFruit1;
				}
				else {
					return _trappedFruit2;
				}
			}
			else if( _trappedFruit1Type==cType ) {
				return _trappedFruit1;
			}
			else if( _trappedFruit2Type==cType ) {
				return _trappedFruit2;
			}
		}
		else if(_trapped1FruitSelected && _trappedFruit1Type==cType){
			return _trappedFruit1;
		}
		else if(_trapped2FruitSelected && _trappedFruit2Type==cType){
			return _trappedFruit2;
		}
		return null;
	}

	/// <summary>
	/// Clears both flags. Call it before a series of StoreTrappedTargetsEx calls, because that
	/// method only ever sets flags to true.
	/// </summary>
	void ResetStoreTrappedTargetsEx() {
		_trapped1FruitSelected = false;
		_trapped2FruitSelected = false;
	}

	/// <summary>
	/// Marks a trapped fruit as selected when it sits at (xCo, yCo). Out-of-range or empty cells
	/// are ignored, so callers may pass neighbouring coordinates without checking them. Flags
	/// accumulate across calls and are cleared only by ResetStoreTrappedTargetsEx.
	/// </summary>
	void StoreTrappedTargetsEx( int xCo, int yCo ) {
		if( xCo < 0 || xCo >= row ) {
			return;
		}
		if( yCo < 0 || yCo >= colum ) {
			return;
		}
		if( _cubeData[ xCo, yCo ]==null ) {
			return;
		}
		if( _cubeData[ xCo, yCo ].Equals( _trappedFruit1 ) ) {
			_trapped1FruitSelected = true;
		}

		// This is not an else branch: if both trapped references are the same object, both flags
		// are set.
		if( _cubeData[ xCo, yCo ].Equals( _trappedFruit2 ) ){
			_trapped2FruitSelected = true;
		}
	}

	/// <summary>
	/// Unlike the Ex variant, this overwrites both flags from the trapped cubes' own Selected
	/// state; a missing trapped fruit gives false.
	/// </summary>
	void StoreTrappedTargets() {
		if( _trappedFruit1!=null ) {
			GameCube cube1 = _trappedFruit1.GetComponent( typeof( GameCube ) ) as GameCube;
			if( cube1.Selected ) {
				_trapped1FruitSelected = true;
			}
			else {
				_trapped1FruitSelected = false;
			}	
		}
		else {
			_trapped1FruitSelected = false;
		}

		if( _trappedFruit2!=null ) {
			GameCube cube2 = _trappedFruit2.GetComponent( typeof( GameCube ) ) as GameCube;
			if( cube2.Selected ) {
				_trapped2FruitSelected = true;
			}
			else {
				_trapped2FruitSelected = false;
			}
		}
		else {
			_trapped2FruitSelected = false;
		}
	}

	/*
	 * Function to check if any trapped fruits are still moving in the Game Engine
	 */
	public bool IsTrappedFruitsMoving() {
		// Either trapped fruit still moving counts. NotifyDragStarted refuses a new drag while
		// this returns true.
		if( _trappedFruit1 != null ) {
			GameCube cube1 = _trappedFruit1.GetComponent( typeof( GameCube ) ) as GameCube;
			if( cube1.IsMoving() ) {
				return true;
			}
		}

		if( _trappedFruit2 != null ) {
			GameCube cube2 = _trappedFruit2.GetComponent( typeof( GameCube ) ) as GameCube;
			if( cube2.IsMoving() ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only rescue stage modes carry trapped credits; in any other mode nothing is touched. Called
	/// when a drag is committed, after the move has been spent.
	/// </summary>
	void UpdateCubeCredits() {
		if( StageManager.GetInstance().StageMode!=StageManager.STAGE_MODE_RESCUE && StageManager.GetInstance().StageMode!=StageManager.STAGE_MODE_RESCUE_FROM_MUD) {
			return;
		}

		GameCube cube1;
		GameCube cube2;

		if( _trappedFruit1!=null ) {
			cube1 = _trappedFruit1.GetComponent( typeof( GameCube ) ) as GameCube;
			cube1.UpdateTrappedCredit();
		}

		if( _trappedFruit2!=null ) {
			cube2 = _trappedFruit2.GetComponent( typeof( GameCube ) ) as GameCube;
			cube2.UpdateTrappedCredit();
		}
	}

	/// <summary>
	/// Prices each trapped fruit from the current drag. A selected fruit gets GetSelectedCredits,
	/// an unselected one on a shadowed cell gets five per power cube in the chain (three power
	/// cubes give 15), and any other gets 0. Only rescue modes are handled.
	/// </summary>
	void SetCubeCredits() {
		if( StageManager.GetInstance().StageMode!=StageManager.STAGE_MODE_RESCUE && StageManager.GetInstance().StageMode!=StageManager.STAGE_MODE_RESCUE_FROM_MUD) {
			return;
		}

		GameCube cube1;
		GameCube cube2;

		if( _trappedFruit1!=null ) {
			cube1 = _trappedFruit1.GetComponent( typeof( GameCube ) ) as GameCube;
			if( cube1.Selected ) {
				cube1.TrappedCredit = GetSelectedCredits();
			}
			else if( IsBackgroundShadow( cube1.GetCOX(), cube1.GetCOY() ) ) {
				cube1.TrappedCredit = shadowPowerSelectedNum * 5;
			}
			else {
				cube1.TrappedCredit = 0;
			}
			Debug.Log( "SetCubeCredits  enter 1  TrappedCredit = "+cube1.TrappedCredit );
		}

		if( _trappedFruit2!=null ) {
			cube2 = _trappedFruit2.GetComponent( typeof( GameCube ) ) as GameCube;
			if( cube2.Selected ) {
				cube2.TrappedCredit = GetSelectedCredits();
			}
			else if( IsBackgroundShadow( cube2.GetCOX(), cube2.GetCOY() ) ) {
				cube2.TrappedCredit = shadowPowerSelectedNum * 5;
			}
			else {
				cube2.TrappedCredit = 0;
			}
			Debug.Log( "SetCubeCredits  enter 2  TrappedCredit = "+cube2.TrappedCredit );
		}
	}

	/// <summary>
	/// Negative coordinates, the defaults, fall back to the cell the drag last reached. The shadow
	/// spreads with shadowPowerSelectedNum: one power cube shadows its row or column, two shadow
	/// both, and each further cube adds a neighbouring row or column. Rows prefer xCo+n when it has
	/// fruit, else xCo-n; columns prefer yCo-n, else yCo+n. Example with three cubes at (3,4) and
	/// lastShadowDirect 1: row 3, column 4, then row 4, or row 2 if row 4 has no fruit. Credits are
	/// recomputed last so they see the final shadow.
	/// </summary>
	public void ShowShadowAt( int xCo=-1, int yCo=-1 ) {
		if( xCo<0 ) {
			xCo = _lastDragX;
		}
		if( yCo<0 ) {
			yCo = _lastDragY;
		}

		SetAllCubePowerUnShadow();

		// shadowDirect comes only from the first power cube; the value 1 shadows a row, any other
		// value a column.
		if( shadowPowerSelectedNum==1 ) {
			if( shadowDirect==1 ) { //row
				SetCubePowerShadowByRow( xCo );
			}
			else {//colum
				SetCubePowerShadowByColum( yCo );
			}
		}
		else if( shadowPowerSelectedNum>1 ) {

			switch( shadowPowerSelectedNum ) {
				case 2: 
					SetCubePowerShadowByRow( xCo );
					SetCubePowerShadowByColum( yCo );
				break;

				case 3: 
					SetCubePowerShadowByRow( xCo );
					SetCubePowerShadowByColum( yCo );
					// Odd counts add one extra line in the direction of the most recently added
					// power cube; even counts add a row and a column together.
					if( lastShadowDirect==1 ) { //row
						if( HaveFruitInRow( xCo+1 ) ) {
							SetCubePowerShadowByRow( xCo+1 );
						}
						else{
							SetCubePowerShadowByRow( xCo-1 );
						}
					}
					else {
						if( HaveFruitInColum( yCo-1 ) ) {
							SetCubePowerShadowByColum( yCo-1 );
						}
						else{
							SetCubePowerShadowByColum( yCo+1 );
						}
					}
				break;

				case 4: 
					SetCubePowerShadowByRow( xCo );
					SetCubePowerShadowByColum( yCo );
					if( HaveFruitInRow( xCo+1 ) ) {
						SetCubePowerShadowByRow( xCo+1 );
					}
					else{
						SetCubePowerShadowByRow( xCo-1 );
					}

					if( HaveFruitInColum( yCo-1 ) ) {
						SetCubePowerShadowByColum( yCo-1 );
					}
					else{
						SetCubePowerShadowByColum( yCo+1 );
					}
				break;
				
				case 5: 
					SetCubePowerShadowByRow( xCo );
					SetCubePowerShadowByColum( yCo );
					if( HaveFruitInRow( xCo+1 ) ) {
						SetCubePowerShadowByRow( xCo+1 );
					}
					else{
						SetCubePowerShadowByRow( xCo-1 );
					}
					if( HaveFruitInColum( yCo-1 ) ) {
						SetCubePowerShadowByColum( yCo-1 );
					}
					else{
						SetCubePowerShadowByColum( yCo+1 );
					}
					if( lastShadowDirect==1 ) { //row
						if( HaveFruitInRow( xCo+2 ) ) {
							SetCubePowerShadowByRow( xCo+2 );
						}
						else{
							SetCubePowerShadowByRow( xCo-2 );
						}
					}
					else {
						if( HaveFruitInColum( yCo-2 ) ) {
							SetCubePowerShadowByColum( yCo-2 );
						}
						else{
							SetCubePowerShadowByColum( yCo+2 );
						}
					}
				break;

				case 6: 
					SetCubePowerShadowByRow( xCo );
					SetCubePowerShadowByColum( yCo );
					if( HaveFruitInRow( xCo+1 ) ) {
						SetCubePowerShadowByRow( xCo+1 );
					}
					else{
						SetCubePowerShadowByRow( xCo-1 );
					}
					if( HaveFruitInColum( yCo-1 ) ) {
						SetCubePowerShadowByColum( yCo-1 );
					}
					else{
						SetCubePowerShadowByColum( yCo+1 );
					}
					if( HaveFruitInRow( xCo+2 ) ) {
						SetCubePowerShadowByRow( xCo+2 );
					}
					else{
						SetCubePowerShadowByRow( xCo-2 );
					}
					if( HaveFruitInColum( yCo-2 ) ) {
						SetCubePowerShadowByColum( yCo-2 );
					}
					else{
						SetCubePowerShadowByColum( yCo+2 );
					}
					
					break;

				case 7: 
					SetCubePowerShadowByRow( xCo );
					SetCubePowerShadowByColum( yCo );
					if( HaveFruitInRow( xCo+1 ) ) {
						SetCubePowerShadowByRow( xCo+1 );
					}
					else{
						SetCubePowerShadowByRow( xCo-1 );
					}
					if( HaveFruitInColum( yCo-1 ) ) {
						SetCubePowerShadowByColum( yCo-1 );
					}
					else{
						SetCubePowerShadowByColum( yCo+1 );
					}
					if( HaveFruitInRow( xCo+2 ) ) {
						SetCubePowerShadowByRow( xCo+2 );
					}
					else{
						SetCubePowerShadowByRow( xCo-2 );
					}
					if( HaveFruitInColum( yCo-2 ) ) {
						SetCubePowerShadowByColum( yCo-2 );
					}
					else{
						SetCubePowerShadowByColum( yCo+2 );
					}

					if( lastShadowDirect==1 ) { //row
						if( HaveFruitInRow( xCo+3 ) ) {
							SetCubePowerShadowByRow( xCo+3 );
						}
						else{
							SetCubePowerShadowByRow( xCo-3 );
						}
					}
					else {
						if( HaveFruitInColum( yCo-3 ) ) {
							SetCubePowerShadowByColum( yCo-3 );
						}
						else{
							SetCubePowerShadowByColum( yCo+3 );
						}
					}
				break;
				
				case 8: 
					SetCubePowerShadowByRow( xCo );
					SetCubePowerShadowByColum( yCo );
					if( HaveFruitInRow( xCo+1 ) ) {
						SetCubePowerShadowByRow( xCo+1 );
					}
					else{
						SetCubePowerShadowByRow( xCo-1 );
					}
					if( HaveFruitInColum( yCo-1 ) ) {
						SetCubePowerShadowByColum( yCo-1 );
					}
					else{
						SetCubePowerShadowByColum( yCo+1 );
					}
					if( HaveFruitInRow( xCo+2 ) ) {
						SetCubePowerShadowByRow( xCo+2 );
					}
					else{
						SetCubePowerShadowByRow( xCo-2 );
					}
					if( HaveFruitInColum( yCo-2 ) ) {
						SetCubePowerShadowByColum( yCo-2 );
					}
					else{
						SetCubePowerShadowByColum( yCo+2 );
					}

					if( HaveFruitInRow( xCo+3 ) ) {
						SetCubePowerShadowByRow( xCo+3 );
					}
					else{
						SetCubePowerShadowByRow( xCo-3 );
					}
					if( HaveFruitInColum( yCo-3 ) ) {
						SetCubePowerShadowByColum( yCo-3 );
					}
					else{
						SetCubePowerShadowByColum( yCo+3 );
					}
				break;

				// From nine up to sixteen power cubes, every row and column is shadowed. Counts
				// above sixteen match no case, so only the reset and credit steps run.
				case 9: 
				case 10: 
				case 11: 
				case 12: 
				case 13: 
				case 14: 
				case 15: 
				case 16: 
					for( int i=0; i<row; i++ ) {
						SetCubePowerShadowByRow( i );
					}

					for( int i=0; i<colum; i++ ) {
						SetCubePowerShadowByColum( i );
					}
				break;
			}


		}
		

		SetCubeCredits();
	}

	/// <summary>
	/// Out-of-range or empty cells read as not selected, which lets the shadow spread probe any
	/// index.
	/// </summary>
	bool IsSelectedCube( int xCo, int yCo ) {
		if( xCo < 0 || xCo >= row ) {
			return false;
		}
		if( yCo < 0 || yCo >= colum ) {
			return false;
		}
		if( _cubeData[ xCo, yCo ]==null ) {
			return false;
		}
		GameCube cube = _cubeData[ xCo, yCo ].GetComponent( typeof( GameCube ) ) as GameCube;
		return cube.Selected;
	}

	/// <summary>
	/// Uses the same bounds and empty-cell handling as IsSelectedCube, answering false for those
	/// cells.
	/// </summary>
	bool IsPowerCube( int xCo, int yCo ) {
		if( xCo < 0 || xCo >= row ) {
			return false;
		}
		if( yCo < 0 || yCo >= colum ) {
			return false;
		}
		if( _cubeData[ xCo, yCo ]==null ) {
			return false;
		}
		GameCube cube = _cubeData[ xCo, yCo ].GetComponent( typeof( GameCube ) ) as GameCube;
		return cube.IsPowerCube();
	}

	/// <summary>
	/// Shadows every cell of row r and chains outward: an unselected power cube found in the row
	/// shadows its column, which can in turn shadow further rows. The shadowRowFlag guard ends the
	/// mutual recursion with SetCubePowerShadowByColum, because each row is processed at most once
	/// until its flag is cleared.
	/// </summary>
	public void SetCubePowerShadowByRow( int r ) {
		if( r < 0 || r >= row ) {
			return;
		}
		if( shadowRowFlag[ r ] ) {
			return;
		}
		
		Debug.Log("SetCubePowerShadowByRow  r="+r );
		shadowRowFlag[ r ] = true;
		for( int i=0; i<colum; i++ ) {
			SetCubePowerShadow( r, i, true );

			// Only unselected power cubes start the chain; selected ones count through
			// shadowPowerSelectedNum instead.
			if( IsPowerCube( r, i ) && !IsSelectedCube( r, i ) )   {
				SetCubePowerShadowByColum( i );
			}
		}
	}
	
	/// <summary>
	/// Column counterpart of SetCubePowerShadowByRow, guarded by shadowColumFlag in the same way.
	/// </summary>
	public void SetCubePowerShadowByColum( int c ) {
		if( c < 0 || c >= colum ) {
			return;
		}
		if( shadowColumFlag[ c ] ) {
			return;
		}

		Debug.Log("SetCubePowerShadowByColum  c="+c );
		shadowColumFlag[ c ] = true;
		for( int i=0; i<row; i++ ) {
			SetCubePowerShadow( i, c, true );

			if( IsPowerCube( i, c ) && !IsSelectedCube( i, c ) )  {
				SetCubePowerShadowByRow( i );
			}
		}
	}

	/// <summary>
	/// Tints the shadow sprite of a cell that has a background block; out-of-range coordinates are
	/// ignored.
	/// </summary>
	public void SetCubePowerShadow( int xCo, int yCo, bool _enable ) {
		if( xCo < 0 || xCo >= row ) {
			return;
		}
		if( yCo < 0 || yCo >= colum ) {
			return;
		}

		if( _backgroundBlock[ xCo, yCo ]!=null ) {
			_backgroundShadowBlock[ xCo, yCo ].color = new Color( 0f, 0.5f, 0.1f, 0.75f );
		}
	}

	public void SetAllCubePowerUnShadow() {
	}

	/// <summary>
	/// Starts a drag at (xCo, yCo) on cube only when the board is idle. That means no pending win
	/// or loss, no pending fruit check, no moving cubes or trapped fruits, no drag already in
	/// progress and no moving view window. Each refusal returns with no state changed.
	/// </summary>
	public void NotifyDragStarted( int xCo, int yCo, UnityEngine.GameObject cube ) {

		if( _pendingGameVictory || _pendingGameLose ) {
			Debug.Log("NotifyDragStarted  _pendingGameVictory" );
			return;
		}

		if( _pendingCheckFruitsMoveFlag ) {
			Debug.Log("NotifyDragStarted  _checkFruitsMovingFlag="+_checkFruitsMovingFlag+",_pendingCheckFruitsMoveFlag="+_pendingCheckFruitsMoveFlag );
			return;
		}

		if( HaveMovingCubes() ) {
			Debug.Log("NotifyDragStarted  IsTrappedFruitsMoving" );
			return;
		}

		if( IsTrappedFruitsMoving() ) {
			Debug.Log("NotifyDragStarted  IsTrappedFruitsMoving" );
			return;
		}
		if( _dragging ) {
			Debug.Log("NotifyDragStarted  _dragging" );
			return;
		}

		if( IsViewWindowMoving() ) {
			Debug.Log("NotifyDragStarted  IsViewWindowMoving" );
			return;
		}

		// Clears every cube's power-destruction mark from the last round before the new chain
		// begins.
		foreach(GameObject cubeObj in allCubes)
		{
			GameCube cube1 = cubeObj.GetComponent( typeof( GameCube ) ) as GameCube;
			cube1.HaveDestroyedByPower = false;
		}
		speedFactor = 2;

		_selectedJewels = 0;

		shadowDirect 			= 0;
		lastShadowDirect 		= 0;
		// Per-drag shadow state starts at zero; the first cell below may raise it to one.
		shadowPowerSelectedNum 	= 0;

		_lastDragX = xCo;
		_lastDragY = yCo;
		GameCube gemCube = cube.GetComponent( typeof( GameCube ) ) as GameCube;
		gemCube.Selected = true;
		_selectedJewelType = gemCube.GetCubeType();
		// A power cube as the first cell sets both shadow directions, since it is both the first
		// and the most recent power cube.
		if( gemCube.IsPowerCube() ) {
			shadowPowerSelectedNum++;
			if( shadowPowerSelectedNum == 1 ) {
				shadowDirect = gemCube.GetPowerDirect();
			}
			lastShadowDirect = gemCube.GetPowerDirect();
		}
		// With no arguments, ShowShadowAt reads the _lastDragX and _lastDragY values set just
		// above.
		ShowShadowAt();
		_dragging = true;

		// _selectedJewels is still 0 here, so the lowest select sound plays.
		PlayFruitSelectSound();

		_bugDestroyed	= false;
		_iceDestroyed		= false;


		// lineStack holds the path as x then y for each cell, so pops return y first.
		// CheckLineReverse and NotifyDragStopped rely on this order.
		lineStack.Clear();
		lineStack.Push( _lastDragX );
		lineStack.Push( _lastDragY );
	}

	public int SelectedJewels
	{
		get {
			return _selectedJewels;
		}
	}

	public bool Stage3PowerFlag
	{
		get {
			return stage3PowerFlag;
		}
	}

	public bool Stage2PowerFlag
	{
		get {
			return stage2PowerFlag;
		}
	}

	/// <summary>
	/// Counts power effects in flight; pairs with NotifyCubePowerFlyStopped.
	/// </summary>
	public void NotifyCubePowerFlyStarted () {
		flyingCubePowerCount++;
	}

	/// <summary>
	/// When the last flight ends on stage 3, the training moves to its next step. stage3PowerFlag
	/// is cleared on every stop, not only the last.
	/// </summary>
	public void NotifyCubePowerFlyStopped () {
		flyingCubePowerCount--;

		if( flyingCubePowerCount <= 0 ) {
			if( UserManager.GetInstance().Stage == 3 ) {
				MessageWindow.GetInstance().CheckNextTrainingStepForStage3();
			}
		}

		stage3PowerFlag = false;
	}

	/// <summary>
	/// Ends a drag by first counting the selected cubes. On stage 3 with stage3PowerFlag set and
	/// fewer than seven cubes selected, it unwinds the line, deselects its cells and returns
	/// without the usual end-of-drag steps. Otherwise three or more selected cubes commit the
	/// chain, and fewer deselect everything and clear the line.
	/// </summary>
	void NotifyDragStopped() {

		HideFruitNumDragged();

		if( _pendingGameVictory || _pendingGameLose ) {
			return;
		}

		int	selectNum = 0;
		foreach(GameObject cubeObj in allCubes)
		{
			GameCube gemCube = cubeObj.GetComponent( typeof( GameCube ) ) as GameCube;
			if( gemCube.Selected ) {
				selectNum++;
			}
		}

		ResetBackgroundBlockFlags();

		if( UserManager.GetInstance().Stage==3 && stage3PowerFlag && selectNum<7 ) {
			
			Debug.Log("NotifyDragStopped   deselect  cubes" );
			// Pops pairs while at least two entries remain, y before x to match the push order;
			// cells that have become empty are skipped.
			while( lineStack.Count > 1 ) {
				int y = int.Parse( lineStack.Pop().ToString() );
				int x = int.Parse( lineStack.Pop().ToString() );
				if( _cubeData[ x, y ]==null ) {
					continue;
				}
				GameCube gemCube = _cubeData[ x, y ].GetComponent( typeof( GameCube ) ) as GameCube;
				gemCube.SetSelectedType( 0 );
				gemCube.Selected = false;
			}
			return;
		}

		// Fixes the trapped-fruit flags from the final selection before any destruction starts.
		StoreTrappedTargets();
		// Three is the minimum chain: exactly three selected cubes commit, while two or fewer are
		// discarded.
		if( selectNum > 2 ) {

			_checkFruitsMovingFlag = true;
			Debug.Log(" ****** NotifyDragStopped  _checkFruitsMovingFlag="+_checkFruitsMovingFlag );
			UpdateFruitNumDragged( selectNum );

			// Resets the counters of the destruction sequence that destroyingCubesFlag starts.
			destroyingCubesFrameIndex = 0;
			destroyingCubesLastIndex = 0;

			destroyingCubeNum = 0;

			destroyingCubesFlag = true;
			StageManager.GetInstance().StageMoves -= 1;
			GameTopBannerView.GetInstance().UpdateMoves();
			NotifyCubePowerInvoked();

			UpdateCubeCredits();

			// Power shadow effects fire from the last cell of the chain.
			PowerShadowAt( _lastDragX, _lastDragY );

			foreach(GameObject cubeObj in allCubes)
			{
				GameCube cube1 = cubeObj.GetComponent( typeof( GameCube ) ) as GameCube;
				// Trapped cubes refill after each committed move.
				if( cube1.Trapped ) {
					cube1.TrappedRefill();
				}
			}

			MessageWindow.GetInstance().CloseTrainingBanner();
			
			_userPlayedThisRound = true;
		}
		else {

			foreach(GameObject cubeObj in allCubes)
			{
				GameCube gemCube = cubeObj.GetComponent( typeof( GameCube ) ) as GameCube;
				if( gemCube.Selected ) {
					gemCube.SetSelectedType( 0 );
					gemCube.Selected = false;
				}
			}

			lineStack.Clear();
		}

		_dragging = false;
		SetAllCubePowerUnShadow();
		// After a discarded drag, the credits are recomputed because no chain is selected any
		// more.
		if( selectNum < 3 ) {
			SetCubeCredits();
		}
	}

	void ShowActiveDragLine( Vector3 pos ) {

	}

	/// <summary>
	/// Returns true when lastAngle lies in the 45-degree sector for direction, and only once
	/// cubeLineDis reaches 60. Sectors are centred on multiples of 45 degrees and their bounds are
	/// exclusive, so 90 falls in direction 1 while exactly 67.5 falls in none.
	/// </summary>
	bool IsInterect( Rect rect, int direction ) {
		if( cubeLineDis < 60f ) {
			return false;
		}

		switch( direction ) {
			case 1://left of center
				if( lastAngle>67.5f && lastAngle<112.5f ) {
					return true;
				}
				break;
			case 2://right of center
				if( lastAngle>247.5f && lastAngle<292.5f ) {
					return true;
				}
				break;
			case 3:	//top of center
				if( lastAngle>157.5f && lastAngle<202.5f ) {
					return true;
				}
				break;
			case 4: //bottom of center
				// Direction 4 wraps around zero, covering 0 up to 22.5 and from just above 337.5
				// up to 360 inclusive.
				if( lastAngle>=0f && lastAngle<22.5f ) {
					return true;
				}
				else if( lastAngle>337.5f && lastAngle<=360f ) {
					return true;
				}
				break;
			case 5: //top left
				if( lastAngle>112.5f && lastAngle<157.5f ) {
					return true;
				}
				break;
			case 6: //top right
				if( lastAngle>202.5f && lastAngle<247.5f ) {
					return true;
				}
				break;
			case 7: //bottom left
				if( lastAngle>22.5f && lastAngle<67.5f ) {
					return true;
				}
				break;
			case 8: //bottom right
				if( lastAngle>292.5f && lastAngle<337.5f ) {
					return true;
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// A bomb value of 1 selects the bomb button; any other value selects the brush button. The
	/// chosen button object is shown or hidden, and its sprites are set to white when enabled or to
	/// a 0.4 grey when not.
	/// </summary>
	public void EnableButton( int bomb, bool enable ) {

		if( bomb==1 ) {

			UISlicedSprite bgSprite = bombButton.transform.Find( "Background" ).GetComponent( typeof( UISlicedSprite )) as UISlicedSprite;
			UISprite fgSprite = bombButton.transform.Find( "Foreground" ).GetComponent( typeof( UISprite )) as UISprite;
			bombButton.gameObject.active = enable;

			if( enable ) {
				bgSprite.color = new Color( 1f, 1f, 1f, 1f );
				fgSprite.color = new Color( 1f, 1f, 1f, 1f );
			}
			else {
				bgSprite.color = new Color( 0.4f, 0.4f, 0.4f, 1f );
				fgSprite.color = new Color( 0.4f, 0.4f, 0.4f, 1f );
			}
		}
		else {

			UISlicedSprite bgSprite = brushButton.transform.Find( "Background" ).GetComponent( typeof( UISlicedSprite )) as UISlicedSprite;
			UISprite fgSprite = brushButton.transform.Find( "Foreground" ).GetComponent( typeof( UISprite )) as UISprite;
			brushButton.gameObject.active = enable;

			if( enable ) {
				bgSprite.color = new Color( 1f, 1f, 1f, 1f );
				fgSprite.color = new Color( 1f, 1f, 1f, 1f );
			}
			else {
				bgSprite.color = new Color( 0.4f, 0.4f, 0.4f, 1f );
				fgSprite.color = new Color( 0.4f, 0.4f, 0.4f, 1f );
			}			
		}
	}

	/// <summary>
	/// The effect id rises with SelectedJewels: 31 for one or none, 32 for two, up to 40 for ten or
	/// more. For example, five selected plays 35.
	/// </summary>
	void PlayFruitSelectSound() {
		if( SelectedJewels >= 10 ) {
			MusicManager.GetInstance().PlaySE( 40, 100, 3 );
		}
		else if( SelectedJewels == 9 ) {
			MusicManager.GetInstance().PlaySE( 39, 100, 3 );
		}
		else if( SelectedJewels == 8 ) {
			MusicManager.GetInstance().PlaySE( 38, 100, 3 );
		}
		else if( SelectedJewels == 7 ) {
			MusicManager.GetInstance().PlaySE( 37, 100, 3 );
		}
		else if( SelectedJewels == 6 ) {
			MusicManager.GetInstance().PlaySE( 36, 100, 3 );
		}
		else if( SelectedJewels == 5 ) {
			MusicManager.GetInstance().PlaySE( 35, 100, 3 );
		}
		else if( SelectedJewels == 4 ) {
			MusicManager.GetInstance().PlaySE( 34, 100, 3 );
		}
		else if( SelectedJewels == 3 ) {
			MusicManager.GetInstance().PlaySE( 33, 100, 3 );
		}
		else if( SelectedJewels == 2 ) {
			MusicManager.GetInstance().PlaySE( 32, 100, 3 );
		}
		else {
			MusicManager.GetInstance().PlaySE( 31, 100, 3 );
		}
	}

	/// <summary>
	/// Steps the line back when the pointer returns to the previous cell. The top two cells are
	/// popped, line2 being the current end and line1 the cell before it. If (xCo, yCo) is a
	/// selected cube equal to line1, line2 is deselected and dropped, line1 becomes the end and the
	/// method returns true. In every other case the four entries are pushed back in their original
	/// order and it returns false; fewer than two cells on the stack never reverse.
	/// </summary>
	bool CheckLineReverse( int xCo, int yCo ) {
		if( lineStack.Count < 4 ) {
			return false;
		}
		
		int line2_y = int.Parse( lineStack.Pop().ToString() );
		int line2_x = int.Parse( lineStack.Pop().ToString() );
		int line1_y = int.Parse( lineStack.Pop().ToString() );
		int line1_x = int.Parse( lineStack.Pop().ToString() );
		if( xCo < 0 || xCo >= row ) {
			lineStack.Push( line1_x );
			lineStack.Push( line1_y );
			lineStack.Push( line2_x );
			lineStack.Push( line2_y );
			return false;
		}
		if( yCo < 0 || yCo >= colum ) {
			lineStack.Push( line1_x );
			lineStack.Push( line1_y );
			lineStack.Push( line2_x );
			lineStack.Push( line2_y );
			return false;
		}
		if( _cubeData[ xCo, yCo ]==null ) {
			lineStack.Push( line1_x );
			lineStack.Push( line1_y );
			lineStack.Push( line2_x );
			lineStack.Push( line2_y );
			return false;
		}

		GameCube gemCube1 = _cubeData[ xCo, yCo ].GetComponent( typeof( GameCube ) ) as GameCube;
		if( gemCube1.Selected == false ) {
			lineStack.Push( line1_x );
			lineStack.Push( line1_y );
			lineStack.Push( line2_x );
			lineStack.Push( line2_y );
			return false;
		}

		// Example: with path (2,2),(2,3),(2,4) and the pointer at (2,3), cell (2,4) is deselected
		// and the stack ends at (2,3).
		if( xCo == line1_x && yCo == line1_y ) {
			_lastDragX = line1_x;
			_lastDragY = line1_y;
			lineStack.Push( _lastDragX );
			lineStack.Push( _lastDragY );
			gemCube1.SetSelectedType( 0 );

			GameCube gemCube2 = _cubeData[ line2_x, line2_y ].GetComponent( typeof( GameCube ) ) as GameCube;
			gemCube2.Selected = false;
		
			// A dropped power cube lowers the shadow count, and ShowShadowAt below redraws the
			// shadow.
			if( gemCube2.IsPowerCube() ) {
				shadowPowerSelectedNum--;
			}

			_selectedJewels--;
			
			ShowShadowAt();

			PlayFruitSelectSound();

			NotifyCubeDeselected( _lastDragX, _lastDragY );
			return true;
		}
		else {
			lineStack.Push( line1_x );
			lineStack.Push( line1_y );
			lineStack.Push( line2_x );
			lineStack.Push( line2_y );
		}
		return false;
	}

	void FixedUpdate() {
	}

	void ReinitPowerAmtType() {
		powerAmtType1 = 0;
		powerAmtType2 = 0;
		powerAmtType3 = 0;
		powerAmtType4 = 0;
		powerAmtType5 = 0;
	}

	/// <summary>
	/// Returns the stored amount for types 1 to 5; any other type gives 0.
	/// </summary>
	int GetPowerAmtType( int pType ) {
		switch( pType ) {
			case 1: return powerAmtType1;
			case 2: return powerAmtType2;
			case 3: return powerAmtType3;
			case 4: return powerAmtType4;
			case 5: return powerAmtType5;
		}

		return 0;
	}

	int GetFruitNumDraggedSelected() {
		int cnt = 0;

		return 0;
	}

	/// <summary>
	/// Only the colour-sequence mode advances. The step moves on when the required count for the
	/// current ColorSeqCount is not greater than GetFruitNumDraggedSelected.
	/// </summary>
	void UpdateFruitNumDragged( int count ) {
		if( StageManager.GetInstance().StageMode!=StageManager.STAGE_MODE_COLOR_SQE ) {
			return;
		}
		if( StageManager.GetInstance().GetColorSeq( StageManager.GetInstance().ColorSeqCount)>GetFruitNumDraggedSelected() ) {
			return;
		}

		StageManager.GetInstance().ColorSeqCount += 1;
	}

	/// <summary>
	/// In colour-sequence mode, shows "count/required" beside the cell the drag last reached, and
	/// hides the label when the count is zero or less. The label sits half a tile from the cell,
	/// flipped to the other side on row row-1, and both sprites use the label's z.
	/// </summary>
	void ShowFruitNumDragged( float worldX, float worldY ) {
		if( StageManager.GetInstance().StageMode!=StageManager.STAGE_MODE_COLOR_SQE ) {
			return;
		}

		Vector3 pos = GetCubePosition( _lastDragX, _lastDragY );
		int cnt = GetFruitNumDraggedSelected();
		if( cnt<=0 ) {
			HideFruitNumDragged();
			return;
		}
		_fruitsNumDraggedLabel.alpha = 1f;
		_fruitNumDraggedBgSprite.alpha = 1f;

		_fruitsNumDraggedLabel.text = cnt.ToString()+"/"+StageManager.GetInstance().GetColorSeq( StageManager.GetInstance().ColorSeqCount);

		if( _lastDragX == row-1 ) {
			_fruitsNumDraggedLabel.transform.localPosition = new Vector3( pos.x, pos.y-tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z );
			_fruitNumDraggedBgSprite.transform.localPosition = new Vector3( pos.x, pos.y-tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z );
		}
		else {
			_fruitsNumDraggedLabel.transform.localPosition = new Vector3( pos.x, pos.y+tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z );
			_fruitNumDraggedBgSprite.transform.localPosition = new Vector3( pos.x, pos.y+tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z );
		}
	}

	/// <summary>
	/// Setting alpha to 0 hides the label and its background. NotifyDragStopped calls this first on
	/// every drag end.
	/// </summary>
	void HideFruitNumDragged() {
		_fruitsNumDraggedLabel.alpha = 0f;
		_fruitNumDraggedBgSprite.alpha = 0f;
	}
}
