/*
 * Handles the board after a piece or background tile is removed, and provides the cell lookups
 * used while working out falls. The Notify methods clear the cell in _data, update the background
 * state held by StageManager and its UISprite, drop the cube from allCubes, call
 * NotifyDestroyCubes, then start a fall with FallOneLevel or FallNLevel. Several of them also
 * raise _pendingCheckIfCanSwitch and reset _pendingCheckFrameIndex. Each lookup and hit helper has
 * two paths chosen by _userCubesReflection: a linear scan of allCubes matched by coordinates, or a
 * direct index into cubesTypeReflection and cubesScriptReflection after a bounds check against row
 * and colum.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Counts how many cells directly below (rows xCo-1, xCo-2, … down to _currentWindowStartRow)
    /// are empty and unblocked, then calls FallNLevel with that run plus the cleared cell. If the
    /// first cell is blocked, it calls FallOneLevel instead. Example: rows xCo-1 and xCo-2 are
    /// empty and open and xCo-3 is a wall, so n = 2 and FallNLevel gets 3.
    /// </summary>
    public void NotifyMushroomDestroyed(int xCo, int yCo, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        // A cell counts as open only if it lies inside the window, is empty in _data, and holds no
        // wall, mud-trapped fruit, bug, chain of any of the three kinds, or falling cube as judged
        // by HaveCubeWithTarget. The loop's first step repeats this same test, so whenever this
        // branch runs, n ends at least 1.
        if ((xCo > _currentWindowStartRow) && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
                 && !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo - 1, yCo)
                 && !IsCubeBug(xCo - 1, yCo)
                 && !StageManager.GetInstance().BackgroundBlockChain(xCo - 1, yCo) && !StageManager.GetInstance().BackgroundBlockDChain(xCo - 1, yCo)
                 && !StageManager.GetInstance().BackgroundBlockTChain(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
        {
            int n = 0;
            // The walk stops at the first filled or blocked cell, or after checking
            // _currentWindowStartRow itself, so n never reaches outside the visible window.
            for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
            {
                if (_data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo) && !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo)
                    && !IsCubeBug(i, yCo) && !StageManager.GetInstance().BackgroundBlockChain(i, yCo) && !StageManager.GetInstance().BackgroundBlockDChain(i, yCo)
                    && !StageManager.GetInstance().BackgroundBlockTChain(i, yCo) && !HaveCubeWithTarget(i, yCo))
                {
                    n++;
                }
                else
                    break;
            }
            Debug.Log("NotifyCubeNChained  fall n level  2   N=" + n + ",[" + xCo + "," + yCo + "]");
            _data[xCo, yCo] = 0;
            FallNLevel(xCo, yCo, n + 1);
        }
        else
            FallOneLevel(xCo, yCo);
    }
	
	/// <summary>
	/// Clears the wall's background at (lastX, lastY), then runs the same fall logic as
	/// NotifyMushroomDestroyed for (xCo, yCo).
	/// </summary>
	public void NotifyWallDestroyed(int xCo, int yCo, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        StageManager.GetInstance().SetBackgroundBlank(lastX, lastY);
        // Not every cell has a background sprite, so the sprite work is skipped when the slot is
        // null, while the StageManager state is still set to blank.
        if (_backgroundBlock[lastX, lastY] != null)
        {
            UISprite tile = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
            tile.spriteName = "cubeBackground";
            // Unity's Object.Destroy only takes effect at the end of the frame, so the alpha of 0
            // and MarkAsChanged hide the tile at once instead of letting it draw for one more
            // frame.
            tile.alpha = 0;
            tile.MarkAsChanged();
            UnityEngine.Object.Destroy(tile.gameObject);
        }

        // Same open-cell test as in NotifyMushroomDestroyed. When it passes, n counts the empty
        // run below and FallNLevel receives n + 1.
        if ((xCo > _currentWindowStartRow) && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
                 && !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(xCo - 1, yCo)
                 && !IsCubeBug(xCo - 1, yCo)
                 && !StageManager.GetInstance().BackgroundBlockChain(xCo - 1, yCo) && !StageManager.GetInstance().BackgroundBlockDChain(xCo - 1, yCo)
                 && !StageManager.GetInstance().BackgroundBlockTChain(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
        {
            int n = 0;
            for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
            {
                if (_data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo) && !StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(i, yCo)
                    && !IsCubeBug(i, yCo) && !StageManager.GetInstance().BackgroundBlockChain(i, yCo) && !StageManager.GetInstance().BackgroundBlockDChain(i, yCo)
                    && !StageManager.GetInstance().BackgroundBlockTChain(i, yCo) && !HaveCubeWithTarget(i, yCo))
                {
                    n++;
                }
                else
                    break;
            }
            _data[xCo, yCo] = 0;
            FallNLevel(xCo, yCo, n + 1);
        }
        else
            FallOneLevel(xCo, yCo);
    }
	
	
	/// <summary>
	/// Reports whether a cube that can fall sits at the cell. It excludes mud-trapped cubes
	/// (TrappedType 2) and bug, pig, flower, chained and spread-ice cubes. In the list path an
	/// excluded cube is skipped and the scan goes on. In the array path an excluded cube makes the
	/// answer false. Coordinates outside the grid give false in both paths, either through the
	/// bounds check or because no cube matches.
	/// </summary>
	bool HaveCubeWithTargetExChained(int xCo, int yCo)//用于计算落子的 除去能被Mushroom Chained Cube
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if((script.Trapped&&script.TrappedType==2)||script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube()||script.IsChained()
	                ||script.IsSpreadIce())
	                continue;
	            if (script.GetCOX() == xCo && script.GetCOY() == yCo)
	            {
	                return true;
	            }
			}
	 		return false;
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return false;
			if(yCo<0||yCo>=colum)
				return false;
			if(cubesTypeReflection[xCo,yCo]>0)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
	            if((script.Trapped&&script.TrappedType==2)||script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube()
	                ||script.IsChained()||script.IsSpreadIce())
	                return false;				
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Returns the local y of the cube at the cell, raised to at least row*tileHeight -
	/// tileHeight/2, or -1 when there is no cube. Example: with row = 9 and tileHeight = 80 the
	/// floor is 680, so a cube at y = 500 reports 680 and one at y = 700 reports 700. No cube type
	/// is filtered out here.
	/// </summary>
	float GetCubePosYWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if(script.GetCOX() == xCo && script.GetCOY() == yCo)
	            {
					if(script.transform.localPosition.y<row*tileHeight-tileHeight/2f)
						return row*tileHeight-tileHeight/2f;
				
					return script.transform.localPosition.y;
	            }
				
			}
	 		return -1f;
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return -1f;
			if(yCo<0||yCo>=colum)
				return -1f;
			if(cubesTypeReflection[xCo,yCo]>0&&cubesScriptReflection[xCo,yCo]!=null)
			{
				if(cubesScriptReflection[xCo,yCo].transform.localPosition.y<row*tileHeight-tileHeight/2f)
					return row*tileHeight-tileHeight/2f;
				return cubesScriptReflection[xCo,yCo].transform.localPosition.y;
			}
			
			return -1f;
		}
	}
	
	/// <summary>
	/// Like HaveCubeWithTarget, but the array path also rejects a cube whose IsDestroying() is true
	/// and a null script slot. The list scan applies only the trapped, bug, pig and flower filter.
	/// </summary>
	bool HaveCubeWithTargetExDestroying(int xCo, int yCo)//target
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if((script.Trapped&&script.TrappedType==2)||script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube())// 2014.02.26测试蘑菇郁金香不会落，直接过滤掉
	                continue;
	            if (script.GetCOX() == xCo && script.GetCOY() == yCo)
	            {
	                return true;
	            }
			}
	 		return false;
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return false;
			if(yCo<0||yCo>=colum)
				return false;
			if(cubesTypeReflection[xCo,yCo]>0&&cubesScriptReflection[xCo,yCo]!=null)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
	            if((script.Trapped&&script.TrappedType==2)||script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube()||script.IsDestroying())
	                return false;
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Returns the cube's raw local y with no floor clamp and no type filter. The int -1 returned
	/// when nothing is found converts to -1f.
	/// </summary>
	public float GetCubePosYWithTargetEx(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if (script.GetCOX() == xCo && script.GetCOY() == yCo)
	            {
	                return script.transform.localPosition.y;
	            }
			}
	 		return -1;
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return -1;
			if(yCo<0||yCo>=colum)
				return -1;
			if(cubesTypeReflection[xCo,yCo]>0&&cubesScriptReflection[xCo,yCo]!=null)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
				return script.transform.localPosition.y;
			}
			
			return -1;
		}
	}
	/// <summary>
	/// Returns the GameCube at the cell, or null when the cell is empty, out of range, or holds a
	/// mud-trapped, bug, pig or flower cube. The list path keeps scanning past excluded cubes.
	/// </summary>
	public GameCube GetCubeWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
				
				if((script.Trapped&&script.TrappedType==2)||script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube())
	                continue;
	            if (script.GetCOX() == xCo && script.GetCOY() == yCo)
	            {
	                return script;
	            }
			}
	 		return null;
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return null;
			if(yCo<0||yCo>=colum)
				return null;
			if(cubesTypeReflection[xCo,yCo]>0)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
	            if((script.Trapped&&script.TrappedType==2)||script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube())
	                return null;				
				return script;
			}
			return null;
		}
	}

	/// <summary>
	/// This is the filter used by the fall guards above. It ignores mud-trapped, bug, pig and
	/// flower cubes but, unlike HaveCubeWithTargetExChained, counts chained and spread-ice cubes as
	/// present. That difference changes which cells a fall treats as blocked.
	/// </summary>
	bool HaveCubeWithTarget(int xCo, int yCo)//用于计算落子
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if((script.Trapped&&script.TrappedType==2)||script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube())// 2014.02.26测试蘑菇和郁金香不会落，直接过滤掉
	                continue;
	            if (script.GetCOX() == xCo && script.GetCOY() == yCo)
	            {
	                return true;
	            }
			}
	 		return false;
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return false;
			if(yCo<0||yCo>=colum)
				return false;
			if(cubesTypeReflection[xCo,yCo]>0)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
	            if((script.Trapped&&script.TrappedType==2)||script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube())
	                return false;				
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Clears the grid value and removes the cube from allCubes before notifying and falling, so
	/// the list-path lookups in this file no longer match it. The pending switch check is then
	/// raised with its frame counter restarted at 0.
	/// </summary>
	public void NotifyBugDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
	{
		_data[xCo,yCo] = 0;
		allCubes.Remove(cube);
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube); //前台 add 821 虫死销毁
		FallOneLevel(xCo,yCo);
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}
	
	/// <summary>
	/// Same steps and order as NotifyBugDestroyed: clear _data, remove from allCubes, notify, fall
	/// one level, then raise the pending switch check.
	/// </summary>
	public void NotifyEnemyDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
	{
		_data[xCo,yCo] = 0;
		allCubes.Remove(cube);
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
		FallOneLevel(xCo,yCo);
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}
	
	/// <summary>
	/// Touches neither _data nor allCubes; it only runs CheckDestroyTypeWall on the four orthogonal
	/// neighbours of (lastX, lastY). Neighbours off the grid, such as lastX - 1 = -1 when lastX is
	/// 0, are passed on unchanged.
	/// </summary>
	public void NotifyTrappedCubeDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
	{
		CheckDestroyTypeWall(lastX-1, lastY);
		CheckDestroyTypeWall(lastX+1, lastY);
		CheckDestroyTypeWall(lastX, lastY-1);
		CheckDestroyTypeWall(lastX, lastY+1);
	}
	
	/// <summary>
	/// Sets gold in StageManager in every case. The sprite is renamed to FruitBg1 only in SJQMode,
	/// but it is marked changed whenever it exists, so a refresh happens either way.
	/// </summary>
	public void SetBackgroundGolden(int xCo,int yCo)
	{
        StageManager.GetInstance().SetBackgroundGold(xCo, yCo);
		if(_backgroundTileBlockSprite[xCo,yCo] != null)
        {
            if (SJQMode)
            {
                UISprite tile = _backgroundTileBlockSprite[xCo, yCo];
                tile.spriteName = "FruitBg1";
            }
			_backgroundTileBlockSprite[xCo,yCo].MarkAsChanged();
        }
	}
	
	
	/// <summary>
	/// Works like NotifyCubeDestroyed except that a plain, non-mud background under the cube is
	/// left as it is instead of being turned gold.
	/// </summary>
	public void NotifyCubeDestroyedEx1(int xCo, int yCo, GameObject cube, int lastX, int lastY, bool checkWall = true)//used for play switch cube
    {
        _data[xCo, yCo] = 0; 
        GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
        // An out-of-range last position falls back to the cube's own cell. Both coordinates are
        // replaced together, so a bad lastY also discards a valid lastX. Example: lastX = -1 gives
        // lastX = xCo and lastY = yCo.
        if (lastX < 0 || lastX > row)
        {
            lastX = xCo;
            lastY = yCo;
        }
        if (lastY < 0 || lastY > colum)
        {
            lastX = xCo;
            lastY = yCo;
        }
        // Bug, pig and flower cubes never alter the background beneath them.
        if (script.IsBugCube() || script.IsPigCube() || script.IsFlowerCube())
        {

        }
        else
        {
            // Mud peels one layer per destroyed cube, and the else-if chain allows only one step
            // per call: Mud3 becomes Mud2 (FruitBgMud3), Mud2 becomes Mud1 (FruitBgMud2), Mud1
            // becomes Mud (FruitBgMud1), and Mud becomes blank with its sprite destroyed. A Mud3
            // cell therefore takes four destroys to clear.
            if (StageManager.GetInstance().BackgroundMud(lastX, lastY))
            {
                StageManager.GetInstance().SetBackgroundBlank(lastX, lastY);


                UISprite tile = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
                tile.spriteName = "FruitBgMud1";
                tile.alpha = 0;
                tile.MarkAsChanged();
                UnityEngine.Object.Destroy(tile.gameObject);
            }
            else if (StageManager.GetInstance().BackgroundMud1(lastX, lastY))
            {
                StageManager.GetInstance().SetBackgroundMud(lastX, lastY);

                UISprite tile = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
                tile.spriteName = "FruitBgMud1";
                tile.alpha = 1;
                tile.MarkAsChanged();
            }
            else if (StageManager.GetInstance().BackgroundMud2(lastX, lastY))
            {
                StageManager.GetInstance().SetBackgroundMud1(lastX, lastY);

                UISprite tile = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
                tile.spriteName = "FruitBgMud2";
                tile.alpha = 1;
                tile.MarkAsChanged();
            }
            else if (StageManager.GetInstance().BackgroundMud3(lastX, lastY))
            {
                StageManager.GetInstance().SetBackgroundMud2(lastX, lastY);

                UISprite tile = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
                tile.spriteName = "FruitBgMud3";
                tile.alpha = 1;
                tile.MarkAsChanged();
            }
        }
		// The background is updated before the cube is removed, notified and dropped. Wall checks
		// run last, around the corrected last position.
		allCubes.Remove(cube);
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube); //前台 add 821
		FallOneLevel(xCo,yCo);
		// Passing checkWall = false skips damage to the four neighbouring walls. The pending
		// switch check is raised either way.
		if(checkWall)
		{
			CheckDestroyTypeWall(lastX-1, lastY);
			CheckDestroyTypeWall(lastX+1, lastY);
			CheckDestroyTypeWall(lastX, lastY-1);
			CheckDestroyTypeWall(lastX, lastY+1);
		}
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}
	
	
	/// <summary>
	/// Clears the cell, steps any mud at the last position down one layer or otherwise turns that
	/// cell gold, removes the cube, and starts a one-level fall. It then optionally damages the
	/// neighbouring walls and raises the pending switch check. Last positions outside the grid fall
	/// back to (xCo, yCo) as in NotifyCubeDestroyedEx1.
	/// </summary>
	public void NotifyCubeDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY, bool checkWall = true)
	{
		_data[xCo,yCo] = 0;
		GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
		if(lastX<0||lastX>row)
		{
			lastX = xCo;
    		lastY = yCo;
		}
		if(lastY<0||lastY>colum)
		{
			lastX = xCo;
    		lastY = yCo;
		}
		if(script.IsBugCube()||script.IsPigCube()||script.IsFlowerCube())
		{
		}
		else
		{
			// Same one-layer mud peeling as in NotifyCubeDestroyedEx1. Example: a Mud2 cell
			// becomes Mud1 and shows FruitBgMud2.
			if(StageManager.GetInstance().BackgroundMud(lastX,lastY)){
				StageManager.GetInstance().SetBackgroundBlank(lastX,lastY);


				UISprite tile = _backgroundBlock[lastX,lastY].GetComponent(typeof(UISprite)) as UISprite;
				tile.spriteName = "FruitBgMud1";
				tile.alpha=0;
				tile.MarkAsChanged();
				UnityEngine.Object.Destroy(tile.gameObject);
            }
            else if (StageManager.GetInstance().BackgroundMud1(lastX, lastY))
            {
                StageManager.GetInstance().SetBackgroundMud(lastX, lastY);

                UISprite tile = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
                tile.spriteName = "FruitBgMud1";
                tile.alpha = 1;
                tile.MarkAsChanged();
            }
            else if (StageManager.GetInstance().BackgroundMud2(lastX, lastY))
            {
                StageManager.GetInstance().SetBackgroundMud1(lastX, lastY);

                UISprite tile = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
                tile.spriteName = "FruitBgMud2";
                tile.alpha = 1;
                tile.MarkAsChanged();
            }
            else if (StageManager.GetInstance().BackgroundMud3(lastX, lastY))
            {
                StageManager.GetInstance().SetBackgroundMud2(lastX, lastY);

                UISprite tile = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
                tile.spriteName = "FruitBgMud3";
                tile.alpha = 1;
                tile.MarkAsChanged();
            }
            else
			{
				// Any non-mud cell under a normal cube becomes gold, with the same sprite handling
				// as SetBackgroundGolden applied to (lastX, lastY).
				StageManager.GetInstance().SetBackgroundGold(lastX,lastY);
				if(_backgroundTileBlockSprite[lastX,lastY] != null)
                {
                    if (SJQMode)
                    {
                        UISprite tile = _backgroundTileBlockSprite[lastX, lastY];
                        tile.spriteName = "FruitBg1";
                    }
					_backgroundTileBlockSprite[lastX,lastY].MarkAsChanged();
				}
			}
		}
		allCubes.Remove(cube);
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube); //前台 add 821
		FallOneLevel(xCo,yCo);
		if(checkWall)
		{
			CheckDestroyTypeWall(lastX-1, lastY);
			CheckDestroyTypeWall(lastX+1, lastY);
			CheckDestroyTypeWall(lastX, lastY-1);
			CheckDestroyTypeWall(lastX, lastY+1);
		}
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}
	
	public void DestroyBackgroundChui(int xCo,int yCo)
	{
	}
	
	/// <summary>
	/// One hammer hit acts on the first matching background state only. Blank becomes gold, Wall2
	/// becomes Wall1 with a break effect, and a mushroom block becomes blank with its fall handed
	/// to NotifyWallDestroyed. Coordinates outside the grid, and any other background, are left
	/// untouched.
	/// </summary>
	public void DestroyWallByChui(int xCo,int yCo)
	{
		if(xCo<0||xCo>=row)
			return;
		if(yCo<0||yCo>=colum)
			return;
		if(StageManager.GetInstance().BackgroundBlockBlank(xCo,yCo))
		{
			StageManager.GetInstance().SetBackgroundGold(xCo,yCo);
			// A blank cell's sprite may be gone: destroyed at build or by a mud or wall clear.
			if(_backgroundBlock[xCo,yCo] != null)
			{
				UISprite tile = _backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite;
				tile.spriteName = "cubeBackground1";
				tile.alpha=1;
				tile.MarkAsChanged();
			}
            MusicManager.GetInstance().PlaySE(SE.se_020_18_pickaxe, 100, 3);
			return;
		}
		// A two-hit wall drops to its one-hit state and shows the cubeBackground7 sprite. No fall
		// starts because the cell stays blocked.
		if(StageManager.GetInstance().BackgroundBlockWall2(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundWall1(xCo, yCo);
			UISprite tile = _backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite;
			tile.spriteName = "cubeBackground7";
			tile.alpha=1;
			tile.MarkAsChanged();
            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
		    GameObject effect = GameObject.Instantiate(DestroyWallEffectPrefab);
		    // The effect's z is pulled toward the camera by 0.1 so that it draws in
		    // front of the tile.
		    effect.transform.position = new Vector3(tile.transform.position.x,tile.transform.position.y,tile.transform.position.z-0.1f);
			return;
		}
		if(StageManager.GetInstance().BackgroundBlockMushroom(xCo, yCo))
		{
			// After the tile is restyled, NotifyWallDestroyed receives the same cell as both
			// position and last position. It clears the cell and lets the column above drop into
			// the opened space.
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
			UISprite tile = _backgroundBlock[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite;
			tile.spriteName = "cubeBackground";
			tile.alpha=1;
			tile.MarkAsChanged();
            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
		    GameObject effect = GameObject.Instantiate(DestroyWallEffectPrefab);
		    effect.transform.position = new Vector3(tile.transform.position.x,tile.transform.position.y,tile.transform.position.z-0.1f);
			NotifyWallDestroyed(xCo, yCo, xCo, yCo);
			return;
		}
		
	}
	
	/// <summary>
	/// The list path matches a cube by its previous position (GetPrevX/GetPrevY) and stops at the
	/// first mushroom found. The array path indexes by the current cell. Only red, black and white
	/// mushrooms are destroyed, through DestroyMeByPower with a sound; other cube types are left
	/// alone.
	/// </summary>
	void GrowMineWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)		
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if (script.GetPrevX() == xCo && script.GetPrevY() == yCo)
	            {
					if(script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_Mushroom_Black || script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_Mushroom_White
						|| script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_Mushroom_Red)
					{
                        MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
						script.DestroyMeByPower();
						return;
					}
	            }
			}
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return ;
			if(yCo<0||yCo>=colum)
				return ;
			if(cubesTypeReflection[xCo,yCo]>0&&cubesScriptReflection[xCo,yCo]!=null)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
				if(script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_Mushroom_Red || script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_Mushroom_Black
						|| script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_Mushroom_White)
				{
                    MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
					script.DestroyMeByPower();
				}
	            
			}
		}
	}
	
	/// <summary>
	/// Same two-path matching as GrowMineWithTarget, applied to the black, red and white flower
	/// cube types.
	/// </summary>
	void GrowFlowerWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
		            if (script.GetPrevX() == xCo && script.GetPrevY() == yCo )
		            {
		                if (script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_Flower_Black
		                    || script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_Flower_Red
		                    || script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_Flower_White)
		                {
                            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
		                    script.DestroyMeByPower();
		                    return;
		                }
		            }
			}
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return ;
			if(yCo<0||yCo>=colum)
				return ;
			if(cubesTypeReflection[xCo,yCo]>0&&cubesScriptReflection[xCo,yCo]!=null)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
			    if (script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_Flower_Black
			        || script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_Flower_Red
			        || script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_Flower_White)
			    {
                    MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
			        script.DestroyMeByPower();
			    }
	            
			}
		}
	}
	
	/// <summary>
	/// Spread ice at the cell is removed with DestroyMe(0) and no sound. The list path matches on
	/// the previous position and stops after the first hit.
	/// </summary>
	void DestroyIceWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if (script.GetPrevX() == xCo && script.GetPrevY() == yCo)
	            {
					if(script.IsSpreadIce())
					{
						script.DestroyMe(0);
						return ;
					}
					
	            }
			}
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return ;
			if(yCo<0||yCo>=colum)
				return ;
			if(cubesTypeReflection[xCo,yCo]>0&&cubesScriptReflection[xCo,yCo]!=null)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
				if(script.IsSpreadIce())
				{
					script.DestroyMe(0);
				}
	            
			}
		}
	}
	
	/// <summary>
	/// The list path destroys only a normal bug. The array path destroys a normal bug and also a
	/// normal chili, each with the break sound.
	/// </summary>
	void DestroyBugWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if (script.GetPrevX() == xCo && script.GetPrevY() == yCo)
	            {
	                if (script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_Bug_Normal)
						{
                            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
		                    script.DestroyMe(0);
		                    return;
						}
	            }
			}
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return ;
			if(yCo<0||yCo>=colum)
				return ;
			if(cubesTypeReflection[xCo,yCo]>0&&cubesScriptReflection[xCo,yCo]!=null)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
	                if (script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_Bug_Normal)
					{
                        MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
	                    script.DestroyMe(0);
					}
	                if(script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_Chili_Normal)
					{
                        MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
	                    script.DestroyMe(0);
					}
	            
			}
		}
	}
	
	/// <summary>
	/// A ThousandBird loses one stage per hit: Part3 becomes Part2, Part2 becomes Part1, and Part1
	/// is destroyed with its cell's background set to blank. A Part3 bird therefore needs three
	/// hits. Only the first match is handled, because each branch returns.
	/// </summary>
	void DestroyEnemyWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection)
		{
	 		foreach (GameObject cube in allCubes)
			{
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
	            if (script.GetPrevX() == xCo && script.GetPrevY() == yCo)
	            {
						if (script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_ThousandBird_Part1)
						{
							StageManager.GetInstance().SetBackgroundBlank(script.GetCOX(),script.GetCOY());
                            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
							script.DestroyMe(0);
							return;
						}
						else if (script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_ThousandBird_Part2)
						{
							script.ChangeCubeType((int)GameMesh.CubeColor.CubeColor_ThousandBird_Part1);
							// The downgrade is written to _data as well as to the cube, so the
							// grid value stays equal to the cube's new type.
							_data[script.GetCOX(),script.GetCOY()]=(int)GameMesh.CubeColor.CubeColor_ThousandBird_Part1;
                            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
							return;
						}
						else if(script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_ThousandBird_Part3)
						{
							script.ChangeCubeType((int)GameMesh.CubeColor.CubeColor_ThousandBird_Part2);
							_data[script.GetCOX(),script.GetCOY()]=(int)GameMesh.CubeColor.CubeColor_ThousandBird_Part2;
                            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
							return;
						}
	            }
			}
		}
		else
		{
			if(xCo<0||xCo>=row)
	 			return ;
			if(yCo<0||yCo>=colum)
				return ;
			if(cubesTypeReflection[xCo,yCo]>0&&cubesScriptReflection[xCo,yCo]!=null)
			{
	 			GameCube script = cubesScriptReflection[xCo,yCo];
						if (script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_ThousandBird_Part1)
						{
							StageManager.GetInstance().SetBackgroundBlank(script.GetCOX(),script.GetCOY());
                            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
							script.DestroyMe(0);
							return;
						}
						else if (script.GetCubeType() == (int)GameMesh.CubeColor.CubeColor_ThousandBird_Part2)
						{
							script.ChangeCubeType((int)GameMesh.CubeColor.CubeColor_ThousandBird_Part1);
							// Same downgrade as in the list path: both the cube type and _data
							// move down one stage.
							_data[script.GetCOX(),script.GetCOY()]=(int)GameMesh.CubeColor.CubeColor_ThousandBird_Part1;
                            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
							return;
						}
						else if(script.GetCubeType()==(int)GameMesh.CubeColor.CubeColor_ThousandBird_Part3)
						{
							script.ChangeCubeType((int)GameMesh.CubeColor.CubeColor_ThousandBird_Part2);
							_data[script.GetCOX(),script.GetCOY()]=(int)GameMesh.CubeColor.CubeColor_ThousandBird_Part2;
                            MusicManager.GetInstance().PlaySE(SE.se_064_1_sjqboxbreak, 100, 2);
							return;
						}
	            
			}
			
		}
	}
}
