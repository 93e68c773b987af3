/*
 * Builds one background block per grid cell for a stage and runs the board's spreading hazards.
 * After a move, CheckFruitsMoving runs once for each setting of _checkFruitsMovingFlag. It lets
 * one bug cube spread to a neighbour, lets one spreading-ice cube freeze a neighbour, refills pigs
 * when none remain in the window, and on rescue stages steps each trapped fruit one cell by
 * swapping it with a plain neighbour. Cells are addressed as (row, column), with rows limited to
 * _currentWindowStartRow through row-1, and occupancy is read from _cubeData and allCubes. The
 * position helpers turn a cell into panel-local or world coordinates for the movement code.
 */
using UnityEngine;
using System.Collections;

public partial class GameEngine : MonoBehaviour {

	void GenerateGameBackground()
	{
		// The background arrays are sized row by colum before the tile background is built, and
		// the shadow flags are sized per row and per column; every later lookup indexes [row,
		// column].
		_backgroundTileBlockSprite = new UISprite[row,colum];
		GenerateGameTileBackground();

		if(_background1Panel != null)
		{
			_background1Panel.gameObject.SetActive(true);
		}
		_backgroundBlock = new GameObject[row,colum];
		backgroundBlockDestroyFlag = new bool[row,colum];
        
        shadowRowFlag = new bool[row];
        shadowColumFlag = new bool[colum];

		// Each cell gets one background block, and its sprite comes from the first StageManager
		// test that matches, so the order of this chain decides what a cell carrying several flags
		// shows.
		for(int i=0; i<row; i++)
		{
			for(int j=0; j<colum; j++)
			{
				// Debug cubes sit at z -4, in front of the background blocks at z 1, and are told
				// their cell coordinates.
				if(testCube == true)
				{
					GameObject cubeTest = Instantiate(cubeTestPrefab);
					cubeTest.transform.parent = _backgroundPanel.transform;
					cubeTest.transform.localScale = new Vector3(48,48,1);
					cubeTest.transform.localPosition = new Vector3(j*tileWidth,i*tileHeight,-4);
					CubeTestScript ctest = cubeTest.GetComponent(typeof(CubeTestScript)) as CubeTestScript;
					ctest.SetCoordinates(i,j);
				}

				GameObject go = Instantiate(cubeBackgroundPrefab);
				_backgroundBlock[i,j] = go;
				go.transform.parent = _backgroundPanel.transform;
				go.transform.localScale = new Vector3(tileWidth,tileHeight,1);
				// Column drives x and row drives y, so with 48-unit tiles cell (2,3) lands at
				// (144, 96).
				go.transform.localPosition = new Vector3(j*tileWidth,i*tileHeight,1);
				UISprite gos = go.GetComponent(typeof(UISprite)) as UISprite;
				if(StageManager.GetInstance().BackgroundBlockMushroom(i,j))
				{
					gos.spriteName = "CubeMushroom";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroomMud(i,j))
				{
					gos.spriteName = "CubeMushroomMud";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroomMud1(i,j))
				{
					gos.spriteName = "CubeMushroomMud1";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroomMud2(i,j))
				{
					gos.spriteName = "CubeMushroomMud2";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlockMushroom1(i,j))
				{
					gos.spriteName = "CubeMushroom1";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroom1Mud(i,j))
				{
					gos.spriteName = "CubeMushroom1Mud";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroom1Mud1(i,j))
				{
					gos.spriteName = "CubeMushroom1Mud1";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroom1Mud2(i,j))
				{
					gos.spriteName = "CubeMushroom1Mud2";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlockMushroom2(i,j))
				{
					gos.spriteName = "CubeMushroom2";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroom2Mud(i,j))
				{
					gos.spriteName = "CubeMushroom2Mud";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroom2Mud1(i,j))
				{
					gos.spriteName = "CubeMushroom2Mud1";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlankMushroom2Mud2(i,j))
				{
					gos.spriteName = "CubeMushroom2Mud2";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlockWall(i,j))
				{
					// Wall blocks grow by 4 units and shift 2 down-left, so they overhang each
					// neighbour by 2 on every side; they stay transparent either way, and walls on
					// the board border are removed entirely.
					gos.spriteName = "FruitBg3";
					gos.transform.localScale = new Vector3(tileWidth+4,tileHeight+4,1);
					gos.transform.localPosition = new Vector3(gos.transform.localPosition.x - 2,gos.transform.localPosition.y - 2,gos.transform.localPosition.z);
					if(IsWallOnBorder(i,j))
					{
						gos.alpha = 0;
						Destroy(gos.gameObject);
					}
					else
					{
						gos.alpha = 0;
					}
				}
				else if(StageManager.GetInstance().BackgroundMud(i,j) || StageManager.GetInstance().BackgroundBlankNoFruitMud(i,j)
				        || StageManager.GetInstance().BackgroundBlankFruitBugMud(i,j))
				{
					gos.spriteName = "FruitBgMud1";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundMud1(i,j) || StageManager.GetInstance().BackgroundBlankNoFruitMud1(i,j)
				        || StageManager.GetInstance().BackgroundBlankFruitBugMud1(i,j))
				{
					gos.spriteName = "FruitBgMud2";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundMud2(i,j) || StageManager.GetInstance().BackgroundBlankNoFruitMud2(i,j)
				        || StageManager.GetInstance().BackgroundBlankFruitBugMud2(i,j))
				{
					gos.spriteName = "FruitBgMud3";
					gos.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundMud3(i,j) || StageManager.GetInstance().BackgroundBlankNoFruitMud3(i,j)
				        || StageManager.GetInstance().BackgroundBlankFruitBugMud3(i,j))
				{
					gos.spriteName = "FruitBgMud3";
					gos.alpha = 1;
				}
                else if (StageManager.GetInstance().BackgroundBlockGold(i, j))
                {
                    // Gold cells, blank cells and unmatched cells keep no background block,
                    // although the array slot still holds the destroyed object.
                    gos.alpha = 0;
                    Destroy(gos.gameObject);
                }
				else if(StageManager.GetInstance().BackgroundBlockBlank(i,j))
				{
					gos.alpha = 0;
                    Destroy(gos.gameObject);
				}
				else
				{
					gos.alpha = 0;
                    Destroy(gos.gameObject);
				}
			}
		}

		// Runs only after every block and both shadow flag arrays exist.
		SetAllCubePowerUnShadow();
	}

