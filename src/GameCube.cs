/*
 * Runs one tile on the match board as a Unity component. It keeps the tile's grid coordinates and
 * integer type code, swaps its sprites to match that code, and each frame walks the tile toward
 * the cell position that GameEngine reports. Destroying, falling, sliding and diamond gathering
 * are staged through pending flags and frame counters; Update advances these before telling the
 * GameEngine singleton what changed. Overlays such as chains, ice, trap fill, black-hole counters
 * and case badges are child objects that are found by name or held in fields, created on first
 * use, and destroyed or faded out when cleared. Power flags set by ChangeToPowerCube are spent by
 * InvokePower or FruitPowerFlyToRandomFruit, and sprites reflect those flags only when SetCubeType
 * runs again.
 */
using System;
using UnityEngine;

/// <summary>
/// Expects a prefab with a child named Background carrying a UISprite and a UIImageButton on the
/// root object. Start, SetCubeType, ChangeToPowerCube and the Covered setter all look these up
/// directly and would fail if either were missing.
/// </summary>
public class GameCube : MonoBehaviour
{
	/// <summary>
	/// Setting Covered tints the Background sprite to 30% grey, or restores it to white. OnPress
	/// reads the flag and ignores presses on covered tiles. The sprite is looked up by name on
	/// every set, so this also works before Start has cached it.
	/// </summary>
	public bool Covered
	{
		get
		{
			return this._covered;
		}
		set
		{
			this._covered = value;
			GameObject background = base.transform.Find("Background").gameObject;
			UISprite backgroundSprite = background.GetComponent(typeof(UISprite)) as UISprite;
			if (this._covered)
			{
				backgroundSprite.color = new Color(0.3f, 0.3f, 0.3f, 1f);
			}
			else
			{
				backgroundSprite.color = new Color(1f, 1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// Stores the caller's object and direction, then re-applies the current type and selection.
	/// For types 1 to 6, a non-null _cubePowerObjEx makes SetCubeType choose the Power sprite
	/// variant at depth 63.
	/// </summary>
	public void NotifyCubePowerGen(GameObject cubeObj, int direct)
	{
		this._cubePowerObjEx = cubeObj;
		this._cubePowerDirection = direct;
		this.SetCubeType(this._type, this._selected);
	}

	/// <summary>
	/// Forwards a POWER_* code to ChangeToPowerCube, which returns without effect for trapped tiles
	/// and egg tiles.
	/// </summary>
	public void NotifyCubePowerGenEx(int pType)
	{
		this.ChangeToPowerCube(pType);
	}

	/// <summary>
	/// The Is*Cube checks compare _type with fixed codes. SetCubeType, DestroyMeByPower, DestroyMe
	/// and NotifyDestroyed branch on the same literal values, so changing a code in one place alone
	/// would leave the others out of step.
	/// </summary>
	public bool IsDiamondCube()
	{
		return this._type == 100;
	}

	public bool IsBugCube()
	{
		return this._type == 26;
	}

	public bool IsPigCube()
	{
		return this._type == 52;
	}

	/// <summary>
	/// Counts as a flower not only for types 46 to 48 but also for any case tile and for each
	/// white-mine stage (80, 81, 82). Callers that group flower tiles therefore also pick up cases
	/// and mines.
	/// </summary>
	public bool IsFlowerCube()
	{
		return this._type == 46 || this._type == 47 || this._type == 48 || this.IsCase() || this.IsWhiteMine1() || this.IsWhiteMine2() || this.IsWhiteMine3();
	}

	public bool IsEggCube()
	{
		return this._type == 31 || this._type == 32 || this._type == 33;
	}

	public bool IsEnemyCube()
	{
		return this._type == 15 || this._type == 14 || this._type == 13;
	}

	/// <summary>
	/// True when any of the five power flags is set. This includes the cross flag, which
	/// GetPowerType does not report.
	/// </summary>
	public bool IsPowerCube()
	{
		return this._powerDestroyColum || this._powerDestroyCross || this._powerDestroyRow || this._powerBomb || this._powerDestroyThisType;
	}

	/// <summary>
	/// Checks the flags in a fixed priority (bomb, column, row, this-type) and returns the first
	/// one set. The cross flag is not checked, so a tile whose only flag is _powerDestroyCross
	/// returns -1 even though IsPowerCube is true.
	/// </summary>
	public int GetPowerType()
	{
		if (this._powerBomb)
		{
			return POWER_BOMB;
		}
		if (this._powerDestroyColum)
		{
			return POWER_DESTROY_COLUM;
		}
		if (this._powerDestroyRow)
		{
			return POWER_DESTROY_ROW;
		}
		if (this._powerDestroyThisType)
		{
			return POWER_DESTROY_THIS_TYPE;
		}
		return -1;
	}

	/// <summary>
	/// Returns the direction last stored by NotifyCubePowerGen. The field starts at 1, the value of
	/// CUBE_POWER_DIRECTION_LR.
	/// </summary>
	public int GetPowerDirect()
	{
		return this._cubePowerDirection;
	}

	/// <summary>
	/// Total credit needed to free a trapped tile. The TrappedCredit setter compares against it,
	/// and UpdateTrappedCredit reduces it.
	/// </summary>
	public int TargetTrappedCredit
	{
		get
		{
			return this._targetTrappedCredit;
		}
		set
		{
			this._targetTrappedCredit = value;
		}
	}

	/// <summary>
	/// Remaining number of pieces this black hole takes. EnableBlackHole sets it and
	/// BlackHoleJewelsMoveComplete decrements it; Update uses it as the spin rate.
	/// </summary>
	public int BlackHoleSize
	{
		get
		{
			return this._blackHoleSize;
		}
	}

	public bool IsBlackHole()
	{
		return this._blackHole;
	}

	public bool IsWhiteMine1()
	{
		return this._type == 80;
	}

	public bool IsWhiteMine2()
	{
		return this._type == 81;
	}

	public bool IsWhiteMine3()
	{
		return this._type == 82;
	}

	/// <summary>
	/// Switches the tile to type 80 and attaches the mine particle the first time only, because the
	/// field is checked for null. EnableWhiteMine2 and EnableWhiteMine3 change only the type, so a
	/// particle created here stays through the later stages.
	/// </summary>
	public void EnableWhiteMine1()
	{
		this.SetCubeType(80, false);
		if (this._mineParticle == null)
		{
			this._mineParticle = UnityEngine.Object.Instantiate(this.mineParticlePrefab);
			this._mineParticle.transform.parent = base.transform;
			this._mineParticle.transform.localScale = new Vector3(1f, 1f, 1f);
			this._mineParticle.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}

	public void EnableWhiteMine2()
	{
		this.SetCubeType(81, false);
	}

	public void EnableWhiteMine3()
	{
		this.SetCubeType(82, false);
	}

	/// <summary>
	/// Marks the tile as a black hole of the given size, sets type 63, and creates the number label
	/// on the first call only. Repeat calls reuse the label and just refresh the count. For
	/// example, size 3 shows "3", and Update then spins the background at 45 degrees per second.
	/// </summary>
	public void EnableBlackHole(int size)
	{
		this._blackHole = true;
		this._blackHoleSize = size;
		this.SetCubeType(63, false);
		if (this._blackHoleNumLabel == null)
		{
			GameObject counter = UnityEngine.Object.Instantiate(this.blackHoleNumPrefab);
			counter.transform.parent = base.transform;
			counter.transform.localPosition = new Vector3(0f, 0f, -1f);
			this._blackHoleNumLabel = (counter.GetComponent(typeof(UILabel)) as UILabel);
			// The label is scaled to 25 by 25 local units and drawn at depth 72. That puts it
			// above the tile sprites, which SetCubeType places at depths 15 to 66.
			this._blackHoleNumLabel.transform.localScale = new Vector3(25f, 25f, 10f);
			this._blackHoleNumLabel.depth = 72;
		}
		this._blackHoleNumLabel.text = this.BlackHoleSize.ToString();
	}

	/// <summary>
	/// Spawns a sprite at the given local offset and tweens it to the tile's centre over 0.3 s.
	/// iTween then calls BlackHoleJewelsMoveComplete on this object, which uses up one unit of
	/// black-hole size. The flying sprite is held in _caseBulletSprite, the same field the key and
	/// case animations use, and the completion handler destroys whatever that field holds when it
	/// runs.
	/// </summary>
	public void BlackHoleJewelMoveInStart(float startX, float startY, int bulletType)
	{
		GameObject bullet = UnityEngine.Object.Instantiate(this.caseNumPrefab);
		bullet.transform.parent = base.transform;
		bullet.transform.localPosition = new Vector3(startX, startY, 0f);
		this._caseBulletSprite = (bullet.GetComponent(typeof(UISprite)) as UISprite);
		this._caseBulletSprite.MakePixelPerfect();
		// The flying sprite is scaled to one tile width and height from the engine, so it matches
		// the board's cell size.
		this._caseBulletSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
		this._caseBulletSprite.depth = 72;
		// Codes 31 and 32 use egg sprites. Any other value is put into a Fruit<n>Gather sprite
		// name; for example, bulletType 4 gives "Fruit4Gather".
		if (bulletType == 31)
		{
			UnityEngine.Debug.Log("BlackHoleJewelMoveInStart   egg1");
			this._caseBulletSprite.spriteName = "cubeEgg1";
		}
		else if (bulletType == 32)
		{
			UnityEngine.Debug.Log("BlackHoleJewelMoveInStart   egg2");
			this._caseBulletSprite.spriteName = "cubeEgg2";
		}
		else
		{
			UnityEngine.Debug.Log("BlackHoleJewelMoveInStart   jewel");
			this._caseBulletSprite.spriteName = "Fruit" + bulletType + "Gather";
		}
		iTween.MoveTo(this._caseBulletSprite.gameObject, iTween.Hash(new object[]
		{
			"position",
			new Vector3(0f, 0f, 0f),
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true,
			"onComplete",
			"BlackHoleJewelsMoveComplete",
			"onCompleteTarget",
			base.gameObject
		}));
		// Stage 101 is handled specially: the training banner and hint close as soon as the piece
		// starts flying, and BlackHoleJewelsMoveComplete advances the training step when it lands.
		if (UserManager.GetInstance().Stage == 101)
		{
			UnityEngine.Debug.Log("BlackHoleJewelsMoveComplete   CloseTrainingBanner");
			MessageWindow.GetInstance().CloseTrainingBannerIM();
			GameHint.GetInstance().Hide();
		}
		MusicManager.GetInstance().PlaySE(32, 100, 3);
	}

	/// <summary>
	/// Completion target for the iTween call. It removes the flying sprite, decrements the size and
	/// refreshes the label. At size 0 or below, the label is hidden through alpha rather than
	/// destroyed and the type becomes 64. Update stops spinning because it requires BlackHoleSize
	/// &gt; 0. _blackHole stays true, so IsChained still reports true afterwards.
	/// </summary>
	private void BlackHoleJewelsMoveComplete()
	{
		UnityEngine.Object.Destroy(this._caseBulletSprite.gameObject);
		this._caseBulletSprite = null;
		if (UserManager.GetInstance().Stage == 101)
		{
			UnityEngine.Debug.Log("BlackHoleJewelsMoveComplete   CheckNextTrainingStep");
			MessageWindow.GetInstance().CheckNextTrainingStep();
		}
		this._blackHoleSize--;
		this._blackHoleNumLabel.text = this.BlackHoleSize.ToString();
		if (this.BlackHoleSize <= 0)
		{
			this._blackHoleNumLabel.alpha = 0f;
			this.SetCubeType(64, false);
		}
	}

	/// <summary>
	/// Turns the tile into a case with a fresh count. The case type doubles as the sprite code, so
	/// it must be a code SetCubeType draws (55 to 59 are the jewel cases); otherwise the default
	/// branch destroys the Background sprite. The badge is created once, 20 units below centre, and
	/// its sprite name shows what remains: target 3 with credit 0 gives "+3".
	/// </summary>
	public void EnableCase(int caseType, int targetCredit)
	{
		this._case = true;
		this._caseType = caseType;
		this._caseCredit = 0;
		this._caseTargetCredit = targetCredit;
		this.SetCubeType(caseType, false);
		if (this._caseNumSprite == null)
		{
			GameObject badge = UnityEngine.Object.Instantiate(this.caseNumPrefab);
			badge.transform.parent = base.transform;
			badge.transform.localPosition = new Vector3(0f, -20f, 0f);
			this._caseNumSprite = (badge.GetComponent(typeof(UISprite)) as UISprite);
			this._caseNumSprite.MakePixelPerfect();
			this._caseNumSprite.depth = 72;
		}
		this._caseNumSprite.spriteName = "+" + (this._caseTargetCredit - this._caseCredit).ToString();
	}

	/// <summary>
	/// Flies a ChainKey sprite from the given local offset to the centre in 0.3 s, and
	/// LockKeyMoveComplete then breaks the lock. The training check here uses stage 91, while the
	/// completion handler checks stage 61.
	/// </summary>
	public void LockKeyMoveInStart(float startX, float startY)
	{
		GameObject bullet = UnityEngine.Object.Instantiate(this.caseNumPrefab);
		bullet.transform.parent = base.transform;
		bullet.transform.localPosition = new Vector3(startX, startY, 0f);
		this._caseBulletSprite = (bullet.GetComponent(typeof(UISprite)) as UISprite);
		this._caseBulletSprite.MakePixelPerfect();
		this._caseBulletSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
		this._caseBulletSprite.depth = 72;
		this._caseBulletSprite.spriteName = "ChainKey";
		iTween.MoveTo(this._caseBulletSprite.gameObject, iTween.Hash(new object[]
		{
			"position",
			new Vector3(0f, 0f, 0f),
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true,
			"onComplete",
			"LockKeyMoveComplete",
			"onCompleteTarget",
			base.gameObject
		}));
		if (UserManager.GetInstance().Stage == 91)
		{
			MessageWindow.GetInstance().CloseTrainingBanner();
			GameHint.GetInstance().Hide();
		}
		MusicManager.GetInstance().PlaySE(32, 100, 3);
	}

	/// <summary>
	/// Clears a lock when the key arrives. It removes the flying key, plays the rock effect as a
	/// child, removes the Chain child and resets chainType, blanks the board background, drops
	/// selection, and tells the engine the tile is no longer chained.
	/// </summary>
	private void LockKeyMoveComplete()
	{
		UnityEngine.Object.Destroy(this._caseBulletSprite.gameObject);
		this._caseBulletSprite = null;
		GameObject effect = UnityEngine.Object.Instantiate(this.DestroyRockEffectPrefab);
		effect.transform.parent = base.transform;
		effect.transform.localPosition = new Vector3(0f, 0f, -100f);
		effect.transform.localScale = new Vector3(1f, 1f, 1f);
		this.DisableChain();
		StageManager.GetInstance().SetBackgroundBlank(this._xCo, this._yCo);
		// SetSelectedType does something only while _selected is still true. It therefore has to
		// run before Selected is set to false, so that its default branch destroys the cube line.
		this.SetSelectedType(SELECTED_NONE);
		this.Selected = false;
		GameEngine.GetInstance().NotifyCubeNChained(this._xCo, this._yCo, this._type, base.gameObject);
		MusicManager.GetInstance().PlaySE(16, 100, 2);
		if (UserManager.GetInstance().Stage == 61)
		{
			UnityEngine.Debug.Log("CaseJewelsMoveComplete   CheckNextTrainingStep");
			MessageWindow.GetInstance().CheckNextTrainingStep();
		}
	}

	/// <summary>
	/// The sprite is chosen from this tile's own case type, not from the incoming piece: 55 gives
	/// Fruit1Gather, 56 Fruit2Gather, 57 Fruit6Gather, 58 Fruit4Gather and 59 Fruit5Gather. Any
	/// other type keeps the prefab's default sprite name.
	/// </summary>
	public void CaseJewelMoveInStart(float startX, float startY)
	{
		GameObject bullet = UnityEngine.Object.Instantiate(this.caseNumPrefab);
		bullet.transform.parent = base.transform;
		bullet.transform.localPosition = new Vector3(startX, startY, 0f);
		this._caseBulletSprite = (bullet.GetComponent(typeof(UISprite)) as UISprite);
		this._caseBulletSprite.MakePixelPerfect();
		this._caseBulletSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
		this._caseBulletSprite.depth = 72;
		if (this._type == 56)
		{
			this._caseBulletSprite.spriteName = "Fruit2Gather";
		}
		if (this._type == 55)
		{
			this._caseBulletSprite.spriteName = "Fruit1Gather";
		}
		if (this._type == 57)
		{
			this._caseBulletSprite.spriteName = "Fruit6Gather";
		}
		if (this._type == 59)
		{
			this._caseBulletSprite.spriteName = "Fruit5Gather";
		}
		if (this._type == 58)
		{
			this._caseBulletSprite.spriteName = "Fruit4Gather";
		}
		iTween.MoveTo(this._caseBulletSprite.gameObject, iTween.Hash(new object[]
		{
			"position",
			new Vector3(0f, 0f, 0f),
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true,
			"onComplete",
			"CaseJewelsMoveComplete",
			"onCompleteTarget",
			base.gameObject
		}));
		if (UserManager.GetInstance().Stage == 61)
		{
			MessageWindow.GetInstance().CloseTrainingBanner();
			GameHint.GetInstance().Hide();
		}
		MusicManager.GetInstance().PlaySE(32, 100, 3);
	}

	/// <summary>
	/// Removes the flying sprite, advances training on stage 61, and then credits the case through
	/// CaseAddJewel.
	/// </summary>
	private void CaseJewelsMoveComplete()
	{
		UnityEngine.Object.Destroy(this._caseBulletSprite.gameObject);
		this._caseBulletSprite = null;
		if (UserManager.GetInstance().Stage == 61)
		{
			UnityEngine.Debug.Log("CaseJewelsMoveComplete   CheckNextTrainingStep");
			MessageWindow.GetInstance().CheckNextTrainingStep();
		}
		this.CaseAddJewel();
	}

	/// <summary>
	/// Adds one credit. When credit reaches the target, the badge is hidden, the stage manager
	/// records a gathered case, the tile becomes type 60 and its cell turns golden. Otherwise the
	/// badge shows what is left; for example, target 3 after the first jewel shows "+2".
	/// _caseNumSprite must exist, so EnableCase has to have run first.
	/// </summary>
	public void CaseAddJewel()
	{
		this._caseCredit++;
		if (this._caseCredit >= this._caseTargetCredit)
		{
			this._caseNumSprite.alpha = 0f;
			StageManager.GetInstance().AddGatherType(ConstDef.CUBE_TARGET_CASE);
			this.SetCubeType(60, false);
			GameEngine.GetInstance().SetBackgroundGolden(this._xCo, this._yCo);
		}
		else
		{
			this._caseNumSprite.spriteName = "+" + (this._caseTargetCredit - this._caseCredit).ToString();
		}
	}

	/// <summary>
	/// Uses the same &gt;= rule as CaseAddJewel, so a target of 0 or less counts as full straight
	/// away.
	/// </summary>
	public bool CaseFull()
	{
		return this._caseCredit >= this._caseTargetCredit;
	}

	public bool IsCase()
	{
		return this._case;
	}

	/// <summary>
	/// Builds a looping hint path. hintPos holds four corners as x,y pairs in local units, forming
	/// a box around this tile that reaches 80 units further toward the hinted side. Any earlier dot
	/// is destroyed first, so each tile has at most one. direct must be one of the four
	/// HINT_DRECTION values, because an unmatched value leaves hintPos unchanged.
	/// </summary>
	public GameObject HintWithDirection(int direct)
	{
		if (this.hintDot != null)
		{
			UnityEngine.Object.Destroy(this.hintDot);
		}
		switch (direct)
		{
		case GameEngine.HINT_DRECTION_LEFT:
			// Worked example for LEFT: the corners are (-120,40), (40,40), (40,-40) and
			// (-120,-40), a box 160 wide and 80 tall that extends past the tile's left side.
			this.hintPos = new int[] { -120, 40, 40, 40, 40, -40, -120, -40 };
			break;
		case GameEngine.HINT_DRECTION_RIGHT:
			this.hintPos = new int[] { -40, 40, 120, 40, 120, -40, -40, -40 };
			break;
		case GameEngine.HINT_DRECTION_UP:
			this.hintPos = new int[] { -40, 120, 40, 120, 40, -40, -40, -40 };
			break;
		case GameEngine.HINT_DRECTION_DOWN:
			this.hintPos = new int[] { -40, 40, 40, 40, 40, -120, -40, -120 };
			break;
		}
		this.hintIndex = 0;
		this.hintDot = UnityEngine.Object.Instantiate(this.hintDotPrefab);
		this.hintDot.transform.parent = base.transform;
		this.hintDot.transform.localScale = new Vector3(1f, 1f, 1f);
		// The dot starts at the fourth corner (indices 6 and 7), so its first leg runs to corner
		// 0. Later legs go to 1, 2, 3 and back to 0, closing the loop.
		this.hintDot.transform.localPosition = new Vector3((float)this.hintPos[6], (float)this.hintPos[7], -10f);
		iTween.MoveTo(this.hintDot, iTween.Hash(new object[]
		{
			"position",
			new Vector3((float)this.hintPos[this.hintIndex * 2], (float)this.hintPos[this.hintIndex * 2 + 1], -10f),
			"time",
			0.4f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true,
			"onComplete",
			"HintDotMoveComplete",
			"onCompleteTarget",
			base.gameObject
		}));
		this.hintIndex++;
		return this.hintDot;
	}

	/// <summary>
	/// Each call moves the dot to corner hintIndex % 4 and then increments hintIndex. The first
	/// leg, index 0, runs in HintWithDirection, and legs 1 to 7 run here. The completion that sees
	/// hintIndex 8 destroys the dot, so the path goes round twice: 8 legs × 0.4 s = 3.2 s. The null
	/// check stops the loop once OnPress has cleared the dot.
	/// </summary>
	private void HintDotMoveComplete()
	{
		if (this.hintDot == null)
		{
			return;
		}
		if (this.hintIndex >= 8)
		{
			UnityEngine.Object.Destroy(this.hintDot);
			this.hintDot = null;
			return;
		}
		iTween.MoveTo(this.hintDot, iTween.Hash(new object[]
		{
			"position",
			new Vector3((float)this.hintPos[this.hintIndex % 4 * 2], (float)this.hintPos[this.hintIndex % 4 * 2 + 1], -10f),
			"time",
			0.4f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true,
			"onComplete",
			"HintDotMoveComplete",
			"onCompleteTarget",
			base.gameObject
		}));
		this.hintIndex++;
	}

	/// <summary>
	/// TRAPPED_TYPE_1 selects the CubeTrappedFg sprite for the overlay; any other value, such as
	/// TRAPPED_TYPE_IN_MUD, selects trappedMud. Set this before Trapped or TrappedCredit, because
	/// both read it when they build the overlay.
	/// </summary>
	public int TrappedType
	{
		get
		{
			return this._trappedType;
		}
		set
		{
			this._trappedType = value;
		}
	}

	/// <summary>
	/// Setting true finds or creates two named children: CubeTrappedBg, a filled sprite, and
	/// CubeTrappedFg, a label. Repeated sets reuse them rather than stacking copies. The label
	/// shows target minus current credit; for example, 5 and 2 shows "3". Setting false does not
	/// destroy the children; it fades each one it finds to alpha 0.
	/// </summary>
	public bool Trapped
	{
		get
		{
			return this._trapped;
		}
		set
		{
			this._trapped = value;
			if (this._trapped)
			{
				GameObject overlay = null;
				// Because the children are found by name, Trapped and TrappedCredit share the same
				// two objects, whichever of them runs first.
				if (base.transform.Find("CubeTrappedBg") != null)
				{
					overlay = base.transform.Find("CubeTrappedBg").gameObject;
				}
				else
				{
					overlay = UnityEngine.Object.Instantiate(this.TrappedPrefab);
					overlay.transform.parent = base.transform;
					overlay.transform.localPosition = new Vector3(0f, 0f, 0f);
					overlay.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
					overlay.name = "CubeTrappedBg";
				}
				this._trappedFillSprite = (overlay.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite);
				if (this._trappedType == TRAPPED_TYPE_1)
				{
					this._trappedFillSprite.spriteName = "CubeTrappedFg";
				}
				else
				{
					this._trappedFillSprite.spriteName = "trappedMud";
				}
				this._trappedFillSprite.fillAmount = 1f;
				this._trappedFillSprite.color = new Color(0.8f, 0.8f, 0.8f, 0.88f);
				this._trappedFillSprite.alpha = 0.88f;
				// Depth 19 puts the trap overlay above basic tiles at depth 15 and below Power
				// variants at 63.
				this._trappedFillSprite.depth = 19;
				if (base.transform.Find("CubeTrappedFg") != null)
				{
					overlay = base.transform.Find("CubeTrappedFg").gameObject;
				}
				else
				{
					overlay = UnityEngine.Object.Instantiate(this.TrappedLabelPrefab);
					overlay.transform.parent = base.transform;
					overlay.transform.localPosition = new Vector3(30f, -30f, -20f);
					overlay.transform.localScale = new Vector3(35f, 35f, 1f);
					overlay.name = "CubeTrappedFg";
				}
				this._trappedLabel = (overlay.GetComponent(typeof(UILabel)) as UILabel);
				this._trappedLabel.text = (this._targetTrappedCredit - this._trappedCredit).ToString();
				this._trappedLabel.alpha = 1f;
				this._trappedLabel.depth = 72;
			}
			else
			{
				GameObject overlay = null;
				if (base.transform.Find("CubeTrappedBg") != null)
				{
					overlay = base.transform.Find("CubeTrappedBg").gameObject;
					this._trappedFillSprite = (overlay.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite);
					this._trappedFillSprite.fillAmount = 1f;
					this._trappedFillSprite.alpha = 0f;
				}
				if (base.transform.Find("CubeTrappedFg") != null)
				{
					overlay = base.transform.Find("CubeTrappedFg").gameObject;
					this._trappedLabel = (overlay.GetComponent(typeof(UILabel)) as UILabel);
					this._trappedLabel.alpha = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Subtracts the accumulated credit from the target, clamping at 0. When nothing remains, the
	/// trap is cleared and the rescue count goes up. For example, target 5 and credit 2 leave a
	/// target of 3. _trappedCredit is left unchanged, so a second call subtracts the same amount
	/// again.
	/// </summary>
	public void UpdateTrappedCredit()
	{
		this._targetTrappedCredit -= this._trappedCredit;
		if (this._targetTrappedCredit < 0)
		{
			this._targetTrappedCredit = 0;
		}
		if (this.TargetTrappedCredit <= 0)
		{
			this.Trapped = false;
			StageManager.GetInstance().RescueNum++;
		}
	}

	/// <summary>
	/// Every set refreshes the overlay and label the same way the Trapped setter does, except that
	/// the label's depth is 20 instead of 72. While credit is at or below the target, the label
	/// shows the remainder. Once credit exceeds the target, the trap is released, the tile is
	/// destroyed, the rescue count goes up and victory is checked. For example, with target 3,
	/// credit 3 shows "0" and credit 4 releases.
	/// </summary>
	public int TrappedCredit
	{
		get
		{
			return this._trappedCredit;
		}
		set
		{
			this._trappedCredit = value;
			GameObject overlay = null;
			if (base.transform.Find("CubeTrappedBg") != null)
			{
				overlay = base.transform.Find("CubeTrappedBg").gameObject;
			}
			else
			{
				overlay = UnityEngine.Object.Instantiate(this.TrappedPrefab);
				overlay.transform.parent = base.transform;
				overlay.transform.localPosition = new Vector3(0f, 0f, 0f);
				overlay.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
				overlay.name = "CubeTrappedBg";
			}
			this._trappedFillSprite = (overlay.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite);
			if (this._trappedType == TRAPPED_TYPE_1)
			{
				this._trappedFillSprite.spriteName = "CubeTrappedFg";
			}
			else
			{
				this._trappedFillSprite.spriteName = "trappedMud";
			}
			this._trappedFillSprite.fillAmount = 1f;
			this._trappedFillSprite.color = new Color(0.8f, 0.8f, 0.8f, 0.88f);
			this._trappedFillSprite.alpha = 0.88f;
			this._trappedFillSprite.depth = 19;
			if (base.transform.Find("CubeTrappedFg") != null)
			{
				overlay = base.transform.Find("CubeTrappedFg").gameObject;
			}
			else
			{
				overlay = UnityEngine.Object.Instantiate(this.TrappedLabelPrefab);
				overlay.transform.parent = base.transform;
				overlay.transform.localPosition = new Vector3(30f, -30f, -20f);
				overlay.transform.localScale = new Vector3(35f, 35f, 1f);
				overlay.name = "CubeTrappedFg";
			}
			this._trappedLabel = (overlay.GetComponent(typeof(UILabel)) as UILabel);
			this._trappedLabel.alpha = 1f;
			this._trappedLabel.depth = 20;
			if (this._targetTrappedCredit >= this._trappedCredit)
			{
				this._trappedLabel.text = (this._targetTrappedCredit - this._trappedCredit).ToString();
			}
			else
			{
				this._trappedLabel.text = string.Empty;
				// Trapped must be cleared before DestroyMe runs. Otherwise DestroyMe's trapped
				// branch would add another credit and re-enter this setter instead of destroying
				// the tile.
				this.Trapped = false;
				this.DestroyMe(0);
				StageManager.GetInstance().RescueNum++;
				if (StageManager.GetInstance().CheckVictory())
				{
					GameEngine.GetInstance().GameVictoryPending();
				}
			}
		}
	}

	/// <summary>
	/// Points that NotifyDestroyed adds to the game score and shows in a floating label. The
	/// default is 200.
	/// </summary>
	public int FruitScore
	{
		get
		{
			return this._fruitScore;
		}
		set
		{
			this._fruitScore = value;
		}
	}

	/// <summary>
	/// Caches the Background sprite and the image button that SetCubeTypeSelected and Update use.
	/// Records the current position as the animation origin. Resets the pending, falling and
	/// selection flags, so any of these set by a caller before Start runs are overwritten.
	/// </summary>
	private void Start()
	{
		this._moveSpeed = GameEngine.GetInstance().GetCubeMoveSpeed();
		this._pendingDestroy = false;
		this._pendingFall = false;
		this._falling = false;
		this._destroying = false;
		this._fallingClear = false;
		this._cubeBackgroundSprite = (base.transform.Find("Background").GetComponent(typeof(UISprite)) as UISprite);
		this._cubeImageButton = (base.GetComponent(typeof(UIImageButton)) as UIImageButton);
		this._press = false;
		this._sniffOriPosition = base.transform.localPosition;
		this._selected = false;
		this._selectedType = SELECTED_NONE;
		int num = UnityEngine.Random.Range(1, 5);
	}

	/// <summary>
	/// Any change in selection calls SniffSelectJump, then redraws through SetCubeType, which for
	/// types 1 to 6 switches between the bright and Off sprites. After stage 2, selecting while the
	/// engine's SelectedJewels is 6, 12, 17, 21, 24, 27 or 30 attaches one power marker.
	/// Deselecting, or selecting on stage 2 or lower, destroys the marker. Selecting at any other
	/// count keeps it.
	/// </summary>
	public bool Selected
	{
		get
		{
			return this._selected;
		}
		set
		{
			if (value && !this._selected)
			{
				this.SniffSelectJump();
			}
			if (!value && this._selected)
			{
				this.SniffSelectJump();
			}
			this._selected = value;
			this.SetCubeType(this._type, this._selected);
			if (this._selected && UserManager.GetInstance().Stage > 2)
			{
				if (GameEngine.GetInstance().SelectedJewels == 6 || GameEngine.GetInstance().SelectedJewels == 12 || GameEngine.GetInstance().SelectedJewels == 17 || GameEngine.GetInstance().SelectedJewels == 21 || GameEngine.GetInstance().SelectedJewels == 24 || GameEngine.GetInstance().SelectedJewels == 27 || GameEngine.GetInstance().SelectedJewels == 30)
				{
					UnityEngine.Debug.Log("cube power generated!!!!!!!!!!!!!!");
					if (this._cubePowerObj == null)
					{
						this._cubePowerObj = UnityEngine.Object.Instantiate(this.cubePowerPrefab);
						this._cubePowerObj.transform.parent = base.transform;
						this._cubePowerObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
						this._cubePowerObj.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
				}
			}
			else if (this._cubePowerObj != null)
			{
				UnityEngine.Object.Destroy(this._cubePowerObj);
				this._cubePowerObj = null;
			}
		}
	}

	private void SetCubeLineColor()
	{
	}

	/// <summary>
	/// Plays the destroying effect at this tile's world position, 0.1 nearer the camera so it draws
	/// in front, then switches the type and draws it unselected. The effect is not parented to the
	/// tile, so it outlives any later removal of the tile.
	/// </summary>
	public void ChangeCubeType(int type)
	{
		GameObject effect = UnityEngine.Object.Instantiate(this.DestroyingEffectPrefab);
		effect.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
		this.SetCubeType(type, false);
	}

	/// <summary>
	/// Creates the connector sprite once and records its starting rotation. Alpha starts near zero;
	/// SetSelectedType raises it when a direction is drawn.
	/// </summary>
	private void CreateCubeLine()
	{
		if (this._cubeLine == null)
		{
			GameObject line = UnityEngine.Object.Instantiate(this.cubeLinePrefab);
			line.transform.parent = base.transform;
			line.transform.localPosition = new Vector3(0f, 0f, 0f);
			line.name = "CubeLine";
			this._cubeLine = (line.GetComponent(typeof(UISprite)) as UISprite);
			this.cubeLineOrigRotation = this._cubeLine.transform.localRotation;
			this._cubeLine.alpha = 0.01f;
		}
	}

	/// <summary>
	/// Destroys the line's object but keeps the field. Unity's overloaded == makes a destroyed
	/// component compare equal to null, so CreateCubeLine builds a new line next time.
	/// </summary>
	private void DestroyCubeLine()
	{
		if (this._cubeLine != null)
		{
			UnityEngine.Object.Destroy(this._cubeLine.gameObject);
		}
	}

	/// <summary>
	/// Stores the direction even when the tile is unselected, but draws only while _selected is
	/// true. Angles about Z: right 0, up 90, left 180, down 270. The diagonals use 45, 135, 225 and
	/// 315 and stretch the line to 1.5 tile widths. Any other value, including SELECTED_NONE,
	/// destroys the line.
	/// </summary>
	public void SetSelectedType(int selectedType)
	{
		this._selectedType = selectedType;
		if (!this._selected)
		{
			return;
		}
		switch (this._selectedType)
		{
		case SELECTED_LEFT:
			this.CreateCubeLine();
			this.SetCubeLineColor();
			this._cubeLine.alpha = 1f;
			// Rotate adds to the line's current rotation. A second call on the same line turns it
			// again from where the last call left it; only a fresh line from CreateCubeLine starts
			// at the prefab rotation.
			this._cubeLine.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
			this._cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1f);
			this._cubeLine.MarkAsChanged();
			break;
		case SELECTED_RIGHT:
			this.CreateCubeLine();
			this.SetCubeLineColor();
			this._cubeLine.alpha = 1f;
			this._cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1f);
			this._cubeLine.MarkAsChanged();
			break;
		case SELECTED_UP:
			this.CreateCubeLine();
			this.SetCubeLineColor();
			this._cubeLine.alpha = 1f;
			this._cubeLine.transform.Rotate(new Vector3(0f, 0f, 1f), 90f);
			this._cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1f);
			this._cubeLine.MarkAsChanged();
			break;
		case SELECTED_DOWN:
			this.CreateCubeLine();
			this.SetCubeLineColor();
			this._cubeLine.alpha = 1f;
			this._cubeLine.transform.Rotate(new Vector3(0f, 0f, 1f), 270f);
			this._cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1f);
			this._cubeLine.MarkAsChanged();
			break;
		case SELECTED_LEFTUP:
			this.CreateCubeLine();
			this.SetCubeLineColor();
			this._cubeLine.alpha = 1f;
			this._cubeLine.transform.Rotate(new Vector3(0f, 0f, 1f), 135f);
			// The diagonal line is 1.5 tile widths long, close to the √2 ≈ 1.41 ratio between a
			// diagonal step and a straight one.
			this._cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * 1.5f, GameEngine.GetInstance().tileWidth, 1f);
			this._cubeLine.MarkAsChanged();
			break;
		case SELECTED_LEFTDOWN:
			this.CreateCubeLine();
			this.SetCubeLineColor();
			this._cubeLine.alpha = 1f;
			this._cubeLine.transform.Rotate(new Vector3(0f, 0f, 1f), 225f);
			this._cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * 1.5f, GameEngine.GetInstance().tileWidth, 1f);
			this._cubeLine.MarkAsChanged();
			break;
		case SELECTED_RIGHTUP:
			this.CreateCubeLine();
			this.SetCubeLineColor();
			this._cubeLine.alpha = 1f;
			this._cubeLine.transform.Rotate(new Vector3(0f, 0f, 1f), 45f);
			this._cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * 1.5f, GameEngine.GetInstance().tileWidth, 1f);
			this._cubeLine.MarkAsChanged();
			break;
		case SELECTED_RIGHTDOWN:
			this.CreateCubeLine();
			this.SetCubeLineColor();
			this._cubeLine.alpha = 1f;
			this._cubeLine.transform.Rotate(new Vector3(0f, 0f, 1f), 315f);
			this._cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * 1.5f, GameEngine.GetInstance().tileWidth, 1f);
			this._cubeLine.MarkAsChanged();
			break;
		default:
			this.DestroyCubeLine();
			break;
		}
	}

	/// <summary>
	/// Per-frame driver. The black-hole and Chain3 spins run even while the game is paused;
	/// everything else stops on pause unless a fall-clear is under way. While the engine is
	/// splashing, or a power or egg is flying, only the animations advance. Tiles with a negative
	/// coordinate do nothing more. After that, the diamond, slide, destroy and fall counters tick,
	/// and a moving tile steps toward its cell.
	/// </summary>
	private void Update()
	{
		if (this.IsBlackHole() && this.BlackHoleSize > 0)
		{
			// Spin speed grows with the remaining size, at 15 degrees per second per unit; size 4
			// turns 60 degrees per second. The spin is clockwise because the axis is -Z.
			this._cubeBackgroundSprite.transform.Rotate(new Vector3(0f, 0f, -1f), 15f * (float)this.BlackHoleSize * UnityEngine.Time.deltaTime);
		}
		if (this.IsChain3())
		{
			// Chain3 overlays turn at 45 degrees per second. chainSprite must already have been
			// set by EnableChain3.
			this.chainSprite.transform.Rotate(new Vector3(0f, 0f, -1f), 45f * UnityEngine.Time.deltaTime);
		}
		if (GameEngine.GetInstance().IsGamePause() && !this._fallingClear)
		{
			return;
		}
		if (GameEngine.GetInstance().SplashingCubes)
		{
			this.CheckSniff();
		}
		else
		{
			if (GameEngine.GetInstance().HavePowerFlying())
			{
				this.CheckSniff();
				return;
			}
			if (GameEngine.GetInstance().HaveEggFlying())
			{
				this.CheckSniff();
				return;
			}
			if (this._xCo < 0 || this._yCo < 0)
			{
				return;
			}
			// After PendingDiamondGather, the counter has to exceed DIAMOND_GATHER_PENDING_FRAMES
			// (36), so the gather fires on the 37th frame that reaches this point.
			if (this._pendingDiamondGather)
			{
				this._pendingDiamondFrameIndex++;
				if (this._pendingDiamondFrameIndex > DIAMOND_GATHER_PENDING_FRAMES)
				{
					this.DiamondGather();
					this._pendingDiamondGather = false;
				}
			}
			// A pending slide waits 15 + _delayFrames frames. It then releases the current cell by
			// passing the present coordinates as both old and new, adopts the target coordinates,
			// and starts moving. For example, a _delayFrames of 3 slides on frame 18.
			if (this._pendingSlide)
			{
				this._pendingSlideFrameIndex++;
				if (this._pendingSlideFrameIndex == 15 + this._delayFrames)
				{
					this._pendingSlide = false;
					GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._xCo, this._yCo, false);
					this._xCo = this._pendingSlideX;
					this._yCo = this._pendingSlideY;
					this.StartMove(1f);
				}
			}
			// A pending destroy finishes on frame 15 + _delayFrames. NotifyDestroyed(false)
			// returns true as called here, so the counter step-back only matters if it refuses.
			// While waiting, the tile jitters around lastPosition by an integer from -4 to 3 times
			// 0.6, that is -2.4 to 1.8 units on each axis.
			if (this._pendingDestroy)
			{
				this._pendingDestroyFrameCount++;
				if (this._pendingDestroyFrameCount == 15 + this._delayFrames && !this.NotifyDestroyed(false))
				{
					this._pendingDestroyFrameCount--;
				}
				base.transform.localPosition = new Vector3(this.lastPosition.x + UnityEngine.Random.Range(-4, 4) * this.destroyingShakeFactor, this.lastPosition.y + UnityEngine.Random.Range(-4, 4) * this.destroyingShakeFactor, this.lastPosition.z);
				this.CheckDestroySniff();
			}
			else
			{
				if (this._pendingFall)
				{
					this._pendingFallFrameCount++;
					// A fall requested by FallOneLevel or FallNLevel begins on the sixth frame,
					// PENDING_FALL_FRAME_COUNT, after the request.
					if (this._pendingFallFrameCount == PENDING_FALL_FRAME_COUNT)
					{
						this.StartFall();
						this._pendingFall = false;
					}
				}
				if (this._moving)
				{
					// While any tile on the board is being destroyed, moving tiles hold their
					// positions for that frame.
					if (GameEngine.GetInstance().HaveDestroyingCubes())
					{
						this.CheckSniff();
						return;
					}
					// The target is fetched from the engine every frame, so coordinate changes
					// from the fall methods or SetGameCoordinate redirect a tile that is already
					// moving. A fall-clear tile aims at y -400 in the same column instead.
					Vector3 cubePosition = GameEngine.GetInstance().GetCubePosition(this._xCo, this._yCo);
					if (this._fallingClear)
					{
						cubePosition = new Vector3(cubePosition.x, -400f, cubePosition.z);
					}
					// Arrival needs exact float equality. The stepping code below snaps to the
					// target once the remaining gap is under MoveSpeed, which is what makes
					// equality reachable.
					if (base.transform.localPosition.x == cubePosition.x && base.transform.localPosition.y == cubePosition.y)
					{
						// After a drag swap, the rotation is restored, the tile is redrawn
						// unselected, and the engine is told the swap is finished, using the
						// coordinates the tile had before this move.
						if (this.sniffDragSwiping)
						{
							this.sniffDragSwiping = false;
							base.transform.localRotation = this._sniffOriRotate;
							this.SetCubeType(this._type, false);
							GameEngine.GetInstance().NotifyCubeDragSwipeFinished(this._lastCOX, this._lastCOY, base.gameObject);
							this.SniffDragSwipe(this.sniffDragSwipLeft);
						}
						else
						{
							this.SniffFallJump();
						}
						this._moving = false;
						this._fruitsMoveFlag = false;
						this._fruitsDragFlag = false;
						this._lastCOX = this._xCo;
						this._lastCOY = this._yCo;
						this._falling = false;
						// Only a normal landing registers the tile in its cell with the engine. A
						// fall-clear landing just clears its flag.
						if (!this._fallingClear)
						{
							GameEngine.GetInstance().CubeAtPosition(this._xCo, this._yCo, this._type, base.gameObject);
						}
						else
						{
							this._fallingClear = false;
						}
						// _falled is never reset, so the landing sound plays
						// once per cube, on its first landing.
						if (!this._falled)
						{
							this._falled = true;
							MusicManager.GetInstance().PlaySE(2, 100, 2);
						}
						return;
					}
					else
					{
						bool blocked = false;
						// Vertical step. When moving down by more than MoveSpeed, the tile looks
						// at the cell below (vertical index _xCo - 1) through
						// GetCubePosYWithTargetEx and stays at least one tile height above it. A
						// value of 0 or less counts as nothing below. Moving up has no such check.
						if (base.transform.localPosition.y != cubePosition.y)
						{
							if (base.transform.localPosition.y > cubePosition.y)
							{
								if (base.transform.localPosition.y - cubePosition.y < this.MoveSpeed)
								{
									base.transform.localPosition = new Vector3(base.transform.localPosition.x, cubePosition.y, 0f);
									if (this.Trapped && this.TrappedType == TRAPPED_TYPE_1)
									{
										UnityEngine.Debug.Log("Update  enter stop move  y=" + base.transform.localPosition.y);
									}
								}
								else
								{
									float belowY = GameEngine.GetInstance().GetCubePosYWithTargetEx(this._xCo - 1, this._yCo);
									float belowRightY = GameEngine.GetInstance().GetCubePosYWithTargetEx(this._xCo - 1, this._yCo + 1);
									float belowLeftY = GameEngine.GetInstance().GetCubePosYWithTargetEx(this._xCo - 1, this._yCo - 1);
									if (base.transform.localPosition.x == cubePosition.x)
									{
										belowY = GameEngine.GetInstance().GetCubePosYWithTargetEx(this._xCo - 1, this._yCo);
									}
									else if (base.transform.localPosition.x < cubePosition.x)
									{
										belowY = GameEngine.GetInstance().GetCubePosYWithTargetEx(this._xCo - 1, this._yCo + 1);
									}
									else
									{
										belowY = GameEngine.GetInstance().GetCubePosYWithTargetEx(this._xCo - 1, this._yCo - 1);
									}
									belowY = GameEngine.GetInstance().GetCubePosYWithTargetEx(this._xCo - 1, this._yCo);
									if (belowY > 0f)
									{
										// Example: a tile at y 300 with speed 20, and the tile
										// below at y 200 with tileHeight 80. 280 > 280 fails, so
										// the tile is blocked this frame and also may not take a
										// full sideways step.
										if (base.transform.localPosition.y - this.MoveSpeed > belowY + GameEngine.GetInstance().tileHeight)
										{
											base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - this.MoveSpeed, 0f);
										}
										else
										{
											blocked = true;
										}
									}
									else
									{
										// With nothing below (belowY of 0 or less), the tile drops
										// by a full MoveSpeed step.
										base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - this.MoveSpeed, 0f);
									}
								}
							}
							else if (cubePosition.y - base.transform.localPosition.y < this.MoveSpeed)
							{
								base.transform.localPosition = new Vector3(base.transform.localPosition.x, cubePosition.y, 0f);
							}
							else
							{
								base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + this.MoveSpeed, 0f);
							}
						}
						// The horizontal step follows the same snap-or-step rule. When blocked, a
						// large horizontal gap is held, but a gap smaller than MoveSpeed still
						// snaps.
						if (base.transform.localPosition.x != cubePosition.x)
						{
							if (base.transform.localPosition.x > cubePosition.x)
							{
								if (base.transform.localPosition.x - cubePosition.x < this.MoveSpeed)
								{
									base.transform.localPosition = new Vector3(cubePosition.x, base.transform.localPosition.y, 0f);
								}
								else if (!blocked)
								{
									base.transform.localPosition = new Vector3(base.transform.localPosition.x - this.MoveSpeed, base.transform.localPosition.y, 0f);
								}
							}
							else if (cubePosition.x - base.transform.localPosition.x < this.MoveSpeed)
							{
								base.transform.localPosition = new Vector3(cubePosition.x, base.transform.localPosition.y, 0f);
							}
							else if (!blocked)
							{
								base.transform.localPosition = new Vector3(base.transform.localPosition.x + this.MoveSpeed, base.transform.localPosition.y, 0f);
							}
						}
					}
				}
				// CheckSniff returns at once while a fall or destroy is pending or the tile is
				// moving, so the animations run only on an idle tile.
				this.CheckSniff();
			}
		}
	}

	public void SniffDragSwipe(bool dLeft)
	{
	}

	public void SniffDestroyJump()
	{
	}

	public void SniffStageJump()
	{
	}

	public void SniffSelectJump()
	{
	}

	/// <summary>
	/// Starts the landing bounce. It stops any running animation, which restores that animation's
	/// saved transform, saves the current transform as the new origin, and resets the phase.
	/// CheckSniff then takes the amount up to 1.08, back to 1.0, and up to 1.01 before stopping.
	/// </summary>
	public void SniffFallJump()
	{
		if (this._sniff > 0)
		{
			this.StopSniff();
		}
		this.BackupSniffPos();
		this._sniff = SNIFF_TYPE_FALL_JUMP;
		this.sniffFallJumpDirection = true;
		this.sniffFallJumpWScaleAmt = 1f;
		this.sniffFallJumpScaleTimes = 1;
	}

	/// <summary>
	/// Captures the position, rotation and scale that StopSniff restores. _backupedPos stays true
	/// from then on, so later StopSniff calls restore whatever was captured last.
	/// </summary>
	private void BackupSniffPos()
	{
		this._backupedPos = true;
		this._sniffOriPosition = base.transform.localPosition;
		this._sniffOriRotate = base.transform.localRotation;
		this._sniffOriScale = base.transform.localScale;
	}

	private void CheckDestroySniff()
	{
	}

	/// <summary>
	/// State machine for the small idle animations, selected by _sniff. Each kind moves a scalar
	/// amount through one or two out-and-back phases; the *ScaleTimes field is the phase and the
	/// *Direction field says whether the amount grows or shrinks. It then writes y = origin +
	/// tileHeight × (1 − amount). Finished kinds call StopSniff.
	/// </summary>
	private void CheckSniff()
	{
		if (this._pendingFall || this._pendingDestroy || this._moving)
		{
			return;
		}
		if (this._sniff > 0)
		{
			switch (this._sniff)
			{
			case SNIFF_TYPE_FALL_JUMP:
				if (this.sniffFallJumpDirection)
				{
					switch (this.sniffFallJumpScaleTimes)
					{
					case 1:
						this.sniffFallJumpWScaleAmt += sniffFallJumpScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffFallJumpWScaleAmt >= 1.08f)
						{
							this.sniffFallJumpDirection = false;
						}
						break;
					case 2:
						this.sniffFallJumpWScaleAmt += sniffFallJumpScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffFallJumpWScaleAmt >= 1.01f)
						{
							this.sniffFallJumpDirection = false;
							this.sniffFallJumpScaleTimes = 3;
							this.StopSniff();
							return;
						}
						break;
					}
				}
				else
				{
					switch (this.sniffFallJumpScaleTimes)
					{
					case 1:
						this.sniffFallJumpWScaleAmt -= sniffFallJumpScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffFallJumpWScaleAmt <= 1f)
						{
							this.sniffFallJumpScaleTimes = 2;
							this.sniffFallJumpDirection = true;
						}
						break;
					case 2:
						this.sniffFallJumpWScaleAmt -= sniffFallJumpScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffFallJumpWScaleAmt <= 1f)
						{
							this.sniffFallJumpScaleTimes = 3;
							this.sniffFallJumpDirection = true;
							this.StopSniff();
							return;
						}
						break;
					}
				}
				// Example: with tileHeight 80 and an amount of 1.08, the tile sits 6.4 units below
				// its rest position. An amount below 1 lifts it instead.
				base.transform.localPosition = new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + GameEngine.GetInstance().tileHeight * (1f - this.sniffFallJumpWScaleAmt), this._sniffOriPosition.z);
				break;
			// The select jump runs the other way: the amount falls to 0.88, rises to 1.06, then
			// falls to 0.99 and stops. The tile therefore first rises by 12% of a tile height.
			case SNIFF_TYPE_SELECT_JUMP:
				if (this.sniffSelectJumpDirection)
				{
					switch (this.sniffSelectJumpScaleTimes)
					{
					case 1:
						this.sniffSelectJumpWScaleAmt -= sniffSelectJumpScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffSelectJumpWScaleAmt <= 0.88f)
						{
							this.sniffSelectJumpDirection = false;
						}
						break;
					case 2:
						this.sniffSelectJumpWScaleAmt -= sniffSelectJumpScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffSelectJumpWScaleAmt <= 0.99f)
						{
							this.sniffSelectJumpDirection = false;
							this.StopSniff();
							return;
						}
						break;
					}
				}
				else
				{
					switch (this.sniffSelectJumpScaleTimes)
					{
					case 1:
						this.sniffSelectJumpWScaleAmt += sniffSelectJumpScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffSelectJumpWScaleAmt >= 1.06f)
						{
							this.sniffSelectJumpScaleTimes = 2;
							this.sniffSelectJumpDirection = true;
						}
						break;
					case 2:
						this.sniffSelectJumpWScaleAmt += sniffSelectJumpScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffSelectJumpWScaleAmt >= 1f)
						{
							this.sniffSelectJumpScaleTimes = 3;
							this.sniffSelectJumpDirection = true;
							this.StopSniff();
							return;
						}
						break;
					}
				}
				base.transform.localPosition = new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + GameEngine.GetInstance().tileHeight * (1f - this.sniffSelectJumpWScaleAmt), this._sniffOriPosition.z);
				break;
			// The stage jump steps a fixed 0.075 per frame, not scaled by deltaTime: down to 0.84,
			// up to 1.09, down to 0.95, then up to 1.0 before stopping. From 1.0 the first dip
			// takes three frames.
			case SNIFF_TYPE_STAGE_JUMP:
			{
				if (this.sniffStageJumpDirection)
				{
					switch (this.sniffStageJumpScaleTimes)
					{
					case 1:
						this.sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
						if (this.sniffStageJumpWScaleAmt <= 0.84f)
						{
							this.sniffStageJumpDirection = false;
						}
						break;
					case 2:
						this.sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
						if (this.sniffStageJumpWScaleAmt <= 0.95f)
						{
							this.sniffStageJumpDirection = false;
						}
						break;
					}
				}
				else
				{
					switch (this.sniffStageJumpScaleTimes)
					{
					case 1:
						this.sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
						if (this.sniffStageJumpWScaleAmt >= 1.09f)
						{
							this.sniffStageJumpScaleTimes = 2;
							this.sniffStageJumpDirection = true;
						}
						break;
					case 2:
						this.sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
						if (this.sniffStageJumpWScaleAmt >= 1f)
						{
							this.sniffStageJumpScaleTimes = 3;
							this.sniffStageJumpDirection = true;
							this.StopSniff();
							return;
						}
						break;
					}
				}
				base.transform.localPosition = new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + GameEngine.GetInstance().tileHeight * (1f - this.sniffStageJumpWScaleAmt), this._sniffOriPosition.z);
				break;
			}
			// The drag swipe also tilts the tile 2 degrees per frame, one way while growing and
			// back while shrinking; sniffDragSwipMagicFlag picks the sign. The amount rises to
			// 1.14, falls to 0.93, rises to 1.04 (only this leg is scaled by deltaTime), then
			// falls to 1.0.
			case SNIFF_TYPE_DRAG_SWIPE:
				if (this.sniffDragSwipeDirection)
				{
					switch (this.sniffDragSwipeScaleTimes)
					{
					case 1:
						this.sniffDragSwipeWScaleAmt += sniffDragSwipeScaleStep;
						if (this.sniffDragSwipeWScaleAmt >= 1.14f)
						{
							this.sniffDragSwipeDirection = false;
						}
						break;
					case 2:
						this.sniffDragSwipeWScaleAmt += 3f * UnityEngine.Time.deltaTime;
						if (this.sniffDragSwipeWScaleAmt >= 1.04f)
						{
							this.sniffDragSwipeDirection = false;
						}
						break;
					}
					base.transform.Rotate(new Vector3(0f, 0f, 1f), (float)((!this.sniffDragSwipMagicFlag) ? -2 : 2));
				}
				else
				{
					switch (this.sniffDragSwipeScaleTimes)
					{
					case 1:
						this.sniffDragSwipeWScaleAmt -= sniffDragSwipeScaleStep;
						if (this.sniffDragSwipeWScaleAmt <= 0.93f)
						{
							this.sniffDragSwipeScaleTimes = 2;
							this.sniffDragSwipeDirection = true;
						}
						break;
					case 2:
						this.sniffDragSwipeWScaleAmt -= sniffDragSwipeScaleStep;
						if (this.sniffDragSwipeWScaleAmt <= 1f)
						{
							this.sniffDragSwipeScaleTimes = 3;
							this.sniffDragSwipeDirection = true;
							this.StopSniff();
							return;
						}
						break;
					}
					base.transform.Rotate(new Vector3(0f, 0f, 1f), (float)((!this.sniffDragSwipMagicFlag) ? 2 : -2));
				}
				base.transform.localPosition = new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + GameEngine.GetInstance().tileHeight * (1f - this.sniffDragSwipeWScaleAmt), this._sniffOriPosition.z);
				break;
			// Swings the rotation quaternion's z by 0.05 per frame between plus and minus
			// _sniffHorAmtMax. Each frame it is within 0.05 of zero, there is a one-in-four
			// chance, from Random.Range(0, 4) == 1, that it stops.
			case SNIFF_TYPE_ROTATE:
				if (this._sniffFlag)
				{
					this._sniffHorAmt += 0.05f;
					if (this._sniffHorAmt > this._sniffHorAmtMax)
					{
						this._sniffFlag = !this._sniffFlag;
					}
				}
				else
				{
					this._sniffHorAmt -= 0.05f;
					if (this._sniffHorAmt < -this._sniffHorAmtMax)
					{
						this._sniffFlag = !this._sniffFlag;
					}
				}
				base.transform.localRotation = new Quaternion(this._sniffOriRotate.x, this._sniffOriRotate.y, this._sniffOriRotate.z + this._sniffHorAmt, this._sniffOriRotate.w);
				if (this._sniffHorAmt < 0.05f && this._sniffHorAmt > -0.05f && UnityEngine.Random.Range(0, 4) == 1)
				{
					this.StopSniff();
				}
				break;
			case SNIFF_TYPE_DESTROY_SCALE:
				if (this.sniffDestroyScaleDirection)
				{
					switch (this.sniffDestroyScaleTimes)
					{
					case 1:
						this.sniffDestroyScaleAmt += sniffDestroyScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffDestroyScaleAmt >= 1.2f)
						{
							this.sniffDestroyScaleDirection = false;
						}
						break;
					}
				}
				else
				{
					switch (this.sniffFallJumpScaleTimes)
					{
					case 1:
						this.sniffDestroyScaleAmt -= sniffDestroyScaleStep * UnityEngine.Time.deltaTime;
						if (this.sniffDestroyScaleAmt <= 1.1f)
						{
							this._sniff = SNIFF_TYPE_NONE;
							return;
						}
						break;
					}
				}
				base.transform.localPosition = new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + GameEngine.GetInstance().tileHeight * (1f - this.sniffFallJumpWScaleAmt), this._sniffOriPosition.z);
				break;
			}
		}
	}

	/// <summary>
	/// Does nothing when no animation is active. Otherwise it puts position and rotation back to
	/// the saved values, forces unit scale, and marks the animation finished. The move starters
	/// call this first so that stepping begins from the tile's saved position rather than a
	/// mid-animation offset.
	/// </summary>
	public void StopSniff()
	{
		if (this._sniff <= 0)
		{
			return;
		}
		if (this._backupedPos)
		{
			base.transform.localPosition = this._sniffOriPosition;
			base.transform.localScale = this._sniffOriScale;
			base.transform.localRotation = this._sniffOriRotate;
			base.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		this._sniff = SNIFF_TYPE_NONE;
	}

	private void OnClick()
	{
	}

	private void OnHover(bool isOver)
	{
	}

	/// <summary>
	/// Classifies the drag from the saved press point to the current first touch. With no touches
	/// it returns 0, which is TOUCH_DIRECTION_NONE.
	/// </summary>
	public int GetDragDirection()
	{
		int result = 0;
		if (UnityEngine.Input.touchCount > 0)
		{
			result = this.CheckDirection(this._touchStartPosition, UnityEngine.Input.GetTouch(0).position);
		}
		return result;
	}

	/// <summary>
	/// Press handler, called with true on press and false on release. Guards drop the press during
	/// destruction, while moving, when covered, and for chained, iced, pig, case and white-mine
	/// tiles or while white jewels fly. A pending Chui or Bomb prop fires at this tile on release.
	/// Otherwise the engine first gets NotifyClickCube, and only if that returns false do press and
	/// release turn into a drag report.
	/// </summary>
	private void OnPress(bool press)
	{
		// This check comes before the prop checks, so during a destroy cascade even a pending prop
		// is not used.
		if (GameEngine.GetInstance().DestroyingCubes)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"[",
				this._xCo,
				",",
				this._yCo,
				"] OnPress   DestroyingCubes"
			}));
			return;
		}
		if (this._moving)
		{
			return;
		}
		if (this._covered)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"[",
				this._xCo,
				",",
				this._yCo,
				"] OnPress   _covered"
			}));
			return;
		}
		// Any press that gets past the first three guards removes this tile's hint dot, even when
		// a later guard rejects the press.
		if (this.hintDot != null)
		{
			UnityEngine.Object.Destroy(this.hintDot);
			this.hintDot = null;
		}
		// Props fire on release only; the press-down event is swallowed so it cannot start a drag.
		// The Chui bullet is parented to this tile at offset (90, 0). The bomb bullet starts at
		// the prop button's world position, slightly nearer the camera.
		if (GameBottomViewBanner.GetInstance().ChuiPressed)
		{
			if (!press)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(GameBottomViewBanner.GetInstance().chuiPropBulletPrefab);
				bullet.transform.parent = base.transform;
				bullet.transform.localScale = new Vector3(90f, 90f, 1f);
				bullet.transform.localPosition = new Vector3(90f, 0f, -2f);
				ChuiPropBulletScript chuiPropBulletScript = bullet.GetComponent(typeof(ChuiPropBulletScript)) as ChuiPropBulletScript;
				chuiPropBulletScript.SetTargetCube(this);
				GameBottomViewBanner.GetInstance().NotifyPropUsed(1);
			}
			return;
		}
		if (GameBottomViewBanner.GetInstance().BombPressed)
		{
			if (!press)
			{
				GameObject bullet = UnityEngine.Object.Instantiate(GameBottomViewBanner.GetInstance().bombPropBulletPrefab);
				bullet.transform.parent = GameBottomViewBanner.GetInstance().transform.parent;
				bullet.transform.localScale = new Vector3(100f, 100f, 1f);
				bullet.transform.position = new Vector3(GameBottomViewBanner.GetInstance().prop3Script.transform.position.x, GameBottomViewBanner.GetInstance().prop3Script.transform.position.y, GameBottomViewBanner.GetInstance().prop3Script.transform.position.z - 0.1f);
				BombPropBulletScript bombPropBulletScript = bullet.GetComponent(typeof(BombPropBulletScript)) as BombPropBulletScript;
				bombPropBulletScript.SetTargetCube(this);
				GameBottomViewBanner.GetInstance().NotifyPropUsed(3);
			}
			return;
		}
		if (this.IsChained())
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"[",
				this._xCo,
				",",
				this._yCo,
				"] OnPress   IsChained"
			}));
			return;
		}
		if (this.IsSpreadIce())
		{
			return;
		}
		if (this.IsPigCube())
		{
			return;
		}
		if (this.IsCase())
		{
			return;
		}
		if (this.IsWhiteMine1() || this.IsWhiteMine2() || this.IsWhiteMine3())
		{
			return;
		}
		if (GameEngine.GetInstance().WhiteJewelsFlying)
		{
			return;
		}
		// _press is set before the engine sees the click, so it stays true even when
		// NotifyClickCube consumes the press.
		this._press = true;
		if (GameEngine.GetInstance().NotifyClickCube(this._xCo, this._yCo, base.gameObject))
		{
			return;
		}
		if (press)
		{
			UnityEngine.Debug.Log("OnPress  enter");
			this._press = true;
			// Reads the first touch, so a touch must be active when the press arrives. The saved
			// point is used later by CheckDirection and GetDragDirection.
			this._touchStartPosition = UnityEngine.Input.GetTouch(0).position;
		}
		else
		{
			// The release direction runs from the saved start to the touch's position now. Tiles
			// waiting to be destroyed do not report the drag.
			int direction = this.CheckDirection(this._touchStartPosition, UnityEngine.Input.GetTouch(0).position);
			if (!this._pendingDestroy)
			{
				GameEngine.GetInstance().NotifyCubeDragged(this._xCo, this._yCo, direction, base.gameObject);
			}
			this._press = false;
		}
	}

	/// <summary>
	/// Returns NONE for movements shorter than 4 units. Otherwise the larger axis wins, and ties
	/// count as vertical. Examples: (10, -6) gives RIGHT; (5, 5) gives UP; (3, -2) has length 3.6
	/// and gives NONE.
	/// </summary>
	private int CheckDirection(Vector3 start, Vector3 end)
	{
		Vector3 delta = end - start;
		if (delta.magnitude < 4f)
		{
			return TOUCH_DIRECTION_NONE;
		}
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
		{
			if (delta.x > 0f)
			{
				return TOUCH_DIRECTION_RIGHT;
			}
			return TOUCH_DIRECTION_LEFT;
		}
		else
		{
			if (delta.y > 0f)
			{
				return TOUCH_DIRECTION_UP;
			}
			return TOUCH_DIRECTION_DOWN;
		}
	}

	private void DestroyByChui()
	{
	}

	/// <summary>
	/// Finishes a destroy: it spawns effects, awards score, reports the removal to GameEngine and
	/// destroys this object. With needCheckOverlap true, it returns false if another tile has
	/// already destroyed this frame, so Update can try again. It sets the engine's per-frame flag
	/// on every path that continues. Type 3 gets the coin effects instead of InvokeDestroyEffect,
	/// so it sends no gather bullet.
	/// </summary>
	private bool NotifyDestroyed(bool needCheckOverlap = false)
	{
		int type = this._type;
		if (needCheckOverlap && GameEngine.GetInstance().DestoryCubeCurrentFrameFlag)
		{
			return false;
		}
		GameEngine.GetInstance().DestoryCubeCurrentFrameFlag = true;
		GameObject spawned;
		if (type == 3)
		{
			spawned = UnityEngine.Object.Instantiate(this.coinsLightPrefab);
			spawned.transform.parent = base.transform.parent;
			spawned.transform.localScale = new Vector3(1f, 1f, 1f);
			spawned.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z - 10f);
			spawned = UnityEngine.Object.Instantiate(this.coinsBulletPrefab);
			spawned.transform.parent = GameTopBannerView.GetInstance().transform;
			spawned.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			spawned.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
		}
		else
		{
			this.InvokeDestroyEffect(false);
		}
		// The piece's FruitScore is added to the game score and shown where the piece was.
		spawned = UnityEngine.Object.Instantiate(this.FruitScorePrefab);
		spawned.transform.parent = base.transform.parent;
		spawned.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z - 10f);
		UILabel scoreLabel = spawned.GetComponent(typeof(UILabel)) as UILabel;
		// The floating label shows the raw score: "200" with the default FruitScore.
		scoreLabel.text = this._fruitScore.ToString();
		scoreLabel.MakePixelPerfect();
		GameView.GetInstance().AddScore(this._fruitScore);
		// Type codes 15, 26 and 52, and tiles destroyed by power, go through the special
		// notifications. Every other tile is reported through NotifyCubeDestroyed with the last
		// argument true. Type 26 also sets BugDestroyed before the engine is told.
		if (type == 15 || this.HaveDestroyedByPower || type == 26 || type == 52)
		{
			if (type == 26)
			{
				GameEngine.GetInstance().BugDestroyed = true;
				GameEngine.GetInstance().NotifyBugDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY);
			}
			else if (type == 52)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY);
			}
			else if (type == 15)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY);
			}
			else if (this.Selected || this.HaveDestroyedByPower)
			{
				GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, true);
			}
			else
			{
				GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, false);
			}
		}
		else
		{
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, true);
		}
		if (this._cubePowerObj != null)
		{
			// An attached power marker is moved onto the engine's power panel before this object
			// is destroyed, so it survives and flies to another fruit. Setting transform.parent
			// keeps its world position; only local z is then set to 0.
			this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
			CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
			cubePowerScript.FlyToRandomFruit();
		}
		// Unity's Destroy takes effect at the end of the frame, so this transform can still be
		// read below to place the trapped bullet.
		UnityEngine.Object.Destroy(base.gameObject);
		// If the engine returns a trapped target for this type, a bullet flies from this tile's
		// position to it.
		GameObject randomTrappedTarget = GameEngine.GetInstance().GetRandomTrappedTarget(type);
		if (randomTrappedTarget != null)
		{
			GameObject trappedBullet = UnityEngine.Object.Instantiate(this.fruitTrappedBulletPrefab);
			trappedBullet.transform.parent = base.transform.parent;
			trappedBullet.transform.localScale = new Vector3(1f, 1f, 1f);
			trappedBullet.transform.localPosition = base.transform.localPosition;
			FruitTrappedBulletScript fruitTrappedBulletScript = trappedBullet.GetComponent(typeof(FruitTrappedBulletScript)) as FruitTrappedBulletScript;
			fruitTrappedBulletScript.FlyToFruit(randomTrappedTarget);
		}
		return true;
	}

	/// <summary>
	/// Arms a delayed DiamondGather. Update counts frames only when the tile gets past its early
	/// returns: not paused, nothing flying, and valid coordinates.
	/// </summary>
	public void PendingDiamondGather()
	{
		this._pendingDiamondGather = true;
		this._pendingDiamondFrameIndex = 0;
	}

	/// <summary>
	/// Acts only on type 100. It decrements the engine's diamond count, flies a diamond sprite
	/// toward the top banner's diamond icon, releases the cell and destroys the tile, rescuing any
	/// power marker as NotifyDestroyed does. The bullet is parented two levels up, outside this
	/// tile, so it keeps flying after the tile is gone.
	/// </summary>
	public void DiamondGather()
	{
		UnityEngine.Debug.Log("GameCube  DiamondGather   enter");
		if (this._type != 100)
		{
			UnityEngine.Debug.Log("GameCube  DiamondGather   type is not 100: type=" + this._type);
			return;
		}
		GameEngine.GetInstance().CurrentDiamondNum--;
		GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
		bullet.transform.parent = base.transform.parent.parent;
		bullet.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
		bullet.transform.localScale = new Vector3(1f, 1f, 1f);
		UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		bulletSprite.spriteName = "CubeDiamondGather";
		bulletSprite.depth = 50;
		GatherBullet gatherBullet = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
		gatherBullet.targetTransform = GameTopBannerView.GetInstance()._diamondSprite.transform;
		gatherBullet.cubeType = this._type;
		// This removal passes false as the last argument, unlike the generic path in
		// NotifyDestroyed.
		GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, false);
		if (this._cubePowerObj != null)
		{
			this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
			CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
			cubePowerScript.FlyToRandomFruit();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// With destroying true, used when DestroyMe starts a delayed destroy, it plays the green
	/// effect and a sound. With false, used for the actual removal, it plays the purple effect,
	/// runs InvokeCubeAttack for gather bullets, and hands the effect to the engine through
	/// NotifyDestroying. Both paths return false.
	/// </summary>
	private bool InvokeDestroyEffect(bool destroying = false)
	{
		GameObject effect;
		if (destroying)
		{
			effect = UnityEngine.Object.Instantiate(this.DestroyEffectGreen);
			effect.transform.parent = base.transform.parent.parent;
			effect.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
			effect.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			MusicManager.GetInstance().PlaySE(1, 10, 1);
			return false;
		}
		effect = UnityEngine.Object.Instantiate(this.DestroyEffectPurple);
		effect.transform.parent = base.transform.parent.parent;
		effect.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
		effect.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
		this.InvokeCubeAttack();
		GameEngine.GetInstance().NotifyDestroying(this._xCo, this._yCo, effect);
		return false;
	}

	/// <summary>
	/// Launches gather bullets toward the top banner. In pig mode or pig-gather stages, only pig
	/// tiles (type 52) not removed through DestoryPig send a bullet to the second slot plus a skull
	/// effect, and every other tile returns without a bullet. In gather mode, a tile whose type
	/// equals gather slot 1, 2 or 3 sends a Fruit&lt;type&gt;Gather bullet to that slot, one for
	/// each slot it matches.
	/// </summary>
	private void InvokeCubeAttack()
	{
		if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_PIG || StageManager.GetInstance().IsGatherPig())
		{
			if (this._type == 52 && !this.pigDestroyFlag)
			{
				GameObject spawned = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
				spawned.transform.parent = base.transform.parent.parent;
				spawned.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
				spawned.transform.localScale = new Vector3(1f, 1f, 1f);
				UISprite bulletSprite = spawned.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
				bulletSprite.spriteName = "FruitPig";
				bulletSprite.depth = 50;
				GatherBullet gatherBullet = spawned.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				gatherBullet.cubeType = this._type;
				spawned = UnityEngine.Object.Instantiate(this.skullDeathPrefab);
				spawned.transform.parent = base.transform.parent;
				spawned.transform.localScale = new Vector3(1f, 1f, 1f);
				spawned.transform.localPosition = base.transform.localPosition;
				spawned.transform.localPosition = new Vector3(spawned.transform.localPosition.x, spawned.transform.localPosition.y, spawned.transform.localPosition.z - 10f);
				return;
			}
		}
		if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_PIG || StageManager.GetInstance().IsGatherPig())
		{
			return;
		}
		if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_GATHER)
		{
			return;
		}
		if (this._type == StageManager.GetInstance().GetGatherType(1))
		{
			GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
			bullet.transform.parent = base.transform.parent.parent;
			bullet.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
			bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			bulletSprite.spriteName = "Fruit" + this._type + "Gather";
			bulletSprite.depth = 50;
			GatherBullet gatherBullet = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			gatherBullet.cubeType = this._type;
		}
		if (this._type == StageManager.GetInstance().GetGatherType(2))
		{
			GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
			bullet.transform.parent = base.transform.parent.parent;
			bullet.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
			bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			bulletSprite.spriteName = "Fruit" + this._type + "Gather";
			bulletSprite.depth = 50;
			GatherBullet gatherBullet = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			gatherBullet.cubeType = this._type;
		}
		if (this._type == StageManager.GetInstance().GetGatherType(3))
		{
			GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
			bullet.transform.parent = base.transform.parent.parent;
			bullet.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
			bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			bulletSprite.spriteName = "Fruit" + this._type + "Gather";
			bulletSprite.depth = 50;
			GatherBullet gatherBullet = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			gatherBullet.cubeType = this._type;
		}
	}

	/// <summary>
	/// Ignores v. It only starts movement toward the engine's cell position with the standard
	/// factor.
	/// </summary>
	public void SetOrignalPosition(Vector3 v)
	{
		this._moving = true;
		this._speedFactor = 1.15f;
	}

	/// <summary>
	/// Assigns a new cell and tells the engine the tile moved from its previously recorded cell,
	/// except on the very first assignment, when the temporary coordinates are still -1. Tiles that
	/// are pending or in destruction ignore the call and keep their cell.
	/// </summary>
	public void SetGameCoordinate(int x, int y)
	{
		if (this._pendingDestroy || this._destroying)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"[",
				this._xCo,
				",",
				this._yCo,
				"]  fall one level  NOT do"
			}));
			return;
		}
		this._xCo = x;
		this._yCo = y;
		if (this._lastXTemp >= 0 && this._lastYTemp >= 0)
		{
			GameEngine.GetInstance().NotifyMoveCubes(this._lastXTemp, this._lastYTemp, base.gameObject, this._type, this._xCo, this._yCo);
		}
		this._lastXTemp = this._xCo;
		this._lastYTemp = this._yCo;
	}

	/// <summary>
	/// Begins a swap move. _fruitsDragFlag sets MoveSpeed to 0.3 of the engine speed until the tile
	/// lands and Update clears the flag.
	/// </summary>
	public void StartMoveSwitch()
	{
		this.StopSniff();
		this._moving = true;
		this._speedFactor = 1.15f;
		this._fruitsDragFlag = true;
	}

	/// <summary>
	/// Begins a slow move. _fruitsMoveFlag sets MoveSpeed to 0.16 of the engine speed until
	/// landing.
	/// </summary>
	public void StartMoveSlow()
	{
		this.StopSniff();
		this._moving = true;
		this._speedFactor = 1.15f;
		this._fruitsMoveFlag = true;
	}

	/// <summary>
	/// Queues a move to the given cell. Update applies it after 15 + _delayFrames frames, not
	/// straight away.
	/// </summary>
	public void PendingSlideTo(int slideX, int slideY)
	{
		this._pendingSlide = true;
		this._pendingSlideFrameIndex = 0;
		this._pendingSlideX = slideX;
		this._pendingSlideY = slideY;
	}

	/// <summary>
	/// Stops any animation first, so the saved transform is restored before stepping begins.
	/// </summary>
	public void StartMove(float fast = 1f)
	{
		if (this.Trapped && this.TrappedType == TRAPPED_TYPE_1)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"StartMove  enter  _sniff= ",
				this._sniff,
				" //  y=",
				base.transform.localPosition.y
			}));
		}
		this.StopSniff();
		this._moving = true;
		// At the default fast of 1 the factor is 1.15. _speedFactor is not read by the movement
		// code.
		this._speedFactor = 1.15f * fast;
	}

	/// <summary>
	/// Starts falling at once and tells the engine, passing the last landed coordinates rather than
	/// the new target.
	/// </summary>
	public void StartFall()
	{
		this._moving = true;
		this._falling = true;
		this._speedFactor = 1.15f;
		GameEngine.GetInstance().NotifyFalling(this._lastCOX, this._lastCOY, base.gameObject);
	}

	/// <summary>
	/// Step size per frame in local units: 0.3 × engine speed during a swap, 0.16 × during a slow
	/// move, otherwise the engine speed. It is not scaled by deltaTime, so travel time follows
	/// frame rate. For example, an engine speed of 20 during a swap gives 6 units per frame.
	/// </summary>
	public float MoveSpeed
	{
		get
		{
			if (this._fruitsDragFlag)
			{
				return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.3f;
			}
			if (this._fruitsMoveFlag)
			{
				return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.16f;
			}
			if (GameEngine.GetInstance().Splashing)
			{
				return GameEngine.GetInstance().GetCubeMoveSpeed();
			}
			return GameEngine.GetInstance().GetCubeMoveSpeed();
		}
	}

	/// <summary>
	/// Moves the vertical index down by n and reports the move to the engine in every case. A tile
	/// being destroyed only updates its record. A tile already falling restarts its fall toward the
	/// new row at once. An idle tile switches to fall speed and waits PENDING_FALL_FRAME_COUNT
	/// frames before moving. FallOneLevel follows the same three cases with n = 1.
	/// </summary>
	public void FallNLevel(int n)
	{
		if (this._pendingDestroy || this._destroying)
		{
			this._xCo -= n;
			GameEngine.GetInstance().NotifyMoveCubes(this._lastXTemp, this._lastYTemp, base.gameObject, this._type, this._xCo, this._yCo);
			this._lastXTemp = this._xCo;
			this._lastYTemp = this._yCo;
			return;
		}
		if (this._falling)
		{
			this._xCo -= n;
			this.StartFall();
			GameEngine.GetInstance().NotifyMoveCubes(this._lastXTemp, this._lastYTemp, base.gameObject, this._type, this._xCo, this._yCo);
			this._lastXTemp = this._xCo;
			this._lastYTemp = this._yCo;
			return;
		}
		this._moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
		this._xCo -= n;
		this._pendingFall = true;
		this._pendingFallFrameCount = 0;
		this.StopSniff();
		GameEngine.GetInstance().NotifyMoveCubes(this._lastXTemp, this._lastYTemp, base.gameObject, this._type, this._xCo, this._yCo);
		this._lastXTemp = this._xCo;
		this._lastYTemp = this._yCo;
	}

	public void FallOneLevel()
	{
		if (this._pendingDestroy || this._destroying)
		{
			this._xCo--;
			GameEngine.GetInstance().NotifyMoveCubes(this._lastXTemp, this._lastYTemp, base.gameObject, this._type, this._xCo, this._yCo);
			this._lastXTemp = this._xCo;
			this._lastYTemp = this._yCo;
			return;
		}
		if (this._falling)
		{
			this._xCo--;
			this.StartFall();
			GameEngine.GetInstance().NotifyMoveCubes(this._lastXTemp, this._lastYTemp, base.gameObject, this._type, this._xCo, this._yCo);
			this._lastXTemp = this._xCo;
			this._lastYTemp = this._yCo;
			return;
		}
		this._moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
		this._xCo--;
		this._pendingFall = true;
		this._pendingFallFrameCount = 0;
		this.StopSniff();
		GameEngine.GetInstance().NotifyMoveCubes(this._lastXTemp, this._lastYTemp, base.gameObject, this._type, this._xCo, this._yCo);
		this._lastXTemp = this._xCo;
		this._lastYTemp = this._yCo;
	}

	public int GetCubeType()
	{
		return this._type;
	}

	/// <summary>
	/// Shows the bright sprite for basic types 1 to 6 at depth 66, above the Power variants at 63.
	/// Other types and super-bomb tiles are left alone. The argument is not used; the current _type
	/// decides. _cubeImageButton is cached by Start, so before Start this does nothing.
	/// </summary>
	public void SetCubeTypeSelected(int type)
	{
		if (this.IsPowerSuperBomb())
		{
			return;
		}
		if (this._cubeImageButton == null)
		{
			return;
		}
		switch (this._type)
		{
		case 1:
			this._cubeImageButton.normalSprite = "Fruit1";
			this._cubeImageButton.hoverSprite = "Fruit1";
			this._cubeImageButton.pressedSprite = "Fruit1";
			this._cubeBackgroundSprite.spriteName = "Fruit1";
			this._cubeBackgroundSprite.depth = 66;
			break;
		case 2:
			this._cubeImageButton.normalSprite = "Fruit2";
			this._cubeImageButton.hoverSprite = "Fruit2";
			this._cubeImageButton.pressedSprite = "Fruit2";
			this._cubeBackgroundSprite.spriteName = "Fruit2";
			this._cubeBackgroundSprite.depth = 66;
			break;
		case 3:
			this._cubeImageButton.normalSprite = "Fruit3";
			this._cubeImageButton.hoverSprite = "Fruit3";
			this._cubeImageButton.pressedSprite = "Fruit3";
			this._cubeBackgroundSprite.spriteName = "Fruit3";
			this._cubeBackgroundSprite.depth = 66;
			break;
		case 4:
			this._cubeImageButton.normalSprite = "Fruit4";
			this._cubeImageButton.hoverSprite = "Fruit4";
			this._cubeImageButton.pressedSprite = "Fruit4";
			this._cubeBackgroundSprite.spriteName = "Fruit4";
			this._cubeBackgroundSprite.depth = 66;
			break;
		case 5:
			this._cubeImageButton.normalSprite = "Fruit5";
			this._cubeImageButton.hoverSprite = "Fruit5";
			this._cubeImageButton.pressedSprite = "Fruit5";
			this._cubeBackgroundSprite.spriteName = "Fruit5";
			this._cubeBackgroundSprite.depth = 66;
			break;
		case 6:
			this._cubeImageButton.normalSprite = "Fruit6";
			this._cubeImageButton.hoverSprite = "Fruit6";
			this._cubeImageButton.pressedSprite = "Fruit6";
			this._cubeBackgroundSprite.spriteName = "Fruit6";
			this._cubeBackgroundSprite.depth = 66;
			break;
		}
	}

	/// <summary>
	/// Maps a type code to sprites: it sets the image button's three states and the Background
	/// sprite name and depth. A super-bomb flag overrides every type with FruitSuper. Types 1 to 6
	/// choose the Power, bright or Off variant from their power state and the selected argument.
	/// Special tiles use their own sprite, and some are resized. Unknown codes destroy the
	/// Background UISprite component itself.
	/// </summary>
	public void SetCubeType(int type, bool selected = false)
	{
		if (this._type == 100)
		{
			UnityEngine.Debug.Log("-----GameCube  SetCubeType  Type = " + type);
		}
		this._type = type;
		GameObject background = base.transform.Find("Background").gameObject;
		UIImageButton imageButton = base.gameObject.GetComponent(typeof(UIImageButton)) as UIImageButton;
		UISprite backgroundSprite = background.GetComponent(typeof(UISprite)) as UISprite;
		if (this.IsPowerSuperBomb())
		{
			imageButton.normalSprite = "FruitSuper";
			imageButton.hoverSprite = "FruitSuper";
			imageButton.pressedSprite = "FruitSuper";
			backgroundSprite.spriteName = "FruitSuper";
			backgroundSprite.depth = 63;
			return;
		}
		switch (this._type)
		{
		case 1:
			// Power state takes precedence over selection: a power tile shows its Power sprite at
			// depth 63 whether or not it is selected.
			if (this._cubePowerObjEx != null || this.IsPowerCube())
			{
				imageButton.normalSprite = "Fruit1Power";
				imageButton.hoverSprite = "Fruit1Power";
				imageButton.pressedSprite = "Fruit1Power";
				backgroundSprite.spriteName = "Fruit1Power";
				backgroundSprite.depth = 63;
			}
			else if (selected)
			{
				imageButton.normalSprite = "Fruit1";
				imageButton.hoverSprite = "Fruit1";
				imageButton.pressedSprite = "Fruit1";
				backgroundSprite.spriteName = "Fruit1";
				backgroundSprite.depth = 15;
			}
			else
			{
				imageButton.normalSprite = "Fruit1Off";
				imageButton.hoverSprite = "Fruit1Off";
				imageButton.pressedSprite = "Fruit1Off";
				backgroundSprite.spriteName = "Fruit1Off";
				backgroundSprite.depth = 15;
			}
			break;
		case 2:
			if (this._cubePowerObjEx != null || this.IsPowerCube())
			{
				imageButton.normalSprite = "Fruit2Power";
				imageButton.hoverSprite = "Fruit2Power";
				imageButton.pressedSprite = "Fruit2Power";
				backgroundSprite.spriteName = "Fruit2Power";
				backgroundSprite.depth = 63;
			}
			else if (selected)
			{
				imageButton.normalSprite = "Fruit2";
				imageButton.hoverSprite = "Fruit2";
				imageButton.pressedSprite = "Fruit2";
				backgroundSprite.spriteName = "Fruit2";
				backgroundSprite.depth = 15;
			}
			else
			{
				imageButton.normalSprite = "Fruit2Off";
				imageButton.hoverSprite = "Fruit2Off";
				imageButton.pressedSprite = "Fruit2Off";
				backgroundSprite.spriteName = "Fruit2Off";
				backgroundSprite.depth = 15;
			}
			break;
		case 3:
			if (this._cubePowerObjEx != null || this.IsPowerCube())
			{
				imageButton.normalSprite = "Fruit3Power";
				imageButton.hoverSprite = "Fruit3Power";
				imageButton.pressedSprite = "Fruit3Power";
				backgroundSprite.spriteName = "Fruit3Power";
				backgroundSprite.depth = 63;
			}
			else if (selected)
			{
				imageButton.normalSprite = "Fruit3";
				imageButton.hoverSprite = "Fruit3";
				imageButton.pressedSprite = "Fruit3";
				backgroundSprite.spriteName = "Fruit3";
				backgroundSprite.depth = 15;
			}
			else
			{
				imageButton.normalSprite = "Fruit3Off";
				imageButton.hoverSprite = "Fruit3Off";
				imageButton.pressedSprite = "Fruit3Off";
				backgroundSprite.spriteName = "Fruit3Off";
				backgroundSprite.depth = 15;
			}
			break;
		case 4:
			if (this._cubePowerObjEx != null || this.IsPowerCube())
			{
				imageButton.normalSprite = "Fruit4Power";
				imageButton.hoverSprite = "Fruit4Power";
				imageButton.pressedSprite = "Fruit4Power";
				backgroundSprite.spriteName = "Fruit4Power";
				backgroundSprite.depth = 63;
			}
			else if (selected)
			{
				imageButton.normalSprite = "Fruit4";
				imageButton.hoverSprite = "Fruit4";
				imageButton.pressedSprite = "Fruit4";
				backgroundSprite.spriteName = "Fruit4";
				backgroundSprite.depth = 15;
			}
			else
			{
				imageButton.normalSprite = "Fruit4Off";
				imageButton.hoverSprite = "Fruit4Off";
				imageButton.pressedSprite = "Fruit4Off";
				backgroundSprite.spriteName = "Fruit4Off";
				backgroundSprite.depth = 15;
			}
			break;
		case 5:
			if (this._cubePowerObjEx != null || this.IsPowerCube())
			{
				imageButton.normalSprite = "Fruit5Power";
				imageButton.hoverSprite = "Fruit5Power";
				imageButton.pressedSprite = "Fruit5Power";
				backgroundSprite.spriteName = "Fruit5Power";
				backgroundSprite.depth = 63;
			}
			else if (selected)
			{
				imageButton.normalSprite = "Fruit5";
				imageButton.hoverSprite = "Fruit5";
				imageButton.pressedSprite = "Fruit5";
				backgroundSprite.spriteName = "Fruit5";
				backgroundSprite.depth = 15;
			}
			else
			{
				imageButton.normalSprite = "Fruit5Off";
				imageButton.hoverSprite = "Fruit5Off";
				imageButton.pressedSprite = "Fruit5Off";
				backgroundSprite.spriteName = "Fruit5Off";
				backgroundSprite.depth = 15;
			}
			break;
		case 6:
			if (this._cubePowerObjEx != null || this.IsPowerCube())
			{
				imageButton.normalSprite = "Fruit6Power";
				imageButton.hoverSprite = "Fruit6Power";
				imageButton.pressedSprite = "Fruit6Power";
				backgroundSprite.spriteName = "Fruit6Power";
				backgroundSprite.depth = 63;
			}
			else if (selected)
			{
				imageButton.normalSprite = "Fruit6";
				imageButton.hoverSprite = "Fruit6";
				imageButton.pressedSprite = "Fruit6";
				backgroundSprite.spriteName = "Fruit6";
				backgroundSprite.depth = 15;
			}
			else
			{
				imageButton.normalSprite = "Fruit6Off";
				imageButton.hoverSprite = "Fruit6Off";
				imageButton.pressedSprite = "Fruit6Off";
				backgroundSprite.spriteName = "Fruit6Off";
				backgroundSprite.depth = 15;
			}
			break;
		case 13:
			imageButton.normalSprite = "FruitE3";
			imageButton.hoverSprite = "FruitE3";
			imageButton.pressedSprite = "FruitE3";
			backgroundSprite.spriteName = "FruitE3";
			backgroundSprite.depth = 15;
			// MakePixelPerfect resizes the sprite to its native pixel size. The fruit and case
			// entries skip this and keep their current scale.
			backgroundSprite.MakePixelPerfect();
			break;
		case 14:
			imageButton.normalSprite = "FruitE2";
			imageButton.hoverSprite = "FruitE2";
			imageButton.pressedSprite = "FruitE2";
			backgroundSprite.spriteName = "FruitE2";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 15:
			imageButton.normalSprite = "FruitE1";
			imageButton.hoverSprite = "FruitE1";
			imageButton.pressedSprite = "FruitE1";
			backgroundSprite.spriteName = "FruitE1";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 26:
			imageButton.normalSprite = "fruitBug";
			imageButton.hoverSprite = "fruitBug";
			imageButton.pressedSprite = "fruitBug";
			backgroundSprite.spriteName = "fruitBug";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 31:
			imageButton.normalSprite = "cubeEgg1";
			imageButton.hoverSprite = "cubeEgg1";
			imageButton.pressedSprite = "cubeEgg1";
			backgroundSprite.spriteName = "cubeEgg1";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 32:
			imageButton.normalSprite = "cubeEgg2";
			imageButton.hoverSprite = "cubeEgg2";
			imageButton.pressedSprite = "cubeEgg2";
			backgroundSprite.spriteName = "cubeEgg2";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 33:
			imageButton.normalSprite = "cubeEgg3";
			imageButton.hoverSprite = "cubeEgg3";
			imageButton.pressedSprite = "cubeEgg3";
			backgroundSprite.spriteName = "cubeEgg3";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 46:
			imageButton.normalSprite = "cubeFlower1";
			imageButton.hoverSprite = "cubeFlower1";
			imageButton.pressedSprite = "cubeFlower1";
			backgroundSprite.spriteName = "cubeFlower1";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 47:
			imageButton.normalSprite = "cubeFlower2";
			imageButton.hoverSprite = "cubeFlower2";
			imageButton.pressedSprite = "cubeFlower2";
			backgroundSprite.spriteName = "cubeFlower2";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 48:
			imageButton.normalSprite = "cubeFlower3";
			imageButton.hoverSprite = "cubeFlower3";
			imageButton.pressedSprite = "cubeFlower3";
			backgroundSprite.spriteName = "cubeFlower3";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 52:
			imageButton.normalSprite = "FruitPig";
			imageButton.hoverSprite = "FruitPig";
			imageButton.pressedSprite = "FruitPig";
			backgroundSprite.spriteName = "FruitPig";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 55:
			imageButton.normalSprite = "caseRedJewel";
			imageButton.hoverSprite = "caseRedJewel";
			imageButton.pressedSprite = "caseRedJewel";
			backgroundSprite.spriteName = "caseRedJewel";
			backgroundSprite.depth = 15;
			break;
		case 56:
			imageButton.normalSprite = "caseBlueJewel";
			imageButton.hoverSprite = "caseBlueJewel";
			imageButton.pressedSprite = "caseBlueJewel";
			backgroundSprite.spriteName = "caseBlueJewel";
			backgroundSprite.depth = 15;
			break;
		case 57:
			imageButton.normalSprite = "caseWhiteJewel";
			imageButton.hoverSprite = "caseWhiteJewel";
			imageButton.pressedSprite = "caseWhiteJewel";
			backgroundSprite.spriteName = "caseWhiteJewel";
			backgroundSprite.depth = 15;
			break;
		case 58:
			imageButton.normalSprite = "caseGreenJewel";
			imageButton.hoverSprite = "caseGreenJewel";
			imageButton.pressedSprite = "caseGreenJewel";
			backgroundSprite.spriteName = "caseGreenJewel";
			backgroundSprite.depth = 15;
			break;
		case 59:
			imageButton.normalSprite = "casePurpleJewel";
			imageButton.hoverSprite = "casePurpleJewel";
			imageButton.pressedSprite = "casePurpleJewel";
			backgroundSprite.spriteName = "casePurpleJewel";
			backgroundSprite.depth = 15;
			break;
		case 60:
			imageButton.normalSprite = "caseFull";
			imageButton.hoverSprite = "caseFull";
			imageButton.pressedSprite = "caseFull";
			backgroundSprite.spriteName = "caseFull";
			backgroundSprite.depth = 15;
			break;
		case 62:
			imageButton.normalSprite = "ChainKey";
			imageButton.hoverSprite = "ChainKey";
			imageButton.pressedSprite = "ChainKey";
			backgroundSprite.spriteName = "ChainKey";
			backgroundSprite.depth = 15;
			backgroundSprite.MakePixelPerfect();
			break;
		case 63:
			imageButton.normalSprite = "blackHole";
			imageButton.hoverSprite = "blackHole";
			imageButton.pressedSprite = "blackHole";
			backgroundSprite.spriteName = "blackHole";
			backgroundSprite.depth = 15;
			break;
		case 64:
			imageButton.normalSprite = "blackHoleClose";
			imageButton.hoverSprite = "blackHoleClose";
			imageButton.pressedSprite = "blackHoleClose";
			backgroundSprite.spriteName = "blackHoleClose";
			backgroundSprite.depth = 15;
			break;
		case 80:
			imageButton.normalSprite = "mine1";
			imageButton.hoverSprite = "mine1";
			imageButton.pressedSprite = "mine1";
			backgroundSprite.spriteName = "mine1";
			backgroundSprite.depth = 15;
			break;
		case 81:
			imageButton.normalSprite = "mine2";
			imageButton.hoverSprite = "mine2";
			imageButton.pressedSprite = "mine2";
			backgroundSprite.spriteName = "mine2";
			backgroundSprite.depth = 15;
			break;
		case 82:
			imageButton.normalSprite = "mine3";
			imageButton.hoverSprite = "mine3";
			imageButton.pressedSprite = "mine3";
			backgroundSprite.spriteName = "mine3";
			backgroundSprite.depth = 15;
			break;
		// The diamond entry leaves the sprite's depth as it was.
		case 100:
			imageButton.normalSprite = "CubeDiamond";
			imageButton.hoverSprite = "CubeDiamond";
			imageButton.pressedSprite = "CubeDiamond";
			backgroundSprite.spriteName = "CubeDiamond";
			break;
		default:
			UnityEngine.Object.Destroy(backgroundSprite);
			break;
		}
	}

	/// <summary>
	/// Ice uses the same Chain child as the chains, so ice over a chain reuses that sprite and only
	/// the last sprite name set is drawn; iceType and chainType are tracked separately.
	/// spreadDirection 1 to 4 starts the ice 80 units above, below, right or left of the tile and
	/// slides it in over 0.5 s. Any other value places it at once.
	/// </summary>
	public void EnableSpreadIce(int spreadDirection = 0)
	{
		UISprite iceSprite;
		if (base.transform.Find("Chain") == null)
		{
			GameObject chain = UnityEngine.Object.Instantiate(this.FruitChainPrefab);
			chain.transform.parent = base.transform;
			chain.transform.localPosition = new Vector3(0f, 0f, 0f);
			chain.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			chain.name = "Chain";
			iceSprite = (chain.GetComponent(typeof(UISprite)) as UISprite);
		}
		else
		{
			iceSprite = (base.transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite);
		}
		iceSprite.spriteName = "ChainIce";
		switch (spreadDirection)
		{
		case 1:
			iceSprite.transform.localPosition = new Vector3(0f, 80f, 0f);
			iTween.MoveTo(iceSprite.gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(0f, 0f, 0f),
				"time",
				0.5f,
				"islocal",
				true
			}));
			break;
		case 2:
			iceSprite.transform.localPosition = new Vector3(0f, -80f, 0f);
			iTween.MoveTo(iceSprite.gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(0f, 0f, 0f),
				"time",
				0.5f,
				"islocal",
				true
			}));
			break;
		case 3:
			iceSprite.transform.localPosition = new Vector3(80f, 0f, 0f);
			iTween.MoveTo(iceSprite.gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(0f, 0f, 0f),
				"time",
				0.5f,
				"islocal",
				true
			}));
			break;
		case 4:
			iceSprite.transform.localPosition = new Vector3(-80f, 0f, 0f);
			iTween.MoveTo(iceSprite.gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(0f, 0f, 0f),
				"time",
				0.5f,
				"islocal",
				true
			}));
			break;
		default:
			iceSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		}
		// Only iceType records the ice; chainType is left as it was.
		this.iceType = ICE_1;
	}

	/// <summary>
	/// Removes the shared Chain child, which also removes any chain sprite, resets iceType, and
	/// plays the ice sound.
	/// </summary>
	public void DisableSpreadIce()
	{
		if (base.transform.Find("Chain") != null)
		{
			GameObject chain = base.transform.Find("Chain").gameObject;
			UnityEngine.Object.Destroy(chain);
		}
		this.iceType = ICE_NONE;
		MusicManager.GetInstance().PlaySE(31, 100, 3);
	}

	public bool IsSpreadIce()
	{
		return this.iceType == ICE_1;
	}

	/// <summary>
	/// The Enable* chain methods share one pattern: reuse the Chain child, or create it at tile
	/// size, then set its sprite name and chainType. EnableChainLock and EnableChain3 also save the
	/// sprite's rotation, which EnableChain2(true) restores when a spinning Chain3 steps down to
	/// Chain2.
	/// </summary>
	public void EnableChain1()
	{
		if (base.transform.Find("Chain") == null)
		{
			GameObject chain = UnityEngine.Object.Instantiate(this.FruitChainPrefab);
			chain.transform.parent = base.transform;
			chain.transform.localPosition = new Vector3(0f, 0f, 0f);
			chain.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			chain.name = "Chain";
			this.chainSprite = (chain.GetComponent(typeof(UISprite)) as UISprite);
		}
		else
		{
			this.chainSprite = (base.transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite);
		}
		this.chainSprite.spriteName = "Chain1";
		this.chainType = CHAIN_1;
	}

	public void EnableChainLock()
	{
		if (base.transform.Find("Chain") == null)
		{
			GameObject chain = UnityEngine.Object.Instantiate(this.FruitChainPrefab);
			chain.transform.parent = base.transform;
			chain.transform.localPosition = new Vector3(0f, 0f, 0f);
			chain.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			chain.name = "Chain";
			this.chainSprite = (chain.GetComponent(typeof(UISprite)) as UISprite);
		}
		else
		{
			this.chainSprite = (base.transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite);
		}
		this.chainSprite.spriteName = "ChainLock";
		this.origRotation = this.chainSprite.transform.localRotation;
		this.chainType = CHAIN_4;
	}

	public void EnableChain3()
	{
		if (base.transform.Find("Chain") == null)
		{
			GameObject chain = UnityEngine.Object.Instantiate(this.FruitChainPrefab);
			chain.transform.parent = base.transform;
			chain.transform.localPosition = new Vector3(0f, 0f, 0f);
			chain.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			chain.name = "Chain";
			this.chainSprite = (chain.GetComponent(typeof(UISprite)) as UISprite);
		}
		else
		{
			this.chainSprite = (base.transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite);
		}
		this.chainSprite.spriteName = "Chain3";
		this.origRotation = this.chainSprite.transform.localRotation;
		this.chainType = CHAIN_3;
	}

	public void EnableChain2(bool restoreRotation = false)
	{
		if (base.transform.Find("Chain") == null)
		{
			GameObject chain = UnityEngine.Object.Instantiate(this.FruitChainPrefab);
			chain.transform.parent = base.transform;
			chain.transform.localPosition = new Vector3(0f, 0f, 0f);
			chain.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			chain.name = "Chain";
			this.chainSprite = (chain.GetComponent(typeof(UISprite)) as UISprite);
		}
		else
		{
			this.chainSprite = (base.transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite);
		}
		this.chainSprite.spriteName = "Chain2";
		if (restoreRotation)
		{
			this.chainSprite.transform.localRotation = this.origRotation;
		}
		this.chainType = CHAIN_2;
	}

	/// <summary>
	/// Destroys the Chain child, taking any ice sprite with it, and resets chainType. iceType is
	/// unchanged.
	/// </summary>
	public void DisableChain()
	{
		if (base.transform.Find("Chain") != null)
		{
			GameObject chain = base.transform.Find("Chain").gameObject;
			UnityEngine.Object.Destroy(chain);
		}
		this.chainType = CHAIN_NONE;
	}

	public bool IsChain1()
	{
		return this.chainType == CHAIN_1;
	}

	public bool IsChain2()
	{
		return this.chainType == CHAIN_2;
	}

	public bool IsChain3()
	{
		return this.chainType == CHAIN_3;
	}

	public bool IsChainLock()
	{
		return this.chainType == CHAIN_4;
	}

	/// <summary>
	/// A black hole also counts as chained, so OnPress rejects it.
	/// </summary>
	public bool IsChained()
	{
		return this.chainType == CHAIN_2 || this.chainType == CHAIN_1 || this.chainType == CHAIN_3 || this.chainType == CHAIN_4 || this.IsBlackHole();
	}

	/// <summary>
	/// Immediate removal with no effects, score or engine notification; only the power marker is
	/// moved to safety first.
	/// </summary>
	public void DestroyMeIm()
	{
		if (base.gameObject != null)
		{
			if (this._cubePowerObj != null)
			{
				this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit();
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void TrappedRefill()
	{
		this._trappedFill = false;
	}

	/// <summary>
	/// Set by DestroyMeByPower. NotifyDestroyed and DestoryMeNoDelay read it when choosing which
	/// engine notification to send.
	/// </summary>
	public bool HaveDestroyedByPower
	{
		get
		{
			return this.haveDestroyedByPower;
		}
		set
		{
			this.haveDestroyedByPower = value;
		}
	}

	/// <summary>
	/// While this is false, DestroyMe refuses to destroy a power tile. ChangeToPowerCube sets it to
	/// false.
	/// </summary>
	public bool PowerFruitsLiveOneStepFlag
	{
		get
		{
			return this.powerFruitsLiveOneStepFlag;
		}
		set
		{
			this.powerFruitsLiveOneStepFlag = value;
		}
	}

	public bool IsKey()
	{
		return this._type == 62;
	}

	/// <summary>
	/// Applies one power hit. Types 13 and 14 step to 14 and 15, and 15 is destroyed. White mines
	/// cycle 80, 81, 82; 82 releases white jewels and returns to 80. Flowers go 46, 47, 48, and 48
	/// flies to the flower counter and is removed. Type 26 is destroyed. Unchained eggs go from 31
	/// to 32, or from 32 to 33 and then fly to gather slot 2. Any other trapped tile gains 5
	/// credit, and types below 10 are destroyed.
	/// </summary>
	public void DestroyMeByPower()
	{
		// A cube reacts to at most one power hit. Later power hits are ignored until the engine
		// clears this flag.
		if (this.HaveDestroyedByPower)
		{
			return;
		}
		this.HaveDestroyedByPower = true;
		if (this._type == 13)
		{
			this.ChangeCubeType(14);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
		}
		else if (this._type == 14)
		{
			this.ChangeCubeType(15);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
		}
		else if (this._type == 15)
		{
			this.DestroyMe(0);
		}
		else if (this._type == 80)
		{
			this.ChangeCubeType(81);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			this.SniffSelectJump();
			GameObject effect = UnityEngine.Object.Instantiate(this.DestroyEffectPurple);
			effect.transform.parent = base.transform.parent.parent;
			effect.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
			effect.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
		}
		else if (this._type == 81)
		{
			this.ChangeCubeType(82);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			this.SniffSelectJump();
			GameObject effect = UnityEngine.Object.Instantiate(this.DestroyEffectPurple);
			effect.transform.parent = base.transform.parent.parent;
			effect.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
			effect.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
		}
		else if (this._type == 82)
		{
			UnityEngine.Debug.Log("GameCube  white mine generate white jewels");
			GameEngine.GetInstance().NotifyWhiteJewelsAt(this._xCo, this._yCo);
			this.ChangeCubeType(80);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			this.SniffSelectJump();
			GameObject effect = UnityEngine.Object.Instantiate(this.DestroyEffectPurple);
			effect.transform.parent = base.transform.parent.parent;
			effect.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
			effect.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
		}
		else if (this._type == 46)
		{
			this.ChangeCubeType(47);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			this.SniffSelectJump();
		}
		else if (this._type == 47)
		{
			this.ChangeCubeType(48);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
			this.SniffSelectJump();
		}
		else if (this._type == 48)
		{
			UnityEngine.Debug.Log("GameCube  flower gather   enter");
			GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
			bullet.transform.parent = base.transform.parent.parent;
			bullet.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.01f);
			bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			bulletSprite.spriteName = "cubeFlower3";
			bulletSprite.depth = 50;
			GatherBullet gatherBullet = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._flowerSprite.transform;
			gatherBullet.cubeType = this._type;
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else if (this._type == 26)
		{
			this.DestroyMe(0);
		}
		else if (this._type == 31 && !this.IsChained())
		{
			// Egg stages call SetCubeType directly rather than ChangeCubeType, so no destroying
			// effect plays.
			this.SetCubeType(32, false);
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, 32, this);
		}
		else if (this._type == 32 && !this.IsChained())
		{
			this.SetCubeType(33, false);
			GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
			bullet.transform.parent = base.transform.parent.parent;
			bullet.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.01f);
			bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			bulletSprite.spriteName = "cubeEgg3";
			bulletSprite.depth = 50;
			GatherBullet gatherBullet = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			gatherBullet.cubeType = this._type;
			// The egg bullet's cubeType is read after the switch, so it carries 33.
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			// A tile that falls through every other branch and is trapped gains 5 credit at once,
			// compared with 1 for a normal DestroyMe hit.
			if (this.Trapped)
			{
				this.TrappedCredit += 5;
			}
			if (this._type < 10)
			{
				this.DestroyMe(0);
			}
		}
	}

	/// <summary>
	/// Runs only when DestroyMe has armed _eggGrowFlag for the engine's current target egg, and
	/// disarms it. Type 31 becomes 32 and gets a golden background; type 32 becomes 33, flies to
	/// gather slot 2 and is removed. Selection is cleared through the field rather than the
	/// Selected setter, so the animation and power-marker handling do not run.
	/// </summary>
	public void EggGrow()
	{
		if (!this._eggGrowFlag)
		{
			return;
		}
		this._eggGrowFlag = false;
		if (this._type == 31)
		{
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, 32, this);
			this.SetSelectedType(SELECTED_NONE);
			this._selected = false;
			this.SetCubeType(32, false);
			GameEngine.GetInstance().NotifyBackgroundGolden(this._lastCOX, this._lastCOY, this);
		}
		else if (this._type == 32)
		{
			GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, 32, this);
			this.SetSelectedType(SELECTED_NONE);
			this._selected = false;
			this.SetCubeType(33, false);
			GameObject bullet = UnityEngine.Object.Instantiate(this.GatherBulletPrefab);
			bullet.transform.parent = base.transform.parent.parent;
			bullet.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.01f);
			bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			UISprite bulletSprite = bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
			bulletSprite.spriteName = "cubeEgg3";
			bulletSprite.depth = 50;
			GatherBullet gatherBullet = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			gatherBullet.cubeType = this._type;
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, true);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Plays the rock effect as a child of this tile, 100 units nearer the camera, so removing the
	/// tile also removes the effect.
	/// </summary>
	public void InvokeDestroyMushroomEffect()
	{
		GameObject effect = UnityEngine.Object.Instantiate(this.DestroyRockEffectPrefab);
		effect.transform.parent = base.transform;
		effect.transform.localPosition = new Vector3(0f, 0f, -100f);
		effect.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Removes a key tile through the Ex1 notification, without effects or score, after setting the
	/// engine's per-frame destroy flag.
	/// </summary>
	public void DestroyKey()
	{
		GameEngine.GetInstance().DestoryCubeCurrentFrameFlag = true;
		GameEngine.GetInstance().NotifyCubeDestroyedEx1(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, false);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Immediate counterpart of NotifyDestroyed, used for types 13 to 15 and 26. It has the same
	/// effects, marker rescue and trapped bullet, but no score label, and all tiles outside the
	/// special codes are reported through NotifyCubeDestroyedEx1 with false. Keys (62) and black
	/// holes (63) are refused with false and stay on the board.
	/// </summary>
	public bool DestoryMeNoDelay()
	{
		int type = this._type;
		if (type == 62)
		{
			return false;
		}
		if (type == 63)
		{
			return false;
		}
		GameEngine.GetInstance().DestoryCubeCurrentFrameFlag = true;
		GameObject spawned;
		if (type == 3)
		{
			spawned = UnityEngine.Object.Instantiate(this.coinsLightPrefab);
			spawned.transform.parent = base.transform.parent;
			spawned.transform.localScale = new Vector3(1f, 1f, 1f);
			spawned.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z - 10f);
			spawned = UnityEngine.Object.Instantiate(this.coinsBulletPrefab);
			spawned.transform.parent = GameTopBannerView.GetInstance().transform;
			spawned.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			spawned.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.1f);
		}
		else
		{
			this.InvokeDestroyEffect(false);
		}
		if (type == 15 || this.HaveDestroyedByPower || type == 26 || type == 52)
		{
			if (type == 26)
			{
				GameEngine.GetInstance().BugDestroyed = true;
				GameEngine.GetInstance().NotifyBugDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY);
			}
			else if (type == 52)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY);
			}
			else if (type == 15)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY);
			}
			else if (this.Selected || this.HaveDestroyedByPower)
			{
				GameEngine.GetInstance().NotifyCubeDestroyedEx1(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, false);
			}
			else
			{
				GameEngine.GetInstance().NotifyCubeDestroyedEx1(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, false);
			}
		}
		else
		{
			GameEngine.GetInstance().NotifyCubeDestroyedEx1(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, false);
		}
		if (this._cubePowerObj != null)
		{
			this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
			CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
			cubePowerScript.FlyToRandomFruit();
		}
		UnityEngine.Object.Destroy(base.gameObject);
		GameObject randomTrappedTarget = GameEngine.GetInstance().GetRandomTrappedTarget(type);
		if (randomTrappedTarget != null)
		{
			GameObject trappedBullet = UnityEngine.Object.Instantiate(this.fruitTrappedBulletPrefab);
			trappedBullet.transform.parent = base.transform.parent;
			trappedBullet.transform.localScale = new Vector3(1f, 1f, 1f);
			trappedBullet.transform.localPosition = base.transform.localPosition;
			FruitTrappedBulletScript fruitTrappedBulletScript = trappedBullet.GetComponent(typeof(FruitTrappedBulletScript)) as FruitTrappedBulletScript;
			fruitTrappedBulletScript.FlyToFruit(randomTrappedTarget);
		}
		return true;
	}

	/// <summary>
	/// Marks the pig so InvokeCubeAttack sends no gather bullet or skull for it, then destroys it
	/// through DestroyMe.
	/// </summary>
	public void DestoryPig()
	{
		this.pigDestroyFlag = true;
		this.DestroyMe(0);
	}

	/// <summary>
	/// Hands this tile's power to a new marker that flies elsewhere. The marker is created under
	/// this tile and then moved onto the power panel at the same world spot. The flags are checked
	/// in the order bomb, row, column, this-type, and each one found is cleared; when several are
	/// set, the last one checked sets PowerType. The cross flag is neither passed on nor cleared.
	/// </summary>
	public void FruitPowerFlyToRandomFruit()
	{
		if (!this.IsPowerCube())
		{
			return;
		}
		GameObject cubePower = UnityEngine.Object.Instantiate(this.cubePowerPrefab);
		cubePower.transform.parent = base.transform;
		cubePower.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		cubePower.transform.localPosition = new Vector3(0f, 0f, 0f);
		cubePower.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
		cubePower.transform.localPosition = new Vector3(cubePower.transform.localPosition.x, cubePower.transform.localPosition.y, 0f);
		CubePowerScript cubePowerScript = cubePower.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
		if (this._powerBomb)
		{
			cubePowerScript.PowerType = POWER_BOMB;
			this._powerBomb = false;
		}
		if (this.PowerDestroyRow)
		{
			cubePowerScript.PowerType = POWER_DESTROY_ROW;
			this.PowerDestroyRow = false;
		}
		if (this._powerDestroyColum)
		{
			cubePowerScript.PowerType = POWER_DESTROY_COLUM;
			this._powerDestroyColum = false;
		}
		if (this._powerDestroyThisType)
		{
			cubePowerScript.PowerType = POWER_DESTROY_THIS_TYPE;
			this._powerDestroyThisType = false;
		}
		cubePowerScript.FlyToRandomFruit();
	}

	/// <summary>
	/// Main destroy entry. Cases, white mines and power tiles not yet allowed to die return
	/// untouched; types 13 to 15 and 26 go to DestoryMeNoDelay. Eggs either arm EggGrow or fly to
	/// the target egg. A trapped tile gains one credit instead. Ice, Chain1, Chain2 and Chain3 each
	/// lose one layer. Other tiles that are not locks, keys or black holes get a delayed destroy,
	/// which Update finishes after 15 + delayFrames frames.
	/// </summary>
	public void DestroyMe(int delayFrames = 0)
	{
		this.StopSniff();
		if (this.IsCase())
		{
			return;
		}
		if (this.IsWhiteMine1() || this.IsWhiteMine2() || this.IsWhiteMine3())
		{
			return;
		}
		if (this.IsPowerCube() && !this.PowerFruitsLiveOneStepFlag)
		{
			return;
		}
		if (this._type == 15 || this._type == 14 || this._type == 13)
		{
			this.DestoryMeNoDelay();
			return;
		}
		if (this._type == 26)
		{
			this.DestoryMeNoDelay();
			return;
		}
		// An egg with no target egg falls through to the generic handling below.
		if (this._type == 31 || this._type == 32 || this._type == 33)
		{
			if (GameEngine.GetInstance()._lastEggScript != null)
			{
				if (GameEngine.GetInstance()._lastEggScript.gameObject.Equals(base.gameObject))
				{
					this._eggGrowFlag = true;
					GameEngine.GetInstance().NotifyTrappedCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY);
				}
				else
				{
					// Destroy is deferred to the end of the frame, so this transform still gives
					// the egg bullet its parent and start position.
					UnityEngine.Object.Destroy(base.gameObject);
					GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY, true);
					GameObject eggBullet = UnityEngine.Object.Instantiate(this.EggBulletPrefab);
					eggBullet.transform.parent = base.transform.parent;
					eggBullet.name = "eggBullet";
					eggBullet.transform.localPosition = base.transform.localPosition;
					EggBulletScript eggBulletScript = eggBullet.GetComponent(typeof(EggBulletScript)) as EggBulletScript;
					eggBulletScript.FlyTo(GameEngine.GetInstance()._lastEggScript);
					eggBulletScript.SetType(this._type);
				}
				return;
			}
			UnityEngine.Debug.Log("GameCube DestroyMe  egg cube but no target egg");
		}
		if (this.Trapped)
		{
			if (this.Selected)
			{
				this.SetSelectedType(SELECTED_NONE);
				this._selected = false;
				this.SetCubeType(this._type, false);
				GameEngine.GetInstance().NotifyTrappedCubeDestroyed(this._xCo, this._yCo, base.gameObject, this._lastCOX, this._lastCOY);
				if (this._cubePowerObj != null)
				{
					this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
					CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit();
					this._cubePowerObj = null;
				}
			}
			// Each normal hit on a trapped tile adds one credit through the setter, which releases
			// and destroys the tile once credit passes the target.
			this.TrappedCredit++;
			return;
		}
		if (this.IsSpreadIce())
		{
			GameObject effect = UnityEngine.Object.Instantiate(this.DestroyIceEffectPrefab);
			effect.transform.parent = base.transform;
			effect.transform.localPosition = new Vector3(0f, 0f, -100f);
			effect.transform.localScale = new Vector3(1f, 1f, 1f);
			this.DisableSpreadIce();
			GameEngine.GetInstance().IceDestroyed = true;
			// A gold cell stays gold; only cells that are not gold are blanked.
			if (!StageManager.GetInstance().BackgroundBlockGold(this._xCo, this._yCo))
			{
				StageManager.GetInstance().SetBackgroundBlank(this._xCo, this._yCo);
			}
			this.SetSelectedType(SELECTED_NONE);
			this.Selected = false;
			GameEngine.GetInstance().NotifyCubeIceNChained(this._xCo, this._yCo, this._type, base.gameObject);
			if (this._cubePowerObj != null)
			{
				this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit();
				this._cubePowerObj = null;
			}
		}
		else if (this.IsChain1())
		{
			GameObject effect = UnityEngine.Object.Instantiate(this.DestroyRockEffectPrefab);
			effect.transform.parent = base.transform;
			effect.transform.localPosition = new Vector3(0f, 0f, -100f);
			effect.transform.localScale = new Vector3(1f, 1f, 1f);
			this.DisableChain();
			StageManager.GetInstance().SetBackgroundBlank(this._xCo, this._yCo);
			this.SetSelectedType(SELECTED_NONE);
			this.Selected = false;
			GameEngine.GetInstance().NotifyCubeNChained(this._xCo, this._yCo, this._type, base.gameObject);
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			if (this._cubePowerObj != null)
			{
				this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit();
				this._cubePowerObj = null;
			}
		}
		else if (this.IsChain2())
		{
			GameObject effect = UnityEngine.Object.Instantiate(this.DestroyRockEffectPrefab);
			effect.transform.parent = base.transform;
			effect.transform.localPosition = new Vector3(0f, 0f, -100f);
			effect.transform.localScale = new Vector3(1f, 1f, 1f);
			// Chain2 drops to Chain1 and the cell background is set to the Chain1 look; the tile
			// stays on the board.
			this.EnableChain1();
			this.SetSelectedType(SELECTED_NONE);
			this.Selected = false;
			StageManager.GetInstance().SetBackgroundChain1(this._xCo, this._yCo);
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			if (this._cubePowerObj != null)
			{
				this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit();
				this._cubePowerObj = null;
			}
		}
		else if (this.IsChain3())
		{
			GameObject effect = UnityEngine.Object.Instantiate(this.DestroyRockEffectPrefab);
			effect.transform.parent = base.transform;
			effect.transform.localPosition = new Vector3(0f, 0f, -100f);
			effect.transform.localScale = new Vector3(1f, 1f, 1f);
			// Chain3 drops to Chain2 with the saved rotation restored, which undoes the spin
			// Update applied.
			this.EnableChain2(true);
			this.SetSelectedType(SELECTED_NONE);
			this.Selected = false;
			StageManager.GetInstance().SetBackgroundChain1(this._xCo, this._yCo);
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			if (this._cubePowerObj != null)
			{
				this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0f);
				CubePowerScript cubePowerScript = this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				cubePowerScript.FlyToRandomFruit();
				this._cubePowerObj = null;
			}
		}
		else if (!this.IsChainLock() && !this.IsKey() && !this.IsBlackHole())
		{
			// A second DestroyMe while one is already pending can only lengthen the delay, never
			// shorten it. For example, with a pending delay of 2, a call with 5 sets 5, and a call
			// with 1 keeps 2.
			if (this._pendingDestroy)
			{
				if (delayFrames > this._delayFrames)
				{
					this._delayFrames = delayFrames;
				}
			}
			else
			{
				this._delayFrames = delayFrames;
				// The tile is marked selected through the field and redrawn bright at depth 66.
				// lastPosition anchors the shake that Update applies.
				this._selected = true;
				this.SetCubeTypeSelected(this._type);
				this._pendingDestroy = true;
				this.lastPosition = base.transform.localPosition;
				this._pendingDestroyFrameCount = 0;
				this.SniffDestroyJump();
				this.InvokeDestroyEffect(true);
			}
		}
	}

	/// <summary>
	/// Sends the tile to y -400 in its column. On arrival, Update clears the flag without
	/// registering the tile in a cell.
	/// </summary>
	public void FallClear()
	{
		this._fallingClear = true;
		this._moving = true;
	}

	public int GetCOX()
	{
		return this._xCo;
	}

	public int GetCOY()
	{
		return this._yCo;
	}

	public bool IsMoving()
	{
		return this._moving;
	}

	public bool IsDestroying()
	{
		return this._pendingDestroy;
	}

	/// <summary>
	/// The waiting period before a fall starts also counts as falling.
	/// </summary>
	public bool IsFalling()
	{
		return this._falling || this._pendingFall;
	}

	/// <summary>
	/// Coordinates of the cell the tile last landed in, set by Update on arrival; -1 before the
	/// first landing.
	/// </summary>
	public int GetPrevX()
	{
		return this._lastCOX;
	}

	public int GetPrevY()
	{
		return this._lastCOY;
	}

	public bool PowerDestroyThisType
	{
		get
		{
			return this._powerDestroyThisType;
		}
		set
		{
			this._powerDestroyThisType = value;
		}
	}

	public bool PowerDestroyCross
	{
		get
		{
			return this._powerDestroyCross;
		}
		set
		{
			this._powerDestroyCross = value;
		}
	}

	public bool PowerDestroyColum
	{
		get
		{
			return this._powerDestroyColum;
		}
		set
		{
			this._powerDestroyColum = value;
		}
	}

	public bool PowerDestroyRow
	{
		get
		{
			return this._powerDestroyRow;
		}
		set
		{
			this._powerDestroyRow = value;
		}
	}

	public bool PowerBomb
	{
		get
		{
			return this._powerBomb;
		}
		set
		{
			this._powerBomb = value;
		}
	}

	/// <summary>
	/// Fires every power flag that is set, clearing each before calling InvokePowerGemEx at the
	/// last landed cell, so a tile with several flags triggers several powers. The bomb also spawns
	/// a splash with TargetMatrix 3.
	/// </summary>
	public void InvokePower()
	{
		if (this._powerBomb)
		{
			this._powerBomb = false;
			GameEngine.GetInstance().InvokePowerGemEx(this._lastCOX, this._lastCOY, POWER_BOMB, this, -1);
			GameObject splash = UnityEngine.Object.Instantiate(this.bombSplashPrefab);
			splash.transform.parent = base.transform;
			splash.name = "powerTag";
			splash.transform.localPosition = new Vector3(0f, 0f, -3f);
			// Setting transform.parent keeps world position, so the splash is placed relative to
			// this tile first and then moved onto the power panel at that same spot.
			splash.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			BombPowerScript bombPowerScript = splash.GetComponent(typeof(BombPowerScript)) as BombPowerScript;
			bombPowerScript.TargetMatrix = 3;
		}
		if (this._powerDestroyColum)
		{
			this._powerDestroyColum = false;
			GameEngine.GetInstance().InvokePowerGemEx(this._lastCOX, this._lastCOY, POWER_DESTROY_COLUM, this, -1);
		}
		if (this._powerDestroyCross)
		{
			this._powerDestroyCross = false;
			GameEngine.GetInstance().InvokePowerGemEx(this._lastCOX, this._lastCOY, POWER_DESTROY_CROSS, this, -1);
		}
		if (this._powerDestroyRow)
		{
			this._powerDestroyRow = false;
			GameEngine.GetInstance().InvokePowerGemEx(this._lastCOX, this._lastCOY, POWER_DESTROY_ROW, this, -1);
		}
		if (this._powerDestroyThisType)
		{
			this._powerDestroyThisType = false;
			GameEngine.GetInstance().InvokePowerGemEx(this._lastCOX, this._lastCOY, POWER_DESTROY_THIS_TYPE, this, -1);
		}
	}

	/// <summary>
	/// The super-bomb is the this-type power. SetCubeType and SetCubeTypeSelected let it override
	/// the fruit sprite.
	/// </summary>
	public bool IsPowerSuperBomb()
	{
		return this._powerDestroyThisType;
	}

	/// <summary>
	/// Turns the tile into basic type 6, drawn unselected, and reports the change. A tile with
	/// power flags still shows its Power sprite.
	/// </summary>
	public void ChangeToWhiteJewel()
	{
		this._type = 6;
		this.SetCubeType(this._type, false);
		GameEngine.GetInstance().NotifyCubeTypeChanged(this._xCo, this._yCo, this._type, this);
	}

	/// <summary>
	/// Trapped and egg tiles cannot gain a power. A pending destroy is cancelled, so Update will
	/// not finish it. Bomb, row and column add an overlay child; cross only sets its flag;
	/// this-type swaps the sprites to FruitSuper. PowerFruitsLiveOneStepFlag is then cleared, so
	/// DestroyMe spares the tile, and SetCubeType redraws it.
	/// </summary>
	public void ChangeToPowerCube(int type)
	{
		if (this.Trapped)
		{
			return;
		}
		if (this.IsEggCube())
		{
			return;
		}
		if (this._pendingDestroy)
		{
			this._pendingDestroy = false;
		}
		GameObject child = base.transform.Find("Background").gameObject;
		UIImageButton imageButton = base.gameObject.GetComponent(typeof(UIImageButton)) as UIImageButton;
		UISprite backgroundSprite = child.GetComponent(typeof(UISprite)) as UISprite;
		switch (type)
		{
		case POWER_BOMB:
			child = UnityEngine.Object.Instantiate(this._powerBombPrefab);
			child.transform.parent = base.transform;
			child.transform.localPosition = new Vector3(0f, 0f, 0f);
			child.transform.localScale = new Vector3(1f, 1f, 1f);
			this._powerBomb = true;
			break;
		case POWER_DESTROY_ROW:
			child = UnityEngine.Object.Instantiate(this._powerDestroyColumPrefab);
			child.transform.parent = base.transform;
			child.transform.localPosition = new Vector3(0f, 0f, 0f);
			child.transform.localScale = new Vector3(1f, 1f, 1f);
			this.PowerDestroyRow = true;
			break;
		case POWER_DESTROY_COLUM:
			child = UnityEngine.Object.Instantiate(this._powerDestroyRowPrefab);
			child.transform.parent = base.transform;
			child.transform.localPosition = new Vector3(0f, 0f, 0f);
			child.transform.localScale = new Vector3(1f, 1f, 1f);
			this._powerDestroyColum = true;
			break;
		case POWER_DESTROY_CROSS:
			this._powerDestroyCross = true;
			break;
		case POWER_DESTROY_THIS_TYPE:
			imageButton.normalSprite = "FruitSuper";
			imageButton.hoverSprite = "FruitSuper";
			imageButton.pressedSprite = "FruitSuper";
			backgroundSprite.spriteName = "FruitSuper";
			this._powerDestroyThisType = true;
			break;
		}
		this.PowerFruitsLiveOneStepFlag = false;
		this.SetCubeType(this._type, false);
	}

	public GameObject DestroyEffectRed;

	public GameObject DestroyEffectBlue;

	public GameObject DestroyEffectYellow;

	public GameObject DestroyEffectGreen;

	public GameObject DestroyEffectOri;

	public GameObject DestroyEffectPurple;

	public GameObject SelecteEffect;

	public GameObject skullDeathPrefab;

	public GameObject mineParticlePrefab;

	public GameObject coinsBulletPrefab;

	public GameObject coinsLightPrefab;

	public GameObject caseNumPrefab;

	public GameObject blackHoleNumPrefab;

	public GameObject hintDotPrefab;

	public GameObject DestroyRockEffectPrefab;

	public GameObject DestroyRockEffectPrefab1;

	public GameObject DestroyIceEffectPrefab;

	public GameObject mushroomDowngradePrefab;

	public GameObject EggBulletPrefab;

	public GameObject fruitTrappedBulletPrefab;

	public GameObject cubePowerPrefab;

	/// <summary>
	/// Power marker attached by the Selected setter. The destroy paths move it onto the power panel
	/// so it outlives this tile.
	/// </summary>
	private GameObject _cubePowerObj;

	public GameObject DestroyingEffectPrefab;

	public GameObject FruitScorePrefab;

	public GameObject GatherBulletPrefab;

	public GameObject TrappedPrefab;

	public GameObject TrappedLabelPrefab;

	public GameObject FruitChainPrefab;

	public GameObject TrappedEffectPrefab;

	public GameObject bombSplashPrefab;

	/// <summary>
	/// _xCo is the vertical index, which falls decrement, and _yCo the horizontal one. A negative
	/// value in either makes Update skip all staged work and movement.
	/// </summary>
	private int _xCo;

	private int _yCo;

	/// <summary>
	/// Cell where the tile last landed; -1 until the first landing. Removal and power notifications
	/// send these values rather than the current target.
	/// </summary>
	private int _lastCOX = -1;

	private int _lastCOY = -1;

	private int _currentPosX;

	private int _currentPosY;

	private bool _moving;

	private float _moveSpeed;

	private const float SPEED_FACTOR_STEP = 1.15f;

	private bool _falled;

	private int _type;

	private bool _pendingDestroy;

	private int _pendingDestroyFrameCount;

	private bool _destroying;

	private const int PENDING_DESTROY_FRAME_COUNT = 12;

	private const int PENDING_DESTROY_FRAME_COUNT_FALL = 15;

	private bool _pendingFall;

	private bool _falling;

	private int _pendingFallFrameCount;

	/// <summary>
	/// Frames Update waits between a FallOneLevel or FallNLevel request and StartFall.
	/// </summary>
	private const int PENDING_FALL_FRAME_COUNT = 6;

	private bool _fallingClear;

	/// <summary>
	/// Extra frames added to the base 15 for pending destroys and slides.
	/// </summary>
	private int _delayFrames;

	private float destroyingTweenTime = 0.5f;

	/// <summary>
	/// Cell last reported through NotifyMoveCubes. It stays -1 until SetGameCoordinate first
	/// assigns a cell, which suppresses the first report.
	/// </summary>
	private int _lastXTemp = -1;

	private int _lastYTemp = -1;

	private float _speedFactor = 1f;

	/// <summary>
	/// Rest position captured when a delayed destroy starts; the shake is offset from it.
	/// </summary>
	private Vector3 lastPosition;

	private Quaternion cubeLineOrigRotation;

	/// <summary>
	/// Active SNIFF_TYPE_* code. 0 means none, and CheckSniff and StopSniff act only when it is
	/// positive.
	/// </summary>
	private int _sniff;

	private bool _sniffFlag;

	private float _sniffHorAmt;

	private float _sniffHorAmtMax;

	private Vector3 _sniffOriPosition;

	private Quaternion _sniffOriRotate;

	private Vector3 _sniffOriScale;

	private float destroyingShakeFactor = 0.6f;

	private float _sniffRotateAmt;

	private float _sniffRotateAmttMax;

	private const int SNIFF_TYPE_NONE = 0;

	private const int SNIFF_TYPE_FALL_JUMP = 1;

	private const int SNIFF_TYPE_SELECT_JUMP = 2;

	private const int SNIFF_TYPE_STAGE_JUMP = 3;

	private const int SNIFF_TYPE_DRAG_SWIPE = 4;

	private const int SNIFF_TYPE_VER_SCALE = 5;

	private const int SNIFF_TYPE_ROTATE = 6;

	private const int SNIFF_TYPE_DESTROY_SCALE = 7;

	private const int SNIFF_RATE_MAX = 10000;

	private bool _press;

	private Vector3 _touchStartPosition;

	public const int TOUCH_DIRECTION_NONE = 0;

	public const int TOUCH_DIRECTION_UP = 1;

	public const int TOUCH_DIRECTION_DOWN = 2;

	public const int TOUCH_DIRECTION_LEFT = 3;

	public const int TOUCH_DIRECTION_RIGHT = 4;

	private UILabel _label;

	private UISprite _foregroundSprite;

	public const int POWER_BOMB = 1;

	public const int POWER_DESTROY_ROW = 2;

	public const int POWER_DESTROY_COLUM = 3;

	public const int POWER_DESTROY_CROSS = 4;

	public const int POWER_DESTROY_THIS_TYPE = 5;

	public int _cubePowerDirection = 1;

	private bool _powerBomb;

	private bool _powerDestroyRow;

	private bool _powerDestroyColum;

	private bool _powerDestroyCross;

	private bool _powerDestroyThisType;

	private GameObject _cubePowerObject;

	public GameObject _powerBombPrefab;

	public GameObject _powerDestroyRowPrefab;

	public GameObject _powerDestroyColumPrefab;

	public GameObject _powerDestroyThisTypePrefab;

	private bool _selected;

	private int _selectedType;

	private const int SELECTED_NONE = 0;

	private const int SELECTED_LEFT = 1;

	private const int SELECTED_RIGHT = 2;

	private const int SELECTED_UP = 3;

	private const int SELECTED_DOWN = 4;

	private const int SELECTED_LEFTUP = 5;

	private const int SELECTED_LEFTDOWN = 6;

	private const int SELECTED_RIGHTUP = 7;

	private const int SELECTED_RIGHTDOWN = 8;

	private bool _starFlag;

	private bool _covered;

	public const int CUBE_POWER_DIRECTION_LR = 1;

	public const int CUBE_POWER_DIRECTION_UD = 2;

	/// <summary>
	/// When non-null, SetCubeType draws types 1 to 6 with their Power sprite, as if a power flag
	/// were set.
	/// </summary>
	public GameObject _cubePowerObjEx;

	private UISprite _cubeLine;

	private bool _trapped;

	private int _trappedCredit;

	private int _targetTrappedCredit;

	private UIFilledSprite _trappedFillSprite;

	private UILabel _trappedLabel;

	private bool _blackHole;

	private int _blackHoleSize = 1;

	private UILabel _blackHoleNumLabel;

	private GameObject _mineParticle;

	private bool _case;

	private int _caseType = 1;

	private int _caseCredit;

	private int _caseTargetCredit = 1;

	private UISprite _caseNumSprite;

	private UISprite _caseBulletSprite;

	/// <summary>
	/// Eight ints holding four x,y corners in local units, written by HintWithDirection and read by
	/// HintDotMoveComplete.
	/// </summary>
	private int[] hintPos;

	private int hintIndex;

	private GameObject hintDot;

	public const int TRAPPED_TYPE_1 = 1;

	public const int TRAPPED_TYPE_IN_MUD = 2;

	private int _trappedType = 1;

	private int _fruitScore = 200;

	private UISprite _cubeBackgroundSprite;

	private UIImageButton _cubeImageButton;

	private const float SPLIT_ALPHA_STEP = 0.04f;

	private const float SPLIT_SCALE_STEP = 1.01f;

	private const float SPLIT_SCALE_MAX = 1.1f;

	public GameObject cubeLinePrefab;

	private bool _backupedPos;

	/// <summary>
	/// Phase state for the fall jump. Direction picks whether the amount grows or shrinks,
	/// ScaleTimes is the phase (1, 2, or 3 when done), and WScaleAmt is the current amount, where 1
	/// means at rest. The select, stage, drag and destroy groups below use the same scheme.
	/// </summary>
	private bool sniffFallJumpDirection = true;

	private float sniffFallJumpWScaleAmt = 1f;

	/// <summary>
	/// Fall and select jumps change the amount by 3 per second, so going from 1.0 to 1.08 takes
	/// about 27 ms.
	/// </summary>
	private const float sniffFallJumpScaleStep = 3f;

	private int sniffFallJumpScaleTimes = 1;

	private bool sniffSelectJumpDirection = true;

	private float sniffSelectJumpWScaleAmt = 1f;

	private const float sniffSelectJumpScaleStep = 3f;

	private int sniffSelectJumpScaleTimes = 1;

	private bool sniffStageJumpDirection = true;

	private float sniffStageJumpWScaleAmt = 1f;

	/// <summary>
	/// Per-frame step, not per second: from 1.0 the amount reaches 0.84 on the third frame.
	/// </summary>
	private const float sniffStageJumpScaleStep = 0.075f;

	private int sniffStageJumpScaleTimes = 1;

	private bool sniffDragSwipLeft = true;

	private bool sniffDragSwipMagicFlag = true;

	private bool sniffDragSwiping;

	private bool sniffDragSwipeDirection = true;

	private float sniffDragSwipeWScaleAmt = 1f;

	private const float sniffDragSwipeScaleStep = 0.04f;

	private int sniffDragSwipeScaleTimes = 1;

	private bool sniffDestroyScaleDirection = true;

	private float sniffDestroyScaleAmt = 1f;

	private const float sniffDestroyScaleStep = 1.16f;

	private int sniffDestroyScaleTimes = 1;

	private int _backupDragDirection;

	private bool _pendingDiamondGather;

	private int _pendingDiamondFrameIndex;

	private const int DIAMOND_GATHER_PENDING_FRAMES = 36;

	private bool _splitting;

	private bool _fruitsDragFlag;

	private bool _fruitsMoveFlag;

	private bool _pendingSlide;

	private int _pendingSlideFrameIndex;

	private int _pendingSlideX;

	private int _pendingSlideY;

	public const int ICE_NONE = 0;

	public const int ICE_1 = 1;

	/// <summary>
	/// ICE_1 while frozen. A frozen tile ignores presses, and the next DestroyMe removes the ice
	/// instead of the tile.
	/// </summary>
	private int iceType;

	public const int CHAIN_NONE = 0;

	public const int CHAIN_1 = 1;

	public const int CHAIN_2 = 2;

	public const int CHAIN_3 = 3;

	public const int CHAIN_4 = 4;

	public const int CHAIN_5 = 5;

	/// <summary>
	/// One of CHAIN_NONE to CHAIN_4. CHAIN_4 is the lock, which DestroyMe leaves in place and
	/// LockKeyMoveComplete removes.
	/// </summary>
	private int chainType;

	/// <summary>
	/// Chain sprite rotation saved by EnableChainLock or EnableChain3 and restored by
	/// EnableChain2(true).
	/// </summary>
	private Quaternion origRotation;

	private UISprite chainSprite;

	private bool _trappedFill;

	private bool haveDestroyedByPower;

	private bool powerFruitsLiveOneStepFlag;

	/// <summary>
	/// Armed by DestroyMe for the engine's target egg and used up by the next EggGrow call.
	/// </summary>
	private bool _eggGrowFlag;

	/// <summary>
	/// Set by DestoryPig so InvokeCubeAttack skips the pig's gather bullet and skull.
	/// </summary>
	private bool pigDestroyFlag;
}
