// Board play through the scene the host builds: swipes, matches, falls and cascades, swap-back,
// refusals, the idle hint, the reshuffle, the win and lose words, a cleared stage, a white mine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
	static GameEngine Engine { get { return GameEngine.GetInstance(); } }

	static GameCube PieceAt(int row, int col)
	{
		return Cubes().FirstOrDefault(p => p.GetCOX() == row && p.GetCOY() == col);
	}

	static bool Busy()
	{
		GameEngine e = Engine;
		return e.DestroyingCubes || e.IsGameReiniting() || e.IsViewWindowMoving() || e.WhiteJewelsFlying || e.HaveGatherBulletFlying()
			|| Cubes().Any(p => p.IsMoving() || p.IsFalling() || p.IsDestroying());
	}

	// Runs frames until nothing on the board has moved for 40 frames (or the stage is ending).
	void WaitStill(bool orEnd = false)
	{
		int still = 0;
		WaitUntil(() => { still = Busy() ? 0 : still + 1; return still >= 40 || orEnd && Engine.GamePendingEnd(); });
	}

	// Opens the stage from the map (unlocked through the saved records first) and waits for its board.
	void PlayStage(int stage, string titleButton = "Play")
	{
		if (stage > 1)
		{
			StageManager.SetStageLocked(stage, false);
			Restart();
		}
		Do("click Title/" + titleButton);
		Do("click Map/MapPanel/AAATempO/Stage" + stage);
		Do("click MessageWindow/StageDesc(Clone)/Play");
		WaitUntil(() => Engine.GameTimePlaying() && Cubes().Length > 0);
		WaitStill();
	}

	// The board's plain piece types (1-6), -1 for other pieces and, with free, for pieces that can't move.
	static int[,] Types(bool free = true)
	{
		int[,] t = new int[Engine.row, Engine.colum];
		foreach (GameCube p in Cubes())
		{
			bool plain = p.GetCubeType() >= 1 && p.GetCubeType() <= 6 && !p.IsPowerCube() && !(free && (p.Covered || p.IsChained() || p.Trapped));
			if (p.GetCOX() >= 0 && p.GetCOX() < Engine.row && p.GetCOY() >= 0 && p.GetCOY() < Engine.colum)
				t[p.GetCOX(), p.GetCOY()] = plain ? p.GetCubeType() : -1;
		}
		return t;
	}

	static bool InLine(int[,] t, int r, int c)
	{
		int v = t[r, c];
		if (v <= 0) return false;
		Func<int, int, int> at = (x, y) => x >= 0 && y >= 0 && x < t.GetLength(0) && y < t.GetLength(1) ? t[x, y] : 0;
		int h = 1, w = 1;
		for (int i = 1; at(r, c - i) == v; i++) h++;
		for (int i = 1; at(r, c + i) == v; i++) h++;
		for (int i = 1; at(r - i, c) == v; i++) w++;
		for (int i = 1; at(r + i, c) == v; i++) w++;
		return h >= 3 || w >= 3;
	}

	static bool AnyLine(int[,] t)
	{
		for (int r = 0; r < t.GetLength(0); r++)
			for (int c = 0; c < t.GetLength(1); c++)
				if (InLine(t, r, c)) return true;
		return false;
	}

	// A swipe of two plain pieces ("ROW COL up|right") that makes a line, or that makes none.
	static string FindSwipe(bool match)
	{
		int[,] t = Types();
		for (int r = 0; r < t.GetLength(0); r++)
			for (int c = 0; c < t.GetLength(1); c++)
				foreach (string dir in new[] { "up", "right" })
				{
					int r2 = dir == "up" ? r + 1 : r, c2 = dir == "right" ? c + 1 : c;
					if (r2 >= t.GetLength(0) || c2 >= t.GetLength(1) || t[r, c] <= 0 || t[r2, c2] <= 0 || t[r, c] == t[r2, c2]) continue;
					if (MakesLine(t, r, c, r2, c2) == match) return "swipe " + r + " " + c + " " + dir;
				}
		return null;
	}

	static bool MakesLine(int[,] t, int r, int c, int r2, int c2)
	{
		int a = t[r, c];
		t[r, c] = t[r2, c2];
		t[r2, c2] = a;
		bool line = InLine(t, r, c) || InLine(t, r2, c2);
		t[r2, c2] = t[r, c];
		t[r, c] = a;
		return line;
	}

	// Whether the piece is seen to move in the frames after the swipe.
	bool MovesOnSwipe(GameCube piece, string swipe)
	{
		int row = piece.GetCOX(), col = piece.GetCOY();
		Player.Settle = 0;
		Do(swipe);
		bool moved = false;
		for (int i = 0; i < 30; i++)
		{
			Player.Frame();
			moved |= piece.IsMoving() || piece.GetCOX() != row || piece.GetCOY() != col;
		}
		Player.Settle = 0.5f;
		return moved;
	}

	string ScoreLabel()
	{
		return Show("Game/GameScore-Label").Trim();
	}

	[Fact]
	public void MatchingSwipeClearsTheLineThePiecesFallTheCascadeFollowsAndScoresCount()
	{
		// Stage 1's pieces are fixed: (3,3) down to (2,3) lines up three 3s in row 2 at columns 2-4;
		// the pieces above fall (a wall over (2,2) keeps it empty) and line up three 4s in row 3.
		PlayStage(1);
		GameCube[] line = { PieceAt(2, 2), PieceAt(3, 3), PieceAt(2, 4) };
		GameCube[] cascade = { PieceAt(4, 4), PieceAt(3, 5), PieceAt(3, 6) };
		Assert.All(line, p => Assert.Equal(3, p.GetCubeType()));
		Assert.All(cascade, p => Assert.Equal(4, p.GetCubeType()));
		GameCube above = PieceAt(3, 4);
		int pieces = Cubes().Length;

		Do("swipe 3 3 down");
		WaitStill();

		Assert.All(line.Concat(cascade), p => Assert.True(p == null, "a piece of a line is still on the board"));
		Assert.Equal(2, above.GetCOX());
		Assert.Null(PieceAt(2, 2));
		Assert.Equal(pieces - 1, Cubes().Length);
		Assert.False(AnyLine(Types(false)));
		int score = GameView.GetInstance().Score;
		Assert.True(score >= 6 * 100, "score " + score);
		WaitUntil(() => ScoreLabel() == "GameScore-Label \"" + score + "\"", 5);

		// The tutorial's move into the empty cell, then a second match soon after the first: a combo.
		Do("swipe 2 1 right");
		WaitStill();
		Do(FindSwipe(true));
		WaitStill();
		Assert.Contains("\"Combo 1\"", Show("Game/Combo"));
	}

	[Fact]
	public void SwipeThatMatchesNothingSwapsBack()
	{
		PlayStage(2);
		string swipe = FindSwipe(false);
		string[] w = swipe.Split(' ');
		GameCube piece = PieceAt(int.Parse(w[1]), int.Parse(w[2]));
		int[,] before = Types();
		int moves = StageManager.GetInstance().StageMoves;

		Assert.True(MovesOnSwipe(piece, swipe));
		WaitStill();

		Assert.Equal(before, Types());
		Assert.Equal(int.Parse(w[1]), piece.GetCOX());
		Assert.Equal(int.Parse(w[2]), piece.GetCOY());
		Assert.Equal(0, GameView.GetInstance().Score);
		Assert.Equal(moves, StageManager.GetInstance().StageMoves);
	}

	[Fact]
	public void CoveredChainedAndMudTrappedPiecesRefuseASwipe()
	{
		// Stage 8: fruits held in mud at (0,1) and (0,6); a free piece beside them moves.
		PlayStage(8);
		GameCube trapped = PieceAt(0, 1);
		Assert.True(trapped.Trapped);
		Assert.False(MovesOnSwipe(trapped, "swipe 0 1 up"));
		Assert.True(MovesOnSwipe(PieceAt(0, 3), "swipe 0 3 up"));

		// Stage 91's tutorial leaves only the key (1,3) and its lock (0,3) uncovered; the lock is chained.
		StageManager.HighestStage = 90;
		UserManager.GetInstance().AddCorns(500);
		PlayStage(91, "Continue");
		GameCube locked = PieceAt(0, 3);
		Assert.True(locked.IsChained() && !locked.Covered);
		Assert.False(MovesOnSwipe(locked, "swipe 0 3 up"));
		GameCube covered = PieceAt(2, 3);
		Assert.True(covered.Covered);
		Assert.False(MovesOnSwipe(covered, "swipe 2 3 down"));
	}

	[Fact]
	public void AfterAWhileWithoutAMoveAHintShows()
	{
		PlayStage(2);
		Func<GameCube[]> hinted = () => Cubes().Where(p => p.transform.Find("tile(Clone)") != null).ToArray();
		Assert.Empty(hinted());
		// The hint waits 4 s of wall clock since the last match (GameEngine.lastMatchTime, private).
		typeof(GameEngine).GetField("lastMatchTime", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(Engine, DateTime.Now.AddSeconds(-5));
		Player.Wait(0.1f);

		GameCube hint = Assert.Single(hinted());
		int[,] t = Types();
		int r = hint.GetCOX(), c = hint.GetCOY();
		Assert.True(new[] { new[] { r + 1, c }, new[] { r - 1, c }, new[] { r, c + 1 }, new[] { r, c - 1 } }
			.Any(n => n[0] >= 0 && n[1] >= 0 && n[0] < t.GetLength(0) && n[1] < t.GetLength(1) && t[n[0], n[1]] > 0 && MakesLine(t, r, c, n[0], n[1])),
			"the hinted piece makes no line");
	}

	[Fact]
	public void BoardWithNoMoveLeftIsReshuffled()
	{
		PlayStage(2);
		// No player can bring this about on purpose: the pieces are set through the game's own API
		// to a pattern with no move, then a swipe that matches nothing lets the board settle.
		foreach (GameCube p in Cubes())
		{
			int type = 1 + (p.GetCOY() + 2 * p.GetCOX()) % 4;
			p.SetCubeType(type);
			Engine.NotifyCubeTypeChanged(p.GetCOX(), p.GetCOY(), type, p);
		}
		int[,] pattern = Types();
		Assert.Null(FindSwipe(true));

		Do(FindSwipe(false));
		WaitStill();

		Assert.NotEqual(pattern, Types());
		Assert.NotNull(FindSwipe(true));
	}

	[Fact]
	public void LoseWordsShowAndGo()
	{
		PlayStage(1);
		Do("click Game/Pause");
		Do("click MessageWindow/Pause(Clone)/Quit");
		string shown = Show("Game/gameoverPanel");
		Assert.Contains("[Text-Game]", shown);
		Assert.Contains("[Text-Over]", shown);
		Player.Wait(2.5f);
		Assert.Equal(0, Scene.Find("Game/gameoverPanel").transform.childCount);
	}

	[Fact]
	public void ClearedStageUnlocksTheNextPaysTheSecondsLeftAndStartsTheNext()
	{
		PlayStage(2);
		Player.Settle = 0; // every frame after a swipe is watched, so the win is seen while it is pending
		for (int i = 0; i < 40 && !Engine.GamePendingEnd(); i++)
		{
			Do(FindSwipe(true));
			WaitStill(true);
		}
		Player.Settle = 0.5f;
		Assert.True(Engine.GamePendingEnd(), "stage 2 not won");
		int secondsLeft = (int)TimeSpan.Parse("00:" + Show("Game/Clock/Label").Split('"')[1]).TotalSeconds;

		// the win words wait for the last cascade to come to rest
		WaitUntil(() => Show("Game/gameoverPanel").Contains("[Text-Win]"), 15);
		Assert.Contains("[Text-You]", Show("Game/gameoverPanel"));
		Assert.False(StageManager.StageLocked(3));
		Assert.Equal(2, StageManager.HighestStage);

		GameCube first = Cubes()[0];
		float y = first.transform.localPosition.y;
		WaitUntil(() => first == null || first.transform.localPosition.y < y - 80, 5);
		// a prop used while the pieces fall away changes nothing about the next stage
		UserManager.GetInstance().AddCorns(300);
		Do("click Game/BottomBanner/prop1Script");
		Do("swipe 4 4 up");
		int coins = UserManager.GetInstance().Corns;

		WaitUntil(() => UserManager.GetInstance().Stage == 3, 30);
		Assert.InRange(UserManager.GetInstance().Corns - coins, secondsLeft - 1, secondsLeft + 1);
		WaitUntil(() => Engine.GameTimePlaying() && Cubes().Length > 0);
		Assert.Contains("\"Stage 3\"", Show("Game/Stage"));
		Assert.Equal(StageManager.STAGE_MODE_MUD_CLEAR, StageManager.GetInstance().StageMode);
		Player.Wait(3);
		Assert.False(Engine.GamePendingEnd());
		Assert.True(StageManager.StageLocked(4));
	}

	[Fact]
	public void WhiteMineHitThreeTimesSendsItsJewelsAndTheBoardGoesOn()
	{
		// Only stage 151's tutorial holds a white mine (codes 80-82), so a piece of a running stage is
		// made one through the game's API and hit by power as a line or bomb hits it.
		PlayStage(2);
		GameCube mine = PieceAt(4, 4);
		mine.EnableWhiteMine1();
		Engine.NotifyCubeTypeChanged(4, 4, 80, mine);
		for (int hit = 0; hit < 3; hit++)
		{
			mine.HaveDestroyedByPower = false;
			Engine.DestroyCubeByPower(4, 4);
		}
		Assert.Equal(80, mine.GetCubeType());
		Assert.True(Engine.WhiteJewelsFlying);
		Transform panel = Engine.GamePanel.transform;
		Func<int> flying = () => Enumerable.Range(0, panel.childCount).Count(i => panel.GetChild(i).GetComponent<WhiteJewelsFlyingScript>() != null);
		Assert.Equal(3, flying());

		WaitStill();
		Assert.False(Engine.WhiteJewelsFlying);
		Assert.Equal(0, flying());
		Assert.Contains(Cubes(), p => p.GetCubeType() == 6);

		Do(FindSwipe(true));
		WaitStill();
		Assert.True(GameView.GetInstance().Score > 0);
	}
}