	public Vector3 GetCubePosition(int x, int y)
	{
		// Returns the centre of cell (x = row, y = column) in panel-local units at z -0.5; with
		// 80-unit tiles, cell (1,2) gives (200, 120).
		return new Vector3(y * tileWidth + tileWidth/2,x * tileHeight + tileHeight/2,-0.5f);
	}

	public Vector3 GetCubeWorldPosition(int x, int y)
	{
		// Tile size is scaled by this object's own localScale and measured from the game panel's
		// world position; 80-unit tiles at scale 0.5 become 40-unit tiles, so cell (0,1) centres
		// 60 units right of the panel.
		float gameTileWidth = tileWidth * this.transform.localScale.x;
		float gameTileHeight = tileHeight * this.transform.localScale.y;

		Vector3	gamePos = _gamePanel.transform.position;
		return new Vector3(gamePos.x + y * gameTileWidth + gameTileWidth/2,_gamePanel.transform.position.y + x * gameTileHeight + gameTileHeight/2,-0.5f);
	}

	public float GetCubeMoveSpeed()
	{
		// Distance per frame, scaled by Time.deltaTime, unlike GetCubeFallSpeed, which returns the
		// unscaled rate.
		return _cubeMoveSpeed * Time.deltaTime;
	}

	public float GetCubeFallSpeed()
	{
		return _cubeMoveSpeed;
	}

	bool CubeChain(int xCo,int yCo)
	{
		// True only when the stage marks the cell as chained and a live cube occupies it; Unity's
		// object-to-bool conversion treats null and destroyed objects as false.
		return StageManager.GetInstance().BackgroundBlockChain(xCo,yCo) && (_cubeData[xCo,yCo]);
	}
	bool CubeDChain(int xCo,int yCo)
	{
		return StageManager.GetInstance().BackgroundBlockDChain(xCo,yCo) && (_cubeData[xCo,yCo]);
	}

