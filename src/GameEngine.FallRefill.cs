/*
 * Handles the board's fall and refill: when a cell is emptied, FallOneLevel or FallNLevel drops
 * the movable cubes above it in that column and spawns new cubes at the top. Row indices grow
 * upward: new cubes get rows near row-1 and start at a high local y. Several grids are kept in
 * step: _data holds per-cell state (-1 marks destroying), _cubeData holds the resting cube object,
 * and cubesTypeReflection with cubesScriptReflection record which GameCube claims each cell. Cubes
 * report births, moves and removals back through the Notify methods, which keep the reflection
 * grids current. CheckDestroyTypeWall strips one background layer from a hit cell, or passes the
 * hit on to whatever occupies it.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Transform.Find without a path searches only direct children, so this sees a bullet only if
	/// it sits directly under the game panel's parent. Unity names instantiated copies of a prefab
	/// with a "(Clone)" suffix, which is what this name matches.
	/// </summary>
	public bool HaveGatherBulletFlying(){
		if (_gamePanel.transform.parent.Find("GatherBulet(Clone)") != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The z is pulled forward by 0.1 so the effect draws in front of the block. The
	/// local position is then shifted by half a tile on x and y. Setting the world position first
	/// matters, because the local offset is applied on top of it.
	/// </summary>
	private void PlayMushroomDowngradeEffect(Vector3 worldPos){
		GameObject effect = GameObject.Instantiate (mushroomDowngradePrefab);
		// The parent is set before scale and position, so the unit localScale is relative to the
		// panel.
		effect.transform.parent = _gamePanel.transform;
		effect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		effect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
		effect.transform.localPosition = new Vector3 (effect.transform.localPosition.x + tileWidth / 2f  , effect.transform.localPosition.y + tileHeight / 2f, effect.transform.localPosition.z);

	}

	/// <summary>
	/// Only the first matching branch runs, so one hit removes at most one layer from a cell.
	/// Earlier branches are checked first: two-stage walls and mushrooms before their one-stage
	/// forms. The x range starts at _currentWindowStartRow, not 0, so hits below the visible window
	/// are ignored.
	/// </summary>
	private void CheckDestroyTypeWall(int xCo, int yCo){
		if (xCo < _currentWindowStartRow 
			|| xCo >= row) {
			return;
		}
		if (yCo < 0
			|| yCo >= colum) {
			return;
		}
		// This branch neither reads nor sets backgroundBlockDestroyFlag. Unlike the mushroom
		// branches, it is not limited to one downgrade per flagged cell.
		if (StageManager.GetInstance().BackgroundBlockWall2(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundWall1(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "cubeBackground7";
			tile.alpha = 1;
			tile.MarkAsChanged();

			MusicManager.GetInstance().PlaySE(21, 100, 2);

			// The effect is given no parent, so the world position copied from the tile is where
			// it appears.
			GameObject effect = GameObject.Instantiate (DestroyWallEffectPrefab);
			effect.transform.position = new Vector3(tile.transform.position.x, tile.transform.position.y, tile.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockMushroom2(xCo, yCo) && !(backgroundBlockDestroyFlag[xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundBlockMushroom1(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "CubeMushroom1";
			tile.alpha = 1;
			tile.MarkAsChanged();

			PlayMushroomDowngradeEffect (tile.transform.position);

			MusicManager.GetInstance().PlaySE(21, 100, 2);
		}
		else if (StageManager.GetInstance ().BackgroundBlankMushroom2Mud (xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundBlankMushroom1Mud(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "CubeMushroom1Mud";
			tile.alpha = 1;
			tile.MarkAsChanged();

			PlayMushroomDowngradeEffect (tile.transform.position);

			MusicManager.GetInstance().PlaySE(21, 100, 2);
		}
		else if (StageManager.GetInstance ().BackgroundBlankMushroom2Mud1 (xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundBlankMushroom1Mud1(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "CubeMushroom1Mud1";
			tile.alpha = 1;
			tile.MarkAsChanged();

			PlayMushroomDowngradeEffect (tile.transform.position);

			MusicManager.GetInstance().PlaySE(21, 100, 2);
		}
		else if (StageManager.GetInstance ().BackgroundBlankMushroom2Mud2 (xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundBlankMushroom1Mud2(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "CubeMushroom1Mud2";
			tile.alpha = 1;
			tile.MarkAsChanged();

			PlayMushroomDowngradeEffect (tile.transform.position);

			MusicManager.GetInstance().PlaySE(21, 100, 2);
		}
		else if (StageManager.GetInstance().BackgroundBlockMushroom1(xCo, yCo) && !(backgroundBlockDestroyFlag[xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundWall1(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "CubeMushroom";
			tile.alpha = 1;
			tile.MarkAsChanged();

			PlayMushroomDowngradeEffect (tile.transform.position);

			MusicManager.GetInstance().PlaySE(21, 100, 2);
		}
		else if (StageManager.GetInstance ().BackgroundBlankMushroom1Mud (xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundBlankMushroomMud(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "CubeMushroomMud";
			tile.alpha = 1;
			tile.MarkAsChanged();

			PlayMushroomDowngradeEffect (tile.transform.position);

			MusicManager.GetInstance().PlaySE(21, 100, 2);
		}
		else if (StageManager.GetInstance ().BackgroundBlankMushroom1Mud1 (xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundBlankMushroomMud1(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "CubeMushroomMud1";
			tile.alpha = 1;
			tile.MarkAsChanged();

			PlayMushroomDowngradeEffect (tile.transform.position);

			MusicManager.GetInstance().PlaySE(21, 100, 2);
		}
		else if (StageManager.GetInstance ().BackgroundBlankMushroom1Mud2 (xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundBlankMushroomMud2(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "CubeMushroomMud2";
			tile.alpha = 1;
			tile.MarkAsChanged();

			PlayMushroomDowngradeEffect (tile.transform.position);

			MusicManager.GetInstance().PlaySE(21, 100, 2);
		}else if (StageManager.GetInstance().BackgroundBlockMushroom(xCo, yCo) && !(backgroundBlockDestroyFlag[xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "cubeBackground";
			tile.alpha = 1;
			tile.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(21, 100, 2);

			PlayMushroomDowngradeEffect (tile.transform.position);

			NotifyWallDestroyed(xCo, yCo, xCo, yCo);
		}
		else if (StageManager.GetInstance().BackgroundBlankMushroomMud(xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundMud(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "FruitBgMud1";
			tile.alpha = 1;
			tile.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(21, 100, 2);

			PlayMushroomDowngradeEffect (tile.transform.position);

			NotifyMushroomDestroyed(xCo, yCo, xCo, yCo);
		}
		else if (StageManager.GetInstance().BackgroundBlankMushroomMud1(xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "FruitBgMud2";
			tile.alpha = 1;
			tile.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(21, 100, 2);

			PlayMushroomDowngradeEffect (tile.transform.position);

			NotifyMushroomDestroyed(xCo, yCo, xCo, yCo);
		}
		else if (StageManager.GetInstance().BackgroundBlankMushroomMud2(xCo, yCo) && !(backgroundBlockDestroyFlag [xCo, yCo])) {
			backgroundBlockDestroyFlag [xCo, yCo] = true;
			StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);
			UISprite  tile = (_backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite);
			tile.spriteName = "FruitBgMud3";
			tile.alpha = 1;
			tile.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(21, 100, 2);

			PlayMushroomDowngradeEffect (tile.transform.position);

			NotifyMushroomDestroyed(xCo, yCo, xCo, yCo);
		}
		else {
			DestroyEnemyWithTarget(xCo, yCo);
			DestroyBugWithTarget(xCo, yCo);
			DestroyIceWithTarget (xCo, yCo);
			GrowFlowerWithTarget (xCo, yCo);
			GrowMineWithTarget (xCo, yCo);
		}
	}

	private void UpdateCubeObject(int xCo, int yCo){

	}

	/// <summary>
	/// A falling cube gives up its old cell. The slot is cleared only if it still holds this same
	/// cube, so a cube that has already taken the cell is not erased.
	/// </summary>
	public void NotifyFalling(int xCo, int yCo, GameObject cube){
		if (xCo < 0
			|| xCo >= row) {
			return;
		}
		if (yCo < 0
			|| yCo >= colum) {
			return;
		}
		if (cube.Equals (_cubeData [xCo, yCo])) {
			_cubeData [xCo, yCo] = null;
		}
	}

	/// <summary>
	/// Sets the -1 marker that ISDestroying reads. There is no bounds check, so callers must pass
	/// in-range coordinates.
	/// </summary>
	public void NotifyDestroying(int xCo, int yCo, GameObject cube){
		_data[xCo,yCo] = -1;
	}

	private void birthOneCube(int colum){
	}

	private void birthOneCubeDo(int colum){
	}

	private void AddFalling(GameObject cube){
		fallingCubes.Add (cube);
	}
	private void RemoveFalling(GameObject cube){
		if(fallingCubes.Contains(cube)){
			fallingCubes.Remove(cube);
		}
	}

	/// <summary>
	/// True when a cube may come diagonally from the upper-right cell (xCo+1, yCo+1) into (xCo,
	/// yCo). The bounds stop at row-1 and colum-1 so that the +1 indices stay inside the arrays.
	/// Both cells must be free of walls, mud-trapped fruit, bugs and mushrooms. The source must
	/// also have something to give: if DoNotHaveCubesAbove reports it and its column empty, there
	/// is nothing to slide.
	/// </summary>
	private bool CanSlideFromRight(int xCo, int yCo){
		if (xCo < 0
			|| xCo >= row-1) {
			return false;
		}
		if (yCo < 0
			|| yCo >= colum-1) {
			return false;
		}

		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo)
			|| StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo, yCo)
			|| IsCubeBug(xCo, yCo)
			|| StageManager.GetInstance().BackgroundBlockMushroomAll(xCo, yCo)) {
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo+1, yCo+1)
			|| StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo+1, yCo+1)
			|| IsCubeBug(xCo+1, yCo+1)
			|| StageManager.GetInstance().BackgroundBlockMushroomAll(xCo+1, yCo+1)) {
			return false;
		}
		if (DoNotHaveCubesAbove(xCo+1, yCo+1)) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Mirror of CanSlideFromRight with the source at the upper-left (xCo+1, yCo-1). yCo starts at
	/// 1 so that yCo-1 is never negative.
	/// </summary>
	private bool CanSlideFromLeft(int xCo, int yCo){
		if (xCo < 0
			|| xCo >= row-1) {
			return false;
		}
		if (yCo < 1
			|| yCo >= colum) {
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo)
			|| StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo, yCo)
			|| IsCubeBug(xCo, yCo)
			|| StageManager.GetInstance().BackgroundBlockMushroomAll(xCo, yCo)) {
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo+1, yCo-1)
			|| StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo+1, yCo-1)
			|| IsCubeBug(xCo+1, yCo-1)
			|| StageManager.GetInstance().BackgroundBlockMushroomAll(xCo+1, yCo-1)) {
			return false;
		}
		if (DoNotHaveCubesAbove(xCo+1, yCo-1)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns true when (xCo, yCo) and the cells above it hold no cube, until a blocker or the top
	/// row is reached, and no cell on the way could be fed by a diagonal slide. Out-of-range or
	/// blocked start cells return false. This method and CanSlideFromLeft/Right call each other,
	/// but each call moves at least one row up, so the recursion ends at the top row. Example:
	/// (3,2) and (4,2) empty with no slide into (4,2), and (5,2) a wall, gives true.
	/// </summary>
	private bool DoNotHaveCubesAbove(int xCo, int yCo){

		bool debug = false;
		if (debug) {
			Debug.Log ("DoNotHaveCubesAbove   enter [" + xCo + "," + yCo + "]");
		}
		
		if (xCo < 0
		    || xCo >= row) {
			return false;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo)
		    || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo, yCo)
		    || IsCubeBug(xCo, yCo)
		    || StageManager.GetInstance().BackgroundBlockMushroomAll(xCo, yCo)) {
			if (debug) {
				Debug.Log ("DoNotHaveCubesAbove  FALSE  wall block");
			}
			return false;
		}
		if (HaveCubeWithTargetExChained (xCo, yCo)) {
			if (debug) {
				Debug.Log ("DoNotHaveCubesAbove  FALSE  HaveCubeWithTarget");
			}
			return false;
		}
		// The blocker test comes after the cube test. A cube resting directly on a blocker still
		// counts as present.
		for (int i=xCo+1; i<row; i++) {
			if (HaveCubeWithTargetExChained(i, yCo)) {
				if (debug) {
					Debug.Log ("DoNotHaveCubesAbove  HaveCubeWithTarget [" + i + "," + yCo + "]");
				}
				return false;
			} else {//==========以下的這個列都沒有cube的情況
				if (StageManager.GetInstance().BackgroundBlockWall(i, yCo)
				    || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo)
				    || IsCubeBug(i, yCo)
				    || StageManager.GetInstance().BackgroundBlockMushroomAll(i, yCo)) {
					return true;
				}
			}
			if (CanSlideFromLeft(i, yCo) || CanSlideFromRight(i, yCo)) {
				if (debug) {
					Debug.Log ("DoNotHaveCubesAbove  FALSE  CanSlideFromLeft or right");
				}
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Drops every movable cube above (xCo, yCo) in column yCo by N rows, then spawns up to N new
	/// cubes at the top. The method does nothing if HaveCubeWithTargetExDestroying reports the cell
	/// or the cell lies below the current window. Trapped type 2, bug, pig, flower, chained and
	/// spreading-ice cubes never move.
	/// </summary>
	public void FallNLevel(int xCo, int yCo, int N){
		bool blockerFound = false;
		bool noBirth = false;
		int blockerRow = 0;

		GameCube script;

		if (HaveCubeWithTargetExDestroying (xCo, yCo)) {
			return;
		}
		if (xCo < _currentWindowStartRow) {
			return;
		}

		bool debug = false;

		if (debug) {
			Debug.Log ("FallNLevel  enter  [" + xCo + "," +yCo + "]");
		}
		
		int rowTopest = GetToppestRow ();
		
		int i;
		// The first blocker found above sets blockerFound and records its row in blockerRow. Any open
		// cell after that sets noBirth. Such a column is not refilled from the top, because the
		// blocker cuts it off.
		for (i = xCo; i < row; i++) {
			if(blockerFound){
				if(StageManager.GetInstance().BackgroundBlockWall(i, yCo)
				   || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo)
				   || IsCubeBug(i, yCo)
				   || StageManager.GetInstance().BackgroundBlockChain(i, yCo)
				   || StageManager.GetInstance().BackgroundBlockDChain(i, yCo)
				   || StageManager.GetInstance().BackgroundBlockTChain(i, yCo)){
					continue;
				}
				noBirth = true;
			}else if(StageManager.GetInstance().BackgroundBlockWall(i, yCo)
			         || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo)
			         || IsCubeBug(i, yCo)
			         || StageManager.GetInstance().BackgroundBlockChain(i, yCo)
			         || StageManager.GetInstance().BackgroundBlockDChain(i, yCo)
			         || StageManager.GetInstance().BackgroundBlockTChain(i, yCo)) {
				blockerFound = true;
				blockerRow = i;
				if (debug) {
					Debug.Log ("FallNLevel   find wall  [i=" + i + ",y=" + yCo + "]");
				}
			}
		}

		// The fall is driven from allCubes, not from the grids, so any cube whose own coordinates
		// place it above xCo in this column is considered. New cubes are only added to allCubes
		// after this loop ends.
		foreach(GameObject cube in allCubes){
			script = cube.GetComponent(typeof(GameCube)) as GameCube;
			if(script.GetCOY() == yCo
			   && script.GetCOX() > xCo){
				if(script.Trapped && script.TrappedType == 2){
					continue;
				}
				if(script.IsBugCube() || script.IsPigCube() || script.IsFlowerCube() || script.IsChained() || script.IsSpreadIce()){
					continue;
				}
				// With a blocker present, only cubes at or below blockerRow fall, so cubes stacked
				// above the blocker stay put. This branch resets _data but leaves _cubeData as it
				// is, while the branch without a blocker clears both.
				if(blockerFound){
					if(script.GetCOX() <= blockerRow
					   && !StageManager.GetInstance().BackgroundBlockChain(script.GetCOX(), script.GetCOY())
					   && !StageManager.GetInstance().BackgroundBlockDChain(script.GetCOX(), script.GetCOY())
					   && !StageManager.GetInstance().BackgroundBlockTChain(script.GetCOX(), script.GetCOY())){
						_data[script.GetCOX(), script.GetCOY()] = 0;
						script.FallNLevel(N);
					}
				} else {
					_data[script.GetCOX(), script.GetCOY()] = 0;
					_cubeData[script.GetCOX(), script.GetCOY()] = null;
					script.FallNLevel(N);
				}
			}
		}

		if (!noBirth) {
			GameObject cube;
			GameCube cubeScriptComponent;
			int type;
			int countRow = 0;
			// Counts the run of blockers from the top row downward. Spawning then starts just
			// below that run, so new cubes are not placed inside a top wall.
			for (int j=row-1; j>=0; j--) {
				if(StageManager.GetInstance().BackgroundBlockWall(j, yCo)
				   || StageManager.GetInstance().BackgroundBlockChain(j, yCo)
				   || StageManager.GetInstance().BackgroundBlockDChain(j, yCo) 
				   || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(j, yCo)
				   || IsCubeBug(j, yCo)
				   || StageManager.GetInstance().BackgroundBlockTChain(j, yCo)){
					countRow++;
				} else {
					break;
				}
			}
			// The N new cubes take the N highest open rows, lowest first. Example: row=9,
			// countRow=0, N=2 gives j=0 at row 7 and j=1 at row 8. A row that already has a cube
			// is skipped, so nothing is spawned twice.
			for (int j=0; j<N; j++) {
				if(!HaveCubeWithTarget(row - 1 - countRow - (N - j - 1), yCo)){
					type = GenerateRandomType(row - 1 - countRow - (N - j - 1), yCo);
					cube = GameObject.Instantiate(cubePrefab);
					cube.transform.parent = _gamePanel.transform;
					cube.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					float belowPosY = GetCubePosYWithTarget(row - 1 - countRow - (N - j - 1) - 1, yCo);
					// The new cube starts tileHeight+100 above the cube below it, if
					// GetCubePosYWithTarget gives a positive y. Otherwise it starts above the
					// board at row*tileHeight+tileHeight/2+100. Its x is the column centre: with
					// tileWidth 80 and yCo=2, that is 3*80-40=200.
					if (belowPosY > 0) {
						cube.transform.localPosition = new Vector3 ((yCo+1) * tileWidth - tileWidth / 2, belowPosY + tileHeight + 100, 0);
					} else {
						cube.transform.localPosition = new Vector3 ((yCo+1) * tileWidth - tileWidth / 2, row * tileHeight + tileHeight / 2 + 100, 0);
					}
					cubeScriptComponent = cube.GetComponent(typeof(GameCube)) as GameCube;
					// The coordinate is set before StartMove, so the cube moves toward its
					// assigned cell. It is then registered in fallingCubes, allCubes and the
					// reflection grids, so later checks see the cell as taken.
					cubeScriptComponent.SetGameCoordinate(row - 1 - countRow - (N - j - 1), yCo);

					cubeScriptComponent.StartMove(1);

					cubeScriptComponent.SetCubeType(type, false);

					AddFalling(cube);
					allCubes.Add(cube);

					NotifyCubeBirth(cube, type, row - 1 - countRow - (N - j - 1), yCo);
				}
			}
		}
	}
	/// <summary>
	/// The reflection slot is cleared only if it is occupied (type above 0) and still points to
	/// this cube. This keeps a cube that has already moved into the cell from being wiped.
	/// </summary>
	public void NotifyDestroyCubes(int xCo, int yCo, GameObject cube){
		bool debug = false;
		if (yCo == 0) {
			debug = false;
		}

		if (cubesTypeReflection[xCo, yCo] > 0
		    && cube.Equals(cubesScriptReflection[xCo, yCo].gameObject)) {
			if (debug) {
				Debug.Log("NotifyDestroyCubes  [" + xCo + "," + yCo + "] set to null");
			}
			cubesTypeReflection[xCo, yCo] = 0;
			cubesScriptReflection[xCo, yCo] = null;
		}
	}
	/// <summary>
	/// Overwrites the slot without checking what was there before.
	/// </summary>
	public void NotifyCubeTypeChangeReflection(int xCo, int yCo, int tType, GameCube targetScript){
		cubesTypeReflection[xCo, yCo] = tType;
		cubesScriptReflection[xCo, yCo] = targetScript;
	}
	public void NotifyCubeBirth(GameObject cube, int cubeType, int xCo, int yCo){
		bool debug = false;
		if (yCo == 0) {
			debug = false;
		}
		if (debug) {
			Debug.Log("NotifyCubeBirth  [" + xCo + "," + yCo + "] set to cube  row=" + row);
		}
		cubesTypeReflection[xCo, yCo] = cubeType;
		cubesScriptReflection[xCo, yCo] = (cube.GetComponent(typeof(GameCube)) as GameCube);
	}
	/// <summary>
	/// Moves a cube's claim from (lastX, lastY) to (xCo, yCo). A negative lastX or lastY means
	/// there is no previous cell to release. The old slot is released only if it still belongs to
	/// this cube, while the new slot is always overwritten.
	/// </summary>
	public void NotifyMoveCubes(int lastX, int lastY, GameObject cube, int cubeType, int xCo, int yCo){
		bool debug = false;
		if (yCo == 0) {
			debug = false;
		}
		if (lastX >= 0
		    && lastY >= 0
		    && cubesTypeReflection[lastX, lastY] > 0
		    && cube.Equals(cubesScriptReflection[lastX, lastY].gameObject)) {
			if (debug) {
				Debug.Log("NotifyMoveCubes  [" + lastX + "," + lastY + "] set to null");
			}
			cubesTypeReflection[lastX, lastY] = 0;
			cubesScriptReflection[lastX, lastY] = null;
		}
		if (debug) {
			Debug.Log("NotifyMoveCubes  [" + xCo + "," + yCo + "] set to cube");
		}
		cubesTypeReflection[xCo, yCo] = cubeType;
		cubesScriptReflection[xCo, yCo] = (cube.GetComponent(typeof(GameCube)) as GameCube);
	}
	private GameCube GetCubeScriptWithTarget(int xCo, int yCo){
		return null;
	}

	/// <summary>
	/// True only for an in-range cell whose _cubeData cube is at rest, not being destroyed, and
	/// none of the special kinds that never fall.
	/// </summary>
	private bool CubeValid(int xCo, int yCo){
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (_cubeData [xCo, yCo] == null) {
			return false;
		}
		GameCube script = (_cubeData [xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
		if(script.IsMoving() || script.IsDestroying()){
			return false;
		}
		if(script.Trapped && script.TrappedType == 2){
			return false;
		}
		if(script.IsBugCube()){
			return false;
		}
		if(script.IsPigCube()){
			return false;
		}
		if(script.IsFlowerCube()){
			return false;
		}
		if(script.IsChained()){
			return false;
		}
		if(script.IsSpreadIce()){
			return false;
		}
		return true;
	}

	/// <summary>
	/// The reflected script must report the same coordinates as the slot. A stale entry for a cube
	/// that has moved elsewhere is therefore not counted. Only a resting cube of type 100 returns
	/// true.
	/// </summary>
	private bool IsDiamondCube(int xCo, int yCo){
		if (xCo < _currentWindowStartRow || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		GameCube script = cubesScriptReflection[xCo, yCo];
		if (script.GetCOX() != xCo
		    || script.GetCOY() != yCo) {
			return false;
		}
		if(script.IsMoving()){
			return false;
		}
		if (script.GetCubeType() == 100) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same flow as FallNLevel with a step of one. Here the cubes to drop are found by walking the
	/// reflection grid upward from xCo+1, not through allCubes. This method's blocker checks leave
	/// out the T-chain test that FallNLevel uses.
	/// </summary>
	public void FallOneLevel(int xCo, int yCo){
		bool debug = false;
		bool blockerFound = false;
		bool noBirth = false;
		int blockerRow = 0;
		
		GameCube script;
		
		if (debug) {
			Debug.Log("FallOneLevel  enter  [" + xCo + "," +yCo + "]");
		}
		
		if (HaveCubeWithTargetExDestroying (xCo, yCo)) {
			return;
		}
		if (xCo < _currentWindowStartRow) {
			return;
		}
		int rowTopest = GetToppestRow ();
		int i;
		for (i = xCo; i < row; i++) {
			if(blockerFound){
				if(StageManager.GetInstance().BackgroundBlockWall(i, yCo)
				   || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo)
				   || IsCubeBug(i, yCo)
				   || StageManager.GetInstance().BackgroundBlockChain(i, yCo)
				   || StageManager.GetInstance().BackgroundBlockDChain(i, yCo)){
					continue;
				}
				noBirth = true;
			}else if(StageManager.GetInstance().BackgroundBlockWall(i, yCo)
			         || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo)
			         || IsCubeBug(i, yCo)
			         || StageManager.GetInstance().BackgroundBlockChain(i, yCo)
			         	|| StageManager.GetInstance().BackgroundBlockDChain(i, yCo)) {
				blockerFound = true;
				blockerRow = i;
				if (debug) {
					Debug.Log ("FallOneLevel   find wall  [i=" + i + ",y=" + yCo + "]");
				}
			}
		}
		int k;
		for (k = xCo+1; k < row; k++){
			if (cubesTypeReflection[k, yCo] <= 0) {
				continue;
			}
			GameObject cube = cubesScriptReflection[k, yCo].gameObject;
			script = cube.GetComponent(typeof(GameCube)) as GameCube;
			if(script.GetCOY() == yCo
			   && script.GetCOX() > xCo
			   && script.GetCOX() < row){
				if(script.Trapped && script.TrappedType == 2){
					continue;
				}
				if(script.IsBugCube() || script.IsPigCube() || script.IsFlowerCube() || script.IsChained() || script.IsSpreadIce()){
					continue;
				}
				if(blockerFound){
					if(script.GetCOX() <= blockerRow
					   && !StageManager.GetInstance().BackgroundBlockChain(script.GetCOX(), script.GetCOY())
					   && !StageManager.GetInstance().BackgroundBlockDChain(script.GetCOX(), script.GetCOY())){
						_data[script.GetCOX(), script.GetCOY()] = 0;
						script.FallOneLevel();
					}
				} else {
					_data[script.GetCOX(), script.GetCOY()] = 0;
					_cubeData[script.GetCOX(), script.GetCOY()] = null;
					script.FallOneLevel();
				}
			}
		}
		if (debug) {
			Debug.Log("FallOneLevel   noBirth=" + noBirth);
		}

		if (!noBirth) {
			GameObject cube;
			GameCube cubeScriptComponent;
			int type;
			int countRow = 0;
			// This top-run count uses CubeChain and CubeDChain, where FallNLevel uses the
			// background chain checks. Example: row=9 with walls in rows 8 and 7 gives countRow=2,
			// so the new cube is placed at row 6.
			for (int j=row-1; j>=0; j--) {
				if(StageManager.GetInstance().BackgroundBlockWall(j, yCo)
				   || CubeChain(j, yCo) 
				   || CubeDChain(j, yCo)
				   || StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(j, yCo)
				   || IsCubeBug(j, yCo)){
					countRow++;
				} else {
					break;
				}
			}
			if (debug) {
				Debug.Log ("FallOneLevel   count=" + countRow);
				Debug.Log ("FallOneLevel   HaveCubeWithTarget=" + HaveCubeWithTarget(row - 1 - countRow, yCo));
			}
			if (!HaveCubeWithTarget(row - 1 - countRow, yCo)) {
				type = GenerateRandomType(row - 1 - countRow, yCo);
				cube = GameObject.Instantiate(cubePrefab);
				cube.transform.parent = _gamePanel.transform;
				cube.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				float belowPosY = GetCubePosYWithTarget(row - 1 - countRow - 1, yCo);
				if (belowPosY > 0) {
					cube.transform.localPosition = new Vector3 ((yCo+1) * tileWidth - tileWidth / 2, belowPosY + tileHeight + 100, 0);
				} else {
					cube.transform.localPosition = new Vector3 ((yCo+1) * tileWidth - tileWidth / 2, row * tileHeight + tileHeight / 2 + 100, 0);
				}
				cubeScriptComponent = cube.GetComponent(typeof(GameCube)) as GameCube;
				cubeScriptComponent.SetGameCoordinate(row - 1 - countRow, yCo);

				cubeScriptComponent.StartMove(1);

				cubeScriptComponent.SetCubeType(type, false);
				AddFalling(cube);
				allCubes.Add(cube);

				NotifyCubeBirth(cube, type, row - 1 - countRow, yCo);
			}
		}
	}
	public bool ISStatic(int xCo, int yCo){	//作用：判斷某格子的cube是否已經靜止，防止方塊消失後又下落了。
		if (xCo < 0
		    || xCo >= row) {
			return false;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return false;
		}
		// Reads _cubeData, so an empty cell, or one released by NotifyFalling, counts as not
		// static.
		if (_cubeData [xCo, yCo] != null) {
			GameCube script = (_cubeData [xCo, yCo].GetComponent(typeof(GameCube)) as GameCube);
			if (!script.IsMoving()) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// A cell counts as destroying if its reflected cube says so, or if NotifyDestroying has marked
	/// _data with -1. Both checks need an occupied reflection slot, so an empty slot returns false
	/// even when _data is -1.
	/// </summary>
	public bool ISDestroying(int xCo, int yCo){
		if (xCo < 0
		    || xCo >= row) {
			return false;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return false;
		}
		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		if (cubesScriptReflection[xCo, yCo] == null) {
			return false;
		}
		if (cubesScriptReflection[xCo, yCo].IsDestroying ()) {
			return true;
		}
		if(_data[xCo,yCo] == -1){
			return true;
		}
		return false;
	}
}
