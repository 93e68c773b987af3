using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each stage mode the layouts use (src/StageData.Layouts.cs): the top banner shows the target, counts it
// as it is met, and the stage is won when it is met.
public class StageModeTests : GameTest
{
	[Fact]
	public void EveryStageLoadsANineByEightBoardInAModeThatCanBeWon()
	{
		for (int s = 1; s <= 300; s++)
		{
			StageManager.GetInstance().GotoStage(s);
			Assert.Contains(StageManager.GetInstance().StageMode, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 11, 12 });
			Assert.Equal((9, 8), (GameEngine.GetInstance().row, GameEngine.GetInstance().colum));
		}
	}

	[Theory]
	[InlineData(2, "stageScoreLabel \"2000\"", "stageScoreLabel \"2000\"")]
	[InlineData(3, "mudLabel \"0/12\"", "mudLabel \"12/12\"")]
	[InlineData(4, "mushroomLabel \"0/3\"", "mushroomLabel \"3/3\"")]
	[InlineData(5, "diamondLabel \"0/3\"", "diamondLabel \"3/3\"")]
	[InlineData(6, "rescueLabel \"0/2\"", "rescueLabel \"2/2\"")]
	[InlineData(7, "enemyLabel \"0/3\"", "enemyLabel \"3/3\"")]
	[InlineData(8, "rescueFromMudLabel \"0/2\"", "rescueFromMudLabel \"2/2\"")]
	[InlineData(9, "flowerLabel \"0/3\"", "flowerLabel \"3/3\"")]
	[InlineData(10, "pigLabel \"0/6\"", "pigLabel \"6/6\"")]
	[InlineData(31, "gatherNumLabel1 \"0/72\"", "gatherNumLabel1 \"72/72\"")]
	public void TheBannerCountsTheTargetAndMeetingItWinsTheStage(int stage, string before, string after)
	{
		PlayStage(stage);
		Player.Wait(1); // the banner slides in
		Assert.Contains(before, Show("Game/TopBanner"));
		UserManager.GetInstance().AddCorns(20000); // for the props
		for (int i = 0; StageManager.HighestStage < stage; i++)
		{
			Assert.True(i < 40, "not won: " + Show("Game/TopBanner"));
			Step(stage, i);
		}
		Assert.Contains(after, Show("Game/TopBanner"));
		if (stage == 2) Assert.True(GameTopBannerView.GetInstance()._scoreFill.fillAmount >= 1);
	}

	// One move toward the stage's target, as the player makes it: a swipe, or a prop fired at a piece.
	void Step(int stage, int i)
	{
		WaitUntil(Settled, 10); // a piece is aimed at where it rests
		int[,] b = Board();
		(int r, int c) p;
		switch (stage)
		{
		case 2: Swipe(b); break;
		case 3: Prop(3, 3, 3 + 2 * (i % 2)); break; // two bombs cover the mud, rows 2-4, columns 2-5
		case 4: Prop(1, 0, 3 * (i % 3)); break; // a piece beside each mushroom, row 0, columns 1, 4, 7
		case 5: // pieces cleared below the diamond bring it down to row 0, where it is gathered; a row is
			// left between the bomb and the diamond, which a bomb would destroy
			p = Find(b, 100);
			if (p.r >= 3) Prop(3, p.r - 3, p.c);
			else if (p.r >= 1) Prop(1, p.r - 1, p.c);
			else if (p.r < 0) Swipe(b); // the next diamond comes with the pieces a move brings
			else Player.Wait(0.5f);
			break;
		case 6: Prop(1, 4, i % 4 < 2 ? 2 : 5); break; // each trapped fruit (4,2), (4,5) is freed by its second hit
		case 7: case 9: // an enemy is hit, and a flower grows, when the piece above it goes
			p = Find(b, 13, 14, 15, 46, 47, 48);
			if (p.r >= 0) Prop(1, p.r + 1, p.c);
			else Player.Wait(0.5f);
			break;
		case 8: Prop(1, 0, i % 4 < 2 ? 1 : 6); break; // the fruits trapped in mud, (0,1) and (0,6)
		case 10: // pigs come on the board after a move
			p = Find(b, 52);
			if (p.r >= 0 && StageManager.GetInstance().PigNum == 5)
			{
				// the last pig wins the stage as it is caught: every frame is watched until it lands
				Player.Settle = 0;
				Do("click Game/BottomBanner/prop1Script");
				Do("swipe " + p.r + " " + p.c + " up");
				WaitUntil(() => StageManager.GetInstance().PigNum == 6, 5);
				Assert.True(GameEngine.GetInstance().GamePendingEnd(), "the last pig caught did not win the stage");
				Player.Settle = 0.5f;
			}
			else if (p.r >= 0) Prop(1, p.r, p.c);
			else Swipe(b);
			break;
		case 31: Prop(3, 1 + 3 * (i / 3 % 3), new[] { 1, 4, 6 }[i % 3]); break; // nine bombs cover the board
		}
	}

	// prop 1 is the hammer, 3 the bomb: armed by its button, fired when the piece is let go.
	void Prop(int prop, int r, int c)
	{
		Do("click Game/BottomBanner/prop" + prop + "Script");
		Do("swipe " + r + " " + c + " up");
		Player.Wait(1);
	}

	// A swipe that makes a line of three on the board as shown, or a wait when none is seen.
	void Swipe(int[,] b)
	{
		for (int r = 0; r < 9; r++)
			for (int c = 0; c < 8; c++)
				foreach ((int dr, int dc, string d) in new[] { (0, 1, "right"), (1, 0, "up") })
					if (r + dr < 9 && c + dc < 8 && MakesLine(b, r, c, r + dr, c + dc))
					{
						Do("swipe " + r + " " + c + " " + d);
						Player.Wait(1);
						return;
					}
		Player.Wait(0.5f);
	}

	static bool MakesLine(int[,] b, int r, int c, int r2, int c2)
	{
		int t = b[r, c], t2 = b[r2, c2];
		if (t < 1 || t > 6 || t2 < 1 || t2 > 6 || t == t2) return false;
		b[r, c] = t2; b[r2, c2] = t;
		bool ok = Line(b, r, c) || Line(b, r2, c2);
		b[r, c] = t; b[r2, c2] = t2;
		return ok;
	}

	static bool Line(int[,] b, int r, int c)
	{
		int across = 1, down = 1;
		for (int j = c - 1; j >= 0 && b[r, j] == b[r, c]; j--) across++;
		for (int j = c + 1; j < 8 && b[r, j] == b[r, c]; j++) across++;
		for (int i = r - 1; i >= 0 && b[i, c] == b[r, c]; i--) down++;
		for (int i = r + 1; i < 9 && b[i, c] == b[r, c]; i++) down++;
		return across >= 3 || down >= 3;
	}

	static (int r, int c) Find(int[,] b, params int[] types)
	{
		for (int r = 0; r < 9; r++)
			for (int c = 0; c < 8; c++)
				if (types.Contains(b[r, c])) return (r, c);
		return (-1, -1);
	}

	// The board as the host prints it (top row first), indexed [row from the bottom, column]; -1 where no piece is.
	int[,] Board()
	{
		StringWriter output = new StringWriter();
		Assert.True(Player.Run("board", output));
		string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		int[,] b = new int[9, 8];
		for (int r = 0; r < 9; r++)
		{
			string[] cells = lines[lines.Length - 1 - r].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			for (int c = 0; c < 8; c++) b[r, c] = cells[c] == "." ? -1 : int.Parse(cells[c]);
		}
		return b;
	}
}