	public bool CanTouchToppestRow(int yCo)
	{
		// Scans the whole column from bottom to top, so toppestRow ends as the highest cell that
		// is not a wall, bug or fixed trapped fruit, or 0 if there is none.
		int toppestRow = 0;
		for(int i=0;i<row;i++)
		{
			if(StageManager.GetInstance().BackgroundBlockWall(i,yCo) || IsCubeBug(i,yCo) || IsFixedTrappedFruit(i,yCo))
			{

			}
			else
			{
				toppestRow = i;
			}
		}

		// GetToppestRow is the highest such row over all columns, so this is true only when this
		// column reaches it; a column topping at 5 on a board topping at 7 returns false.
		if(toppestRow>=GetToppestRow())
		{
			return true;
		}

		return false;
	}

	public int GetToppestRow()
	{
		// Searches from the top row down and returns the first row holding any open cell; a board
		// with no open cell yields 0.
		for(int i=row-1;i>=0;i--)
		{
			for(int j=0;j<colum;j++)
			{
				if(StageManager.GetInstance().BackgroundBlockWall(i,j) || IsCubeBug(i,j) || IsFixedTrappedFruit(i,j))
				{
					//do nothing
				}
				else
				{
					return i;
				}
			}
		}
		return 0;
	}

	void DestoryCubesAboveRow()
	{
		ArrayList destoryLine = new ArrayList();
		GameCube gcube;

		// Cubes at or beyond row are collected first and removed in a second loop, because
		// changing allCubes while a foreach enumerates it throws.
		foreach(GameObject go in allCubes)
		{
			gcube = go.GetComponent(typeof(GameCube)) as GameCube;
			if(gcube.GetCOX()>=row)
			{
				destoryLine.Add(go);
			}
		}

		foreach(GameObject go in destoryLine)
		{
			allCubes.Remove(go);
			Destroy(go);
		}
	}
	
