/*
 * Game-flow helpers for the board. They cover pausing and resuming, with the start time shifted in
 * time mode, and tearing down a finished match. They also apply in-app purchase results and answer
 * cell queries against the row-by-colum grids _data, cubesTypeReflection, cubesScriptReflection
 * and _cubeData. The view-window part tracks _currentWindowStartRow. CheckViewWindowMoving scans
 * the board for a target row according to the stage mode. MoveViewWindowTo records that row and
 * raises _viewWindowSlipping. SetViewWindowByY places every panel and its clip range at one
 * vertical offset and stores it as _orignalPosition.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Only time mode stamps backupPauseTime, which GameResume needs to measure the pause;
	/// lastMatchTime is stamped and the hint hidden in every mode.
	/// </summary>
	public void GamePause()
	{
		_gamePause = true;
		
		if(timeMode)
		{
			backupPauseTime = System.DateTime.Now;
		}
		lastMatchTime = System.DateTime.Now;
		GameHint.GetInstance().Hide();
	}
	
	public void GameResume()
	{
		if(timeMode)
		{
			System.DateTime currentTime = System.DateTime.Now;
			// Moves _gameStartTime later by the length of the pause so elapsed play time leaves
			// the pause out. For example, a 30 000 ms pause pushes the start 30 000 ms later. The
			// length is measured from the backupPauseTime stored by the preceding GamePause.
			_gameStartTime = _gameStartTime.AddMilliseconds(currentTime.Subtract(backupPauseTime).TotalMilliseconds);
		}
		
		_gamePause = false;
	}
	
	public bool IsGamePause()
	{
		return _gamePause;
	}
	
	public void GameDestroy()
	{
		_gamePause = false;
		_gamePlaying = false;
		_pendingGameVictory = false;
		
		
		GameTopBannerView.GetInstance().HideWindowIM();
		GameHint.GetInstance().Hide();
		MessageWindow.GetInstance().CloseTrainingBannerIM();
		
		MusicManager.GetInstance().PlayBGM(3, 100);
		
		// Only children carrying a GameCube component are removed, through DestroyMeIm; other
		// children of _gamePanel are left as they are.
		for(int i=0; i<_gamePanel.transform.childCount; i++)
		{
			GameObject go = _gamePanel.transform.GetChild(i).gameObject;
			if(go == null)
				continue;
			
			GameCube cube = go.GetComponent(typeof(GameCube)) as GameCube;
			if(cube!=null)
			{
				cube.DestroyMeIm();
			}
		}
		
		//对局结束，销毁背景Cube
		if(_cubeBackground != null)
			Destroy(_cubeBackground);

		//销毁关卡背景效果
		DestroyGameBackground();

		lastMatchTime = System.DateTime.Now;
		GameHint.GetInstance().Hide();
	}
	
	public void GameDestroyDelay(int frames)
	{
	}
	
	#region Purchase Callbackc
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so the damage is 12 to 17
	/// inclusive.
	/// </summary>
	public int GetCubeDamage()
	{
		return UnityEngine.Random.Range(12,18);
	}
	
	/// <summary>
	/// Turns the result string of a purchase or restore into its reward. Every successful purchase
	/// branch clears IAPConnection.Purchasing and passes one number to Umeng, to UploadPaymentData
	/// and to AnalyticsPurchaseFinish. The restore branches grant the feature but send no payment
	/// analytics. A string matching no branch changes nothing, including Purchasing, and a null
	/// result throws on Equals.
	/// </summary>
	public void PurchaseCorns(string result)
	{
		Debug.Log("PurchaseCorns   callback result="+result);
		// string.Equals here is an exact, case-sensitive comparison, so "2000c" or a string with
		// extra spaces falls through every branch.
		if(result.Equals("2000C"))
		{
			UserManager.GetInstance().AddCorns(2000);
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			Umeng.GA.Pay(1,Umeng.GA.PaySource.AppStore,2000);
			DataServerManager.GetInstance().UploadPaymentData(1);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(1);
		}
		else if(result.Equals("5000C"))
		{
			UserManager.GetInstance().AddCorns(5000);
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			Umeng.GA.Pay(2,Umeng.GA.PaySource.AppStore,5000);
			DataServerManager.GetInstance().UploadPaymentData(2);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(2);
		}
		else if(result.Equals("12000C"))
		{
			UserManager.GetInstance().AddCorns(12000);
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			Umeng.GA.Pay(4,Umeng.GA.PaySource.AppStore,12000);
			DataServerManager.GetInstance().UploadPaymentData(4);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(4);
		}
		else if(result.Equals("21000C"))
		{
			UserManager.GetInstance().AddCorns(21000);
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			Umeng.GA.Pay(6,Umeng.GA.PaySource.AppStore,21000);
			DataServerManager.GetInstance().UploadPaymentData(6);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(6);
		}
		else if(result.Equals("32000C"))
		{
			UserManager.GetInstance().AddCorns(32000);
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			Umeng.GA.Pay(8,Umeng.GA.PaySource.AppStore,32000);
			DataServerManager.GetInstance().UploadPaymentData(8);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(8);
		}
		else if(result.Equals("45000C"))
		{
			UserManager.GetInstance().AddCorns(45000);
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			Umeng.GA.Pay(10,Umeng.GA.PaySource.AppStore,45000);
			DataServerManager.GetInstance().UploadPaymentData(10);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(10);
		}
		else if(result.Equals("99999C"))
		{
			UserManager.GetInstance().AddCorns(99999);
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			Umeng.GA.Pay(18,Umeng.GA.PaySource.AppStore,99999);
			DataServerManager.GetInstance().UploadPaymentData(18);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(18);
		}
		else if(result.Equals("2MIN"))
		{
			// Time purchases set a flag on the user instead of adding corns; the corn amount
			// passed to Umeng.GA.Pay in these branches is not granted.
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus2Min = true;
			Umeng.GA.Pay(3,Umeng.GA.PaySource.AppStore,2000);
			DataServerManager.GetInstance().UploadPaymentData(3);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(3);
		}
		else if(result.Equals("5MIN"))
		{
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus5Min = true;
			Umeng.GA.Pay(6,Umeng.GA.PaySource.AppStore,2000);
			DataServerManager.GetInstance().UploadPaymentData(6);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(6);
		}
		else if(result.Equals("REMOVEAD"))
		{
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			// Every branch that removes ads repeats the same three steps: set AdDisabled on the
			// user, call DisableAd on the banner manager, then call ResetGameEnginePos.
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			Umeng.GA.Pay(2,Umeng.GA.PaySource.AppStore,2000);
			DataServerManager.GetInstance().UploadPaymentData(2);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(2);
		}
		else if(result.Equals("FULL"))
		{
			// This branch bundles the 5MIN flag, ad removal and a 99999 corn grant into one
			// purchase. RESTORE-FULL below restores the flag and the ad removal but not the corns.
			MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus5Min = true;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			UserManager.GetInstance().AddCorns(99999);
			Umeng.GA.Pay(24,Umeng.GA.PaySource.AppStore,2000);
			DataServerManager.GetInstance().UploadPaymentData(24);
			FireBaseManager.GetInstance().AnalyticsPurchaseFinish(24);
		}
		else if(result.Equals("FAIL"))
		{
			MessageWindow.GetInstance().ShowWarning("Purchase failed! Try it later!");
			IAPConnection.GetInstance().Purchasing = false;
		}
		else if(result.Equals("RESTORE-F"))
		{
			MessageWindow.GetInstance().ShowWarning("Restore failed! Try it later!");
			IAPConnection.GetInstance().Purchasing = false;
		}
		else if(result.Equals("RESTORE-2MIN"))
		{
			UserManager.GetInstance().Plus2Min = true;
			MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
		}
		else if(result.Equals("RESTORE-5MIN"))
		{
			UserManager.GetInstance().Plus5Min = true;
			MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
		}
		else if(result.Equals("RESTORE-FULL"))
		{
			UserManager.GetInstance().Plus5Min = true;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
		}
		else if(result.Equals("RESTORE-AD"))
		{
			MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			return;
		}
	}
	#endregion
	
	#region Auto Elimination
	public bool ChuiMode
	{
		set
		{
			// Turning the mode off moves the ChuiScript object to local y 2000 and sets chuiX and
			// chuiY to -1, which is outside every valid index. Turning it on only stores the flag.
			chuiMode = value;
			if(!chuiMode)
			{
				ChuiScript.GetInstance().transform.localPosition = new Vector3(0, 2000, -2);
				chuiX = chuiY = -1;
			}
		}
		
		get
		{
			return chuiMode;
		}
	}
	
	public int ChuiX
	{
		set
		{
			chuiX = value;
		}
		
		get
		{
			return chuiX;
		}
	}
	
	public int ChuiY
	{
		set
		{
			chuiY = value;
		}
		
		get
		{
			return chuiY;
		}
	}
	#endregion
	
	#region Game Score Magic
	public int ScoreFactorMagic
	{
		get
		{
			return scoreFactorMagic;
		}
	}
	#endregion
	
	#region Game Action Util
	/// <summary>
	/// Each cell query starts with the same guard. An x outside 0..row-1, a y outside 0..colum-1,
	/// or a cubesTypeReflection value of zero or below returns false before cubesScriptReflection
	/// is read. Callers can therefore probe neighbours such as x-1 or y+1 without checking bounds.
	/// </summary>
	public bool IsFixedTrappedFruit(int xCo, int yCo)
	{
		if(xCo<0 || xCo>=row)
			return false;
		
		if(yCo<0 || yCo>=colum)
			return false;
		
		if(cubesTypeReflection[xCo,yCo] <= 0)
			return false;
		
		// A trapped cube counts only when its TrappedType is 2.
		if(cubesScriptReflection[xCo,yCo].Trapped && cubesScriptReflection[xCo,yCo].TrappedType == 2)
			return true;
		
		return false;
	}
	
	public bool IsCubeKey(int xCo, int yCo)
	{
		if(xCo<0 || xCo>=row)
			return false;
		
		if(yCo<0 || yCo>=colum)
			return false;
		
		if(cubesTypeReflection[xCo,yCo] <= 0)
			return false;
		
		return cubesScriptReflection[xCo,yCo].IsKey();
	}
	
	public bool IsCubeBug(int xCo, int yCo)
	{
		if(xCo<0 || xCo>=row)
			return false;
		
		if(yCo<0 || yCo>=colum)
			return false;
		
		if(cubesTypeReflection[xCo,yCo] <= 0)
			return false;
		
		// True if any of the five kind checks holds; they short-circuit from left to right.
		return cubesScriptReflection[xCo,yCo].IsBugCube()
			|| cubesScriptReflection[xCo,yCo].IsFlowerCube()
			|| cubesScriptReflection[xCo,yCo].IsPigCube()
			|| cubesScriptReflection[xCo,yCo].IsChained()
			|| cubesScriptReflection[xCo,yCo].IsSpreadIce();
	}
	
	public bool IsCubeFlower(int xCo, int yCo)
	{
		if(xCo<0 || xCo>=row)
			return false;
		
		if(yCo<0 || yCo>=colum)
			return false;
		
		// This query tests _cubeData for a GameObject rather than cubesTypeReflection. A non-null
		// entry is expected to carry a GameCube, since the cast result is used without a null
		// check.
		if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube cube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return cube.IsFlowerCube();
	}
	
	public bool HasCubeEnemy()
	{
		for(int x=0; x<row; x++)
		{
			for(int y=0; y<colum; y++)
			{
				// A cell counts as an enemy when its _data value is 13, 14 or 15; the scan returns
				// at the first such cell.
				if(_data[x,y] == 15 || _data[x,y] == 14 || _data[x,y] == 13)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Scans the whole board without stopping early; for example, two cells of 15 and one of 13
	/// give 3.
	/// </summary>
	public int CubeEnemyNum()
	{
		int enemyCount = 0;
		
		for(int x=0; x<row; x++)
		{
			for(int y=0; y<colum; y++)
			{
				if(_data[x,y] == 15 || _data[x,y] == 14 || _data[x,y] == 13)
				{
					enemyCount++;
				}
			}
		}
		
		return enemyCount;
	}
	
	/// <summary>
	/// Matches the value 15 only. CubeEnemy2 matches 14 and CubeEnemy3 matches 13, and both use the
	/// same range guard.
	/// </summary>
	public bool CubeEnemy1(int xCo, int yCo)
	{
		if(xCo<0 || xCo>=row)
			return false;
		
		if(yCo<0 || yCo>=colum)
			return false;
		
		if(_data[xCo,yCo] == 15)
			return true;
		
		return false;
	}
	
	public bool CubeEnemy2(int xCo, int yCo)
	{
		if(xCo<0 || xCo>=row)
			return false;
		
		if(yCo<0 || yCo>=colum)
			return false;
		
		if(_data[xCo,yCo] == 14)
			return true;
		
		return false;
	}
	
	public bool CubeEnemy3(int xCo, int yCo)
	{
		if(xCo<0 || xCo>=row)
			return false;
		
		if(yCo<0 || yCo>=colum)
			return false;
		
		if(_data[xCo,yCo] == 13)
			return true;
		
		return false;
	}
	#endregion
	
	#region View Window Scroll
	public int CurrentWindowStartRow
	{
		get
		{
			return _currentWindowStartRow;
		}
	}
	
	public int CurrentTopRow
	{
		get
		{
			// The top row is a fixed 9 rows above the start row; for example, start row 4 gives
			// top row 13.
			return _currentWindowStartRow + (10-1);
		}
	}
	
	/// <summary>
	/// Picks a new start row from the highest-index row that holds a target for the current stage
	/// mode, minus a margin set per mode, clamped at 0. The window only moves downward: a result at
	/// or above _currentWindowStartRow returns without moving. A call during a move returns at
	/// once. Stage modes not listed, or boards with no target, leave the window where it is.
	/// </summary>
	public void CheckViewWindowMoving()
	{
		if(this.IsViewWindowMoving())
			return;
		
		int resultIndex = 0;
		
		bool found = false;
		int foundRow = -1;
		
		bool stop = false;
		
		int stageMode = StageManager.GetInstance().StageMode;
		switch(stageMode)
		{
			case StageManager.STAGE_MODE_MUD_CLEAR://闪电战 扫雷
				// Rows are scanned from row-1 down to 0, so the first hit is the highest row with
				// mud of any of the four kinds. For example, a hit at row 12 gives 12-3 = 9, and a
				// hit at row 2 gives -1, which is clamped to 0.
				for(int x=row-1;x>=0;x--)
				{
					for(int y=0;y<colum;y++)
					{
						if(StageManager.GetInstance().BackgroundMud(x, y) || StageManager.GetInstance().BackgroundMud1(x, y) || StageManager.GetInstance().BackgroundMud2(x, y) || StageManager.GetInstance().BackgroundMud3(x, y))
						{
							found = true;
							foundRow = x;
							stop = true;
							break;
						}
					}
					
					if(stop)
						break;
				}
				
				if(found)
				{
					resultIndex = foundRow;
				
					resultIndex -= 3;
				
					if(resultIndex<0)
						resultIndex = 0;
				
					if(resultIndex >= _currentWindowStartRow)
						return;
				
					MoveViewWindowTo(resultIndex);
					return;
				}
				
				break;
			case StageManager.STAGE_MODE_GATHER://杏仁出逃
				for(int x=row-1;x>=0;x--)
				{
					for(int y=0;y<colum;y++)
					{
						// found is reset for each cell and the first hit returns inside the loop.
						// The target is a wall, black hole, gold block, white mine or key cube,
						// with a margin of 6. For example, a hit at row 15 with a current start of
						// 11 moves the window to 9.
						found = false;
						if(StageManager.GetInstance().BackgroundWallSingle(x, y) || StageManager.GetInstance().BackgroundBlackHoleAll(x, y) ||
							StageManager.GetInstance().BackgroundBlockGold(x, y) || StageManager.GetInstance().BackgroundWhiteMine1(x, y)
						    || StageManager.GetInstance().BackgroundWhiteMine2(x, y) || StageManager.GetInstance().BackgroundWhiteMine3(x, y))
						{
							found = true;
							foundRow = x;
						}
						else if(this.IsCubeKey(x, y))
						{
							found = true;
							foundRow = x;
						}
						
						if(found)
						{
							resultIndex = foundRow;
						
							resultIndex -= 6;
						
							if(resultIndex<0)
								resultIndex = 0;
						
							if(resultIndex >= _currentWindowStartRow)
								return;
						
							MoveViewWindowTo(resultIndex);
							return;
						}
					}
				}
				
				break;
			case StageManager.STAGE_MODE_ENEMY://苹果入侵
				for(int x=row-1;x>=0;x--)
				{
					for(int y=0;y<colum;y++)
					{
						found = false;
						// The target is any cell whose _data value is 13, 14 or 15, with the same
						// 6-row margin as the gather mode.
						if(this.CubeEnemy1(x, y) || this.CubeEnemy2(x, y) || this.CubeEnemy3(x, y))
						{
							found = true;
							foundRow = x;
						}
						
						if(found)
						{
							resultIndex = foundRow;
						
							resultIndex -= 6;
						
							if(resultIndex<0)
								resultIndex = 0;
						
							if(resultIndex >= _currentWindowStartRow)
								return;
						
							MoveViewWindowTo(resultIndex);
							return;
						}
					}
				}
				break;
			case StageManager.STAGE_MODE_MUSHROOM://蘑菇派对
				for(int x=row-1;x>=0;x--)
				{
					for(int y=0;y<colum;y++)
					{
						found = false;
						if(StageManager.GetInstance().BackgroundBlockMushroomAll(x, y))
						{
							found = true;
							foundRow = x;
						}
						
						if(found)
						{
							resultIndex = foundRow;
						
							// Mushroom blocks use the smallest margin, 2 rows; for example, a hit
							// at row 7 gives start row 5 if that is below the current start.
							resultIndex -= 2;
						
							if(resultIndex<0)
								resultIndex = 0;
						
							if(resultIndex >= _currentWindowStartRow)
								return;
						
							MoveViewWindowTo(resultIndex);
							return;
						}
					}
				}
				break;
		}
	}
	
	public void StartupViewWindowMove()
	{
		// Boards taller than nine rows start a move to row-9, so 14 rows give start row 5, and the
		// setup steps in the else branch are not run here. Boards of nine rows or fewer need no
		// move. They are marked initialised straight away, pig duplicates and empty cells are
		// checked, and a switch check is queued from frame 0.
		if(row>9)
			MoveViewWindowTo(row-9);
		else
		{
			gameInitFinished = true;
			lastMatchTime = System.DateTime.Now;
			CheckPigDuplicate();
			CheckEmptyCubeAll();
			
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
		}
	}
	
	public void InitViewWindow()
	{
		// Both branches do the same thing whatever the board height: the panels go to offset 0 and
		// the start row to 0, and then the panel position is recorded.
		if(row<=9)
		{
			SetViewWindowByY(0);
			_currentWindowStartRow = 0;
		}
		else
		{
			SetViewWindowByY(0);
			_currentWindowStartRow = 0;
		}
		_orignalPosition = _gamePanel.transform.localPosition;
	}


	public void MoveViewWindowTo(int startIndex = -1)
	{
		// A request equal to the current start row does nothing. With nine rows or fewer, the
		// window is pinned at 0 at once, CheckDisappearAll runs and no slide is flagged. Otherwise
		// a negative startIndex, such as the default -1, selects row-9. In that branch the method
		// only sets the target and the slide flags and does not move the panels itself.
		if(startIndex == _currentWindowStartRow)
			return;

		if(row<=9)
		{
			SetViewWindowByY(0);
			// The logged value is the start row from before this call, since it is overwritten on
			// the next line.
			Debug.Log("MoveViewWindowTo 1 _currentWindowStartRow="+_currentWindowStartRow);
			_currentWindowStartRow = 0;
			CheckDisappearAll();
			_viewWindowSlipping = false;
		}
		else
		{
			if(startIndex<0)
			{
				_currentWindowStartRow = row - 9;
			}
			else
			{
				_currentWindowStartRow = startIndex;
			}
			
			_viewWindowSlipping = true;
			viewWindowSpeed = 100f;
		}
	}

	private void SetViewWindowByY(float yPos)
	{
		_gamePanel.transform.localPosition = new Vector3(0,yPos,0);
		_powerPanel.transform.localPosition = new Vector3(0,yPos,-2);
		// The clip centre is -yPos + 9*tileHeight/2 in the panel's own space. Moving the panel by
		// yPos and the clip centre by -yPos keeps the clipped area still. For example, with
		// tileHeight 80, yPos 0 gives a centre of 360 and yPos -160 gives 520. The power panel
		// follows the same y but has no clip range set.
		_gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x,-yPos+9*tileHeight/2,  _gamePanel.clipRange.z,_gamePanel.clipRange.w);
		
		_backgroundPanel.transform.localPosition = new Vector3(0,yPos,0);
		_backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x,-yPos+9*tileHeight/2,  _backgroundPanel.clipRange.z,_backgroundPanel.clipRange.w);

		_backgroundTilePanel.transform.localPosition = new Vector3(0,yPos, 1);
		_backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x,-yPos+9*tileHeight/2,  _backgroundTilePanel.clipRange.z,_backgroundTilePanel.clipRange.w);

		_orignalPosition = _gamePanel.transform.localPosition;
	}
	
	public bool IsViewWindowMoving()
	{
		return _viewWindowSlipping;
	}
	#endregion
}