	void CheckEmptyCubeAll()
	{
		// Only window rows are scanned, and a cell starts a fall only when it has no wall,
		// mud-trapped fruit, bug or cube, and no moving cube is already headed to it.
		for(int i=_currentWindowStartRow;i<row;i++)
		{
			for(int j=0;j<colum;j++)
			{
				if(!StageManager.GetInstance().BackgroundBlockWall(i,j) && !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i,j) && !IsCubeBug(i,j) && !HaveCubeWithTarget(i,j) && !_cubeData[i,j])
				{
					FallOneLevel(i,j);
				}
			}
		}
	}

	bool CheckEmptyCubeSlide()
	{
		return false;
	}

	bool IsValidXY(int xCo,int yCo)
	{
		// Valid cells lie in window rows and columns 0 to colum-1 and are not walls, mud-trapped
		// fruit or bugs; unlike CheckFruitCanMoveTo, this needs no cube in the cell.
		if(xCo<_currentWindowStartRow || xCo>=row)
		{
			return false;
		}
		
		if(yCo<0 || yCo>=colum)
		{
			return false;
		}
		
		if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo))
		{
			return false;
		}

		if(StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo,yCo))
		{
			return false;
		}

		if(IsCubeBug(xCo,yCo))
		{
			return false;
		}

		return true;
	}

	void SyncCubeDatas()
	{
	}

	bool CheckFruitCanMoveTo(int xCo,int yCo)
	{
		// These checks mirror MoveFruitsTo step for step, and CheckFruitsMoving stops trying
		// directions once this returns true; mushrooms also block here.
		if(xCo<_currentWindowStartRow || xCo>=row)
		{
			return false;
		}
		
		if(yCo<0 || yCo>=colum)
		{
			return false;
		}
		
		if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo) || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo,yCo) || IsCubeBug(xCo,yCo) ||
			StageManager.GetInstance().BackgroundBlockMushroomAll(xCo,yCo))
		{
			return false;
		}

		//search GameObject at this dir
		if(!_cubeData[xCo,yCo])
		{
			return false;
		}
		GameCube gc = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		// The neighbour must be a plain cube: power, enemy, bug, pig, flower, chained,
		// spreading-ice and diamond cubes all refuse the swap.
		if(gc.IsPowerCube())
		{//can't be power cube
			return false;
		}

		if(gc.IsEnemyCube())
		{	//can't be enemycube
			return false;
		}

		if(gc.IsBugCube())
		{	//can't be buggycube
			return false;
		}
		if(gc.IsPigCube())
		{
			return false;
		}
		if(gc.IsFlowerCube())
		{
			return false;
		}
		if(gc.IsChained())
		{
			return false;
		}
		if(gc.IsSpreadIce())
		{
			return false;
		}
		if(gc.IsDiamondCube())
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	void MoveFruitsTo(GameObject fruitObj,int xCo,int yCo)
	{
		Debug.Log("MoveFruitsTo  enter [" + xCo + "," + yCo + "]");
		
		// Repeats CheckFruitCanMoveTo's tests so that a direct call still leaves blocked cells
		// untouched.
		if(xCo<_currentWindowStartRow || xCo>=row)
		{
			return;
		}
		
		if(yCo<0 || yCo>=colum)
		{
			return;
		}
		
		if(StageManager.GetInstance().BackgroundBlockWall(xCo,yCo) || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo,yCo) || IsCubeBug(xCo,yCo) ||
			StageManager.GetInstance().BackgroundBlockMushroomAll(xCo,yCo))
		{
			return;
		}

		//search GameObject at this dir
		if(!_cubeData[xCo,yCo])
		{
			return;
		}
		int targetX,targetY;
		GameCube gc = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(gc.IsPowerCube())
		{//can't be power cube
			return;
		}
		
		if(gc.IsEnemyCube())
		{	//can't be enemycube
			return;
		}
		
		if(gc.IsBugCube())
		{	//can't be buggycube
			return;
		}
		if(gc.IsPigCube())
		{
			return;
		}
		if(gc.IsFlowerCube())
		{
			return;
		}
		if(gc.IsChained())
		{
			return;
		}
		if(gc.IsSpreadIce())
		{
			return;
		}
		if(gc.IsDiamondCube())
		{
			return;
		}
		else
		{
			// The neighbour's cell is saved before xCo and yCo are reused for the fruit's own
			// cell, which makes the following calls a swap: a fruit at (3,2) and a neighbour at
			// (3,1) trade places.
			targetX = gc.GetCOX();
			targetY = gc.GetCOY();
			GameCube fruit = fruitObj.GetComponent(typeof(GameCube)) as GameCube;
			xCo = fruit.GetCOX();
			yCo = fruit.GetCOY();
			
			
			if(fruit.TrappedType == 2)	//if in chocolate,can't move
			{
				return;
			}
			// Both cubes receive their new cells before moving, so each slides toward the other's
			// old cell.
			gc.SetGameCoordinate(xCo,yCo);
			gc.StartMoveSlow();
			fruit.SetGameCoordinate(targetX,targetY);
			fruit.StartMoveSlow();
		}
	}

	public bool BugDestroyed
	{
		get { return _bugDestroyed; }
		set { _bugDestroyed = value; }
	}

	public bool IceDestroyed
	{
		get { return _iceDestroyed; }
		set { _iceDestroyed = value; }
	}

	public bool IceSPreadToCube(int xCo,int yCo,int tX,int tY)
	{
		// Both the source and the target must lie inside the window rows and the board columns.
		if(xCo<_currentWindowStartRow || xCo>=row)
		{
			return false;
		}
		
		if(yCo<0 || yCo>=colum)
		{
			return false;
		}
		
		if(tX<_currentWindowStartRow || tX>=row)
		{
			return false;
		}
		
		if(tY<0 || tY>=colum)
		{
			return false;
		}
		//search GameObject at this target cube
		if(!_cubeData[tX,tY])
		{
			return false;
		}
		GameCube gc = _cubeData[tX,tY].GetComponent(typeof(GameCube)) as GameCube;
		// The target must be an idle plain cube; eggs and trapped cubes are also excluded, and a
		// cube still moving, destroying or falling is skipped until a later pass.
		if(gc.IsBugCube() || gc.IsPigCube() || gc.IsFlowerCube() || gc.IsEggCube() || gc.IsPowerCube() || gc.Trapped || 
		   gc.IsDiamondCube() || gc.IsEnemyCube())
		{
			return false;
		}
		
		if(gc.IsMoving() || gc.IsDestroying() || gc.IsFalling())
		{
			return false;
		}
		if(gc.IsChained())
		{
			return false;
		}
		if(gc.IsSpreadIce())
		{
			return false;
		}

		//ok,spread ice to target cube now
		if(tX<xCo)
		{
			// The argument encodes where the target lies relative to the source: 1 for a lower row
			// index, 2 for a higher one, 3 for the column to the left, 4 for the column to the
			// right.
			gc.EnableSpreadIce(1);
		}
		else if(tX>xCo)
		{
			gc.EnableSpreadIce(2);
		}
		else if(tY<yCo)
		{
			gc.EnableSpreadIce(3);
		}
		else
		{
			gc.EnableSpreadIce(4);
		}		
		
		return true;
	}

	public bool BugDuplicateToCube(int xCo,int yCo,int tX,int tY)
	{
		if(xCo<_currentWindowStartRow || xCo>=row)
		{
			return false;
		}
		
		if(yCo<0 || yCo>=colum)
		{
			return false;
		}
		
		if(tX<_currentWindowStartRow || tX>=row)
		{
			return false;
		}
		
		if(tY<0 || tY>=colum)
		{
			return false;
		}
		//search GameObject at this target cube
		if(!_cubeData[tX,tY])
		{
			// An empty target gets a new cube only where _data is 0 and the cell is neither wall
			// nor mushroom.
			if(_data[tX,tY] ==0 && !StageManager.GetInstance().BackgroundBlockWall(tX,tY) && !StageManager.GetInstance().BackgroundBlockMushroomAll(tX,tY))
			{
				//generate a cube here
				GameObject newcube = Instantiate(cubePrefab);
				newcube.transform.parent = _gamePanel.transform;
				newcube.transform.localScale = new Vector3(1,1,1);
				GameCube gc = newcube.GetComponent(typeof(GameCube)) as GameCube;
				// The new cube starts at the source cell's position but is assigned the target
				// cell, so StartMoveSlow slides it out of the source.
				gc.transform.localPosition = GetCubePosition(xCo,yCo);
				gc.SetGameCoordinate(tX,tY);
				gc.SetCubeType(26,false);	
				gc.StartMoveSlow();
				// Adding it to allCubes lets the scans in this file, which walk that list, find
				// the new cube.
				allCubes.Add(newcube);
				NotifyCubeBirth(newcube,26,tX,tY);
				return true;
			}
			return false;
		}
		GameCube targetCube = _cubeData[tX,tY].GetComponent(typeof(GameCube)) as GameCube;
		if(targetCube.IsBugCube() || targetCube.IsPigCube() || targetCube.IsFlowerCube() || targetCube.IsEggCube() || targetCube.IsPowerCube() || targetCube.Trapped || 
		   targetCube.IsDiamondCube() || targetCube.IsEnemyCube())
		{
			return false;
		}
		
		if(targetCube.IsMoving() || targetCube.IsDestroying() || targetCube.IsFalling())
		{
			return false;
		}
		if(targetCube.IsChained())
		{
			return false;
		}
		if(targetCube.IsSpreadIce())
		{
			return false;
		}
		//ok,convert target cube to bug cube now
		_cubeData[tX,tY].transform.localPosition = GetCubePosition(xCo,yCo);
		targetCube.SetCubeType(26,false);
		targetCube.StartMoveSlow();
		
		return true;
	}

	public void CheckIceSpread()
	{
		GameCube gc;
		ArrayList iceCubes = new ArrayList();
		// Setting IceDestroyed stops all spreading; a board with no ice cubes does nothing.
		if(IceDestroyed)
		{
			return;
		}
		
		foreach(GameObject go in allCubes)
		{
			gc = go.GetComponent(typeof(GameCube)) as GameCube;
			if(gc.IsSpreadIce())
			{
				iceCubes.Add(go);
			}
		}
		if(iceCubes.Count<=0)
		{
			return;//no ice to spread
		}
		// Spreading goes ahead only when the counter reaches 2, which then resets to 0 or 1 at
		// random, so spreads come every one or two calls: starting from 0, the next call returns
		// and the one after it spreads.
		_checkIceSpreadCounter ++;
		if(_checkIceSpreadCounter>=2)
		{
			_checkIceSpreadCounter = UnityEngine.Random.Range(0,2);
		}
		else
		{
			return;
		}
		// Starts at a random ice cube and visits every ice cube once, wrapping around, and each
		// tries all four neighbours from a random direction; the first success ends the call, so
		// at most one cube freezes per pass.
		int iceIndex = UnityEngine.Random.Range(0,iceCubes.Count);
		int cox,coy;
		for(int i=0;i<iceCubes.Count;i++)
		{
			gc = (iceCubes[iceIndex] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			cox = gc.GetCOX();
			coy = gc.GetCOY();
			//search around
			int randir = UnityEngine.Random.Range(0,4);
			for(int j=0;j<4;j++)
			{
				switch(randir)
				{
					// Cases 0 and 1 step the column down and up by one; cases 2 and 3 step the row
					// up and down by one.
					case 0:
						if(IceSPreadToCube(cox,coy,cox,coy-1))
						{
							return;
						}
						break;
					case 1:
						if(IceSPreadToCube(cox,coy,cox,coy+1))
						{
							return;
						}
						break;
					case 2:
						if(IceSPreadToCube(cox,coy,cox+1,coy))
						{
							return;
						}
						break;
					case 3:
						if(IceSPreadToCube(cox,coy,cox-1,coy))
						{
							return;
						}
						break;
				}
				randir++;
				if(randir>=4)
				{
					randir = 0;
				}
			}
			iceIndex ++;
			if(iceIndex>=iceCubes.Count)
			{
				iceIndex = 0;
			}
		}
	}

	public void CheckBugDuplicate()
	{
		GameCube gc;
		ArrayList bugCubes = new ArrayList();

		// Unlike ice, bugs spread on every call with no counter, but still at most once, because
		// the search matches CheckIceSpread and stops at the first success.
		if(BugDestroyed)
		{
			return;
		}

		foreach(GameObject go in allCubes)
		{
			gc = go.GetComponent(typeof(GameCube)) as GameCube;
			if(gc.IsBugCube())
			{
				bugCubes.Add(go);
			}
		}
		if(bugCubes.Count<=0)
		{
			return;//no bugs to duplicate
		}
		int bugIndex = UnityEngine.Random.Range(0,bugCubes.Count);
		int cox,coy;
		for(int i=0;i<bugCubes.Count;i++)
		{
			gc = (bugCubes[bugIndex] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			cox = gc.GetCOX();
			coy = gc.GetCOY();
			//search around
			int randir = UnityEngine.Random.Range(0,4);
			for(int j=0;j<4;j++)
			{
				switch(randir)
				{
					case 0:
						if(BugDuplicateToCube(cox,coy,cox,coy-1))
						{
							return;
						}
						break;
					case 1:
						if(BugDuplicateToCube(cox,coy,cox,coy+1))
						{
							return;
						}
						break;
					case 2:
						if(BugDuplicateToCube(cox,coy,cox+1,coy))
						{
							return;
						}
						break;
					case 3:
						if(BugDuplicateToCube(cox,coy,cox-1,coy))
						{
							return;
						}
						break;
				}
				randir++;
				if(randir>=4)
				{
					randir = 0;
				}
			}
			bugIndex ++;
			if(bugIndex>=bugCubes.Count)
			{
				bugIndex = 0;
			}
		}
	}
	public bool HavePigs()
	{
		// Reports no pigs while cubes are being destroyed, while the game is reinitialising, and
		// outside STAGE_MODE_PIG and gather-pig stages.
		if(DestroyingCubes)
		{
			return false;
		}
		if(IsGameReiniting())
		{
			return false;
		}

		if(StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_PIG && !StageManager.GetInstance().IsGatherPig())
		{
			return false;
		}
		
		for(int indexRow = _currentWindowStartRow; indexRow < row; indexRow ++)
		{
			for(int indexCol = 0; indexCol < colum; indexCol ++)
			{
				// Only cells with a positive cubesTypeReflection entry are inspected, and a null
				// script there is skipped.
				if(cubesTypeReflection[indexRow,indexCol] > 0)
				{
					GameCube script = cubesScriptReflection[indexRow,indexCol];
					
					if(script!=null)
					{
						if(script.IsPigCube())
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	
	public void DestoryAllPigs()
	{
		// Each pig in the window is told to remove itself; nothing is counted or returned.
		if(StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_PIG && !StageManager.GetInstance().IsGatherPig())
		{
			return;
		}
		
		for(int indexRow = _currentWindowStartRow; indexRow < row; indexRow ++)
		{
			for(int indexCol = 0; indexCol < colum; indexCol ++)
			{
				if(cubesTypeReflection[indexRow,indexCol] > 0)
				{
					GameCube script = cubesScriptReflection[indexRow,indexCol];
					
					if(script!=null)
					{
						if(script.IsPigCube())
						{
							script.DestoryPig();
						}
					}
				}
			}
		}
	}

	public void CheckPigDuplicate()
	{
		bool debug=false;
		if (debug) {
			Debug.Log ("CheckPigDuplicate   enter");
		}
		if(StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_PIG && !StageManager.GetInstance().IsGatherPig())//check if in pig dance mode or pig gather mode
		{
			if (debug) {
				Debug.Log ("CheckPigDuplicate   return 1");
			}
			return;
		}
		// New pigs appear only when none remain in the window.
		if(HavePigs())
		{
			if (debug) {
				Debug.Log ("CheckPigDuplicate   return  have pigs");
			}
			return;
		}
		
		int generateCount = 0;
		// Adds at most 3 pigs and never more than the target still needs: PigTarget 10 with PigNum
		// 8 gives 2, and PigNum 10 gives 0, so the loop is skipped.
		if(StageManager.GetInstance().PigNum + 3 > StageManager.GetInstance().PigTarget)
		{
			generateCount = StageManager.GetInstance().PigTarget - StageManager.GetInstance().PigNum;
		}
		else
		{
			generateCount = 3;
		}

		if (debug) {
			Debug.Log ("CheckPigDuplicate   generate pigs=" + generateCount);
		}

		for(int i=0;i<generateCount;i++)
		{
			int Col;
			int Row;
			// Each pig replaces an existing fruit picked by GetARandomFruitForPig, which also
			// reports that fruit's row and column.
			GameObject cube = GetARandomFruitForPig(out Col,out Row);

			/*-- force some spot pig */
			if(UserManager.GetInstance().Stage == 251 && !pigTrainied)
			{
				// On that stage, until pigTrainied is set, the first three pigs go to cells (1,4),
				// (3,1) and (4,6) instead of random ones, and those cells must hold a cube for
				// GetComponent below to find one.
				if(i==0)
				{
					Row=1;
					Col=4;
					cube = _cubeData[Row,Col];
				}
				else if(i==1)
				{
					Row=3;
					Col=1;
					cube = _cubeData[Row,Col];
				}
				else if(i==2)
				{
					Row=4;
					Col=6;
					cube = _cubeData[Row,Col];
				}
			}


			GameCube gCube = cube.GetComponent(typeof(GameCube)) as GameCube;
			// Dropping the cube 20 units below its cell and calling StartMoveSlow makes it rise
			// back into place as type 52.
			gCube.transform.localPosition = new Vector3(gCube.transform.localPosition.x,gCube.transform.localPosition.y-20,gCube.transform.localPosition.z);
			gCube.SetCubeType(52,false);
			gCube.StartMoveSlow();
		}

		// Set after any pass that gets past the checks, even one that makes no pigs, so the fixed
		// cells apply only once.
		pigTrainied = true;
	}

	public void CheckFruitsMoving()
	{
		// Clearing the flag first means repeated calls do nothing until it is set again.
		if(!_checkFruitsMovingFlag)
		{
			return;
		}
		
		_checkFruitsMovingFlag = false;
		
		// Bug duplication, ice spread and pig refill run in this order on every stage; only rescue
		// stages go on to trapped-fruit movement.
		CheckBugDuplicate();
		CheckIceSpread();
		CheckPigDuplicate();
		if(StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_RESCUE)
		{
			return;
		}
		
		GameCube gc;
		int direction;
		
		//TRAPPED FRUIT 1
		if(_trappedFruit1 != null)
		{
			gc = _trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
			Debug.Log("CheckFruitsMoving  enter  fruit1 moving?=" + gc.IsMoving());
			
			// Integer Random.Range excludes its maximum, so the start is 1 to 4: 1 is the left
			// column, 2 the next row up, 3 the right column and 4 the next row down, cycling
			// through all four.
			direction = UnityEngine.Random.Range(1,5);
			
			for(int moves = 0;moves<4;moves++)
			{
				switch(direction)
				{
					case 1 :
						if(CheckFruitCanMoveTo(gc.GetCOX(),gc.GetCOY()-1))
						{
							MoveFruitsTo(_trappedFruit1,gc.GetCOX(),gc.GetCOY()-1);
							// Setting moves to 10 ends the loop after the first accepted
							// direction, so each fruit moves at most one cell per pass.
							moves=10;
						}
						break;
					case 2:
						if(CheckFruitCanMoveTo(gc.GetCOX()+1,gc.GetCOY()))
						{
							MoveFruitsTo(_trappedFruit1,gc.GetCOX()+1,gc.GetCOY());
							moves=10;
						}
						break;
					case 3:
						if(CheckFruitCanMoveTo(gc.GetCOX(),gc.GetCOY()+1))
						{
							MoveFruitsTo(_trappedFruit1,gc.GetCOX(),gc.GetCOY()+1);
							moves=10;
						}
						break;
					case 4:
						if(CheckFruitCanMoveTo(gc.GetCOX()-1,gc.GetCOY()))
						{
							MoveFruitsTo(_trappedFruit1,gc.GetCOX()-1,gc.GetCOY());
							moves=10;
						}
						break;
				}
				direction++;
				if(direction>4)
				{
					direction = 1;
				}
			}
		}

		// The second trapped fruit repeats the same search on its own, after the first fruit may
		// already have swapped.
		if(_trappedFruit2 != null)
		{
			gc = _trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			
			direction = UnityEngine.Random.Range(1,5);
			
			for(int moves = 0;moves<4;moves++)
			{
				switch(direction)
				{
				case 1 :
					if(CheckFruitCanMoveTo(gc.GetCOX(),gc.GetCOY()-1))
					{
						MoveFruitsTo(_trappedFruit2,gc.GetCOX(),gc.GetCOY()-1);
						moves=10;
					}
					break;
				case 2:
					if(CheckFruitCanMoveTo(gc.GetCOX()+1,gc.GetCOY()))
					{
						MoveFruitsTo(_trappedFruit2,gc.GetCOX()+1,gc.GetCOY());
						moves=10;
					}
					break;
				case 3:
					if(CheckFruitCanMoveTo(gc.GetCOX(),gc.GetCOY()+1))
					{
						MoveFruitsTo(_trappedFruit2,gc.GetCOX(),gc.GetCOY()+1);
						moves=10;
					}
					break;
				case 4:
					if(CheckFruitCanMoveTo(gc.GetCOX()-1,gc.GetCOY()))
					{
						MoveFruitsTo(_trappedFruit2,gc.GetCOX()-1,gc.GetCOY());
						moves=10;
					}
					break;
				}
				direction++;
				if(direction>4)
				{
					direction = 1;
				}
			}
		}
	}
	
	void ChangeToPowerCubeAndInvoke(int xCo,int yCo)
	{				
		// Only the nine rows starting at the window start count here, not every row up to row.
		if(xCo<_currentWindowStartRow || xCo>=_currentWindowStartRow + 9)
		{
			return;
		}
		
		if(yCo<0 || yCo>=colum)
		{
			return;
		}
		//search GameObject at yCo
		if(!_cubeData[xCo,yCo])
		{
			return;
		}
		GameCube gc = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		// The cube becomes a power cube, is flagged to live one step, and then has DestroyMe(0)
		// called on it straight away.
		gc.ChangeToPowerCube(1);
		gc.PowerFruitsLiveOneStepFlag = true;
		gc.DestroyMe(0);
	}
}
