// The outside services as the game meets them: billing (unpaid unless the test pays), ads,
// analytics, Facebook and Game Center (never signed in). Their stand-ins log to standard error.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts on the title of a game that GameTest launched on its own data folder. PlayStage
/// here has the same signature as GameTest.PlayStage and hides it, so these tests use the shorter
/// version below.
/// </summary>
public class ServiceTests : GameTest
{
	/// <summary>What the game logged to standard error while the action ran.</summary>
	internal static string Logged(Action action)
	{
		// The finally restores the saved writer even when the action throws, such as a failed
		// Assert inside it, so later output goes to standard error again and the exception still
		// reaches the test.
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try { action(); }
		finally { Console.SetError(error); }
		// The writer is new on each call, so the text holds only what was written while the action
		// ran.
		return log.ToString();
	}

	/// <summary>From the map: opens the stage and plays it until the clock runs.</summary>
	protected void PlayStage(int stage)
	{
		// The caller must already be on the map with the stage unlocked. The wait below is only
		// for the clock to run, not for the board to settle.
		Do("click Map/MapPanel/AAATempO/Stage" + stage);
		Do("click MessageWindow/StageDesc(Clone)/Play");
		WaitUntil(() => GameEngine.GetInstance().GameTimePlaying(), 10);
	}

	/// <summary>Pause, Quit: the stage is lost and the game goes back to the title.</summary>
	protected void QuitStage()
	{
		Do("click Game/Pause");
		Do("click MessageWindow/Pause(Clone)/Quit");
		// Waiting here for the title view means a Logged(QuitStage) call also captures what is
		// logged on the way back, such as an interstitial request.
		WaitUntil(() => UIManager.GetInstance().CurrentView() == 13, 10);
	}

	[Fact]
	public void RemovingAdsStaysRefusedUntilPaidThenAdsStayOffForGood()
	{
		Do("click Title/Setting");
		// No purchase has been paid yet, so billing refuses it and a warning popup opens over the
		// settings window. That popup must be dismissed before the window can close.
		Do("click MessageWindow/Setting(Clone)/RemoveAd");
		Assert.Contains("Purchase failed", Show("MessageWindow/Warning(Clone)"));
		Assert.False(UserManager.GetInstance().AdDisabled);
		Do("click MessageWindow/Warning(Clone)/OK");
		Do("click MessageWindow/Setting(Clone)/windowCloseButton");
		Do("click Title/Play");
		PlayStage(1);
		Assert.Contains("AdNetwork: interstitial requested", Logged(QuitStage));

		// Paying completes the purchase that was left pending, and the warning popup then reports
		// success.
		GoogleIAB.testPurchaseSucceeds("gqs_removead");
		Assert.Contains("Purchase succeed", Show("MessageWindow/Warning(Clone)"));
		// After Restart the game reads its data folder again, so the checks below show that the ad
		// removal was saved.
		Restart();
		Assert.False(AdBannerManager.WillDisplayAD());
		Do("click Title/Play");
		PlayStage(1);
		string log = Logged(QuitStage);
		Assert.Contains("Umeng.GA.FailLevel", log);
		Assert.DoesNotContain("AdNetwork: interstitial", log);
	}

	[Fact]
	public void ClearedAndFailedStagesAreReported()
	{
		// Stage 2 (reach the score) opened as if stage 1 were played.
		StageManager.SetStageLocked(2, false);
		// Restarting after the unlock lets the map built at startup show stage 2 as open.
		Restart();
		Do("click Title/Play");
		PlayStage(2);
		string log = Logged(() =>
		{
			// Each pass makes at most one swipe. When the printed board has no match, a second of
			// frames lets falls and refills finish before it is read again.
			for (int moves = 0; StageManager.HighestStage < 2; moves++)
			{
				Assert.True(moves < 60, "stage 2 not cleared");
				string swap = FindMatch();
				if (swap == null) Player.Wait(1);
				else Do("swipe " + swap);
			}
			// The clear ends by playing the next stage; it is lost from the pause menu.
			WaitUntil(() => UserManager.GetInstance().Stage == 3 && GameEngine.GetInstance().GameTimePlaying());
			// Quitting the stage the clear moved on to loses stage 3, which produces the FailLevel
			// line checked below.
			QuitStage();
		});
		Assert.Contains("FirebaseAnalytics.LogEvent level_finish stage=2", log);
		Assert.Contains("DataServer: user upload highestStage=2", log);
		Assert.Contains("Umeng.GA.FinishLevel Level 2", log);
		Assert.Contains("Umeng.GA.FailLevel Level 3", log);
	}

	// A swipe (row col direction) that lines up three of a kind on the board as printed, or null.
	string FindMatch()
	{
		StringWriter output = new StringWriter();
		// The board is read from the game's own printout. Rows are reversed so that "up" (row + 1)
		// moves to the line printed above, and "." marks a cell without a piece.
		if (!Player.Run("board", output)) return null;
		string[][] b = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Reverse()
			.Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
		for (int r = 0; r < b.Length; r++)
			for (int c = 0; c < b[r].Length; c++)
				foreach ((int dr, int dc, string way) in new[] { (1, 0, "up"), (0, 1, "right") })
				{
					int r2 = r + dr, c2 = c + dc;
					// A pair holding the same value is skipped, because swapping it changes
					// nothing.
					if (r2 >= b.Length || c2 >= b[r].Length || b[r][c] == "." || b[r2][c2] == "." || b[r][c] == b[r2][c2]) continue;
					(b[r][c], b[r2][c2]) = (b[r2][c2], b[r][c]);
					bool match = Three(b, r, c) || Three(b, r2, c2);
					(b[r][c], b[r2][c2]) = (b[r2][c2], b[r][c]);
					if (match) return r + " " + c + " " + way;
				}
		return null;
	}

	/// <summary>
	/// Counts the run of equal strings through (r,c) across and down; either run reaching 3 counts
	/// as a line.
	/// </summary>
	static bool Three(string[][] b, int r, int c)
	{
		int across = 1, down = 1;
		for (int i = c - 1; i >= 0 && b[r][i] == b[r][c]; i--) across++;
		for (int i = c + 1; i < b[r].Length && b[r][i] == b[r][c]; i++) across++;
		for (int i = r - 1; i >= 0 && b[i][c] == b[r][c]; i--) down++;
		for (int i = r + 1; i < b.Length && b[i][c] == b[r][c]; i++) down++;
		return across >= 3 || down >= 3;
	}

	[Fact]
	public void FacebookLoginAndSharesEndSignedOutWithNothingGranted()
	{
		// One life spent (as Replay or Home after a lost stage), so a granted daily life would show.
		LifeManager.GetInstance().UseLife();
		Do("click Title/DailyShare");
		Assert.Contains("Facebook: share requested", Logged(() => Do("click MessageWindow/DailyShare(Clone)/Share")));
		// Lives are checked right after the share to show that sharing granted no daily life.
		Assert.Equal(4, LifeManager.GetInstance().CurrentLives);
		Assert.True(ShareManager.GetInstance().IsShareReady);
		Assert.StartsWith("DailyShare(Clone)", Show("MessageWindow/DailyShare(Clone)"));
		Do("click MessageWindow/DailyShare(Clone)/windowCloseButton");

		Do("click Title/Play");
		Do("click Map/MapPanel/AAATempO/Stage1");
		string log = Logged(() =>
		{
			Do("click Map/Facebook");
			Do("click MessageWindow/Message(Clone)/OK");
			Do("click Map/Facebook/Share-Button");
		});
		// The login is refused, yet the share is still requested while signed out.
		Assert.Contains("Facebook: login requested, refused", log);
		Assert.Contains("Facebook: share requested", log);
		Assert.Contains("Login-Button", Show("Map/Facebook"));
		Assert.False(UserRewardManager.GetInstance().FacebookLoginRewarded);
		Assert.False(ShareManager.GetInstance().IsFreeContinue);
		Assert.Equal(0, UserManager.GetInstance().Corns);
	}

	[Fact]
	public void LeaderboardsShowNothingSignedOut()
	{
		Do("click Title/LocalScores");
		// An empty grid means no score rows were added.
		Assert.Equal(0, Scene.Find("Title/Scores/grid").transform.childCount);
		string log = Logged(() => Do("click Title/GameCenter"));
		Assert.Contains("GameCenter: sign-in requested, refused", log);
		Assert.DoesNotContain("GameCenter: leaderboard", log);

		Do("click Title/Play");
		Do("click Map/MapPanel/AAATempO/Stage1");
		Assert.Contains("Login-Button", Show("Map/Facebook"));
		Assert.Equal(0, Scene.Find("Map/Facebook/grid").transform.childCount);
		Do("click MessageWindow/StageDesc(Clone)/windowCloseButton");
		Assert.False(Scene.Find("Map/Facebook").activeSelf);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void CoinStoreOpensFromEachButtonAndGrantsOnlyWhatIsPaid()
	{
		Do("click Title/Store");
		Do("click MessageWindow/Coins(Clone)/windowCloseButton");
		Assert.DoesNotContain("Coins(Clone)", Show("MessageWindow"));
		Do("click Title/Play");
		Do("click Map/AddCoins");
		Do("click MessageWindow/Coins(Clone)/windowCloseButton");
		Do("click Map/BuyLife");
		Do("click MessageWindow/Life(Clone)/Coins");
		Assert.DoesNotContain("Life(Clone)", Show("MessageWindow"));
		Assert.Contains("Coins(Clone)", Show("MessageWindow"));

		string store = Show("MessageWindow/Coins(Clone)");
		// Each name of the purchase enum must appear in the store's printout and also work as a
		// button path under the store window.
		foreach (string buy in Enum.GetNames(typeof(PurchaseCoinsButtonFruitSplash.PurchaseType)))
		{
			Assert.Contains(buy, store);
			string log = Logged(() => Do("click MessageWindow/Coins(Clone)/" + buy));
			Assert.Contains("GoogleIAB.purchaseProduct gqs_", log);
			Assert.Contains("Purchase failed", Show("MessageWindow/Warning(Clone)"));
			Do("click MessageWindow/Warning(Clone)/OK");
		}
		UserManager user = UserManager.GetInstance();
		Assert.Equal(0, user.Corns);
		Assert.False(user.Plus2Min || user.Plus5Min || user.AdDisabled);
		Assert.Empty(EngineLoop.Errors);

		foreach (string sku in new[] { "gqs_2000coins", "gqs_2min", "gqs_5min", "gqs_removead" })
			GoogleIAB.testPurchaseSucceeds(sku);
		// The purchases are paid only after the refused round, and the game is restarted before
		// the granted coins and flags are checked.
		Restart();
		Do("click Title/Play");
		Assert.Contains("Coins \"2000\"", Show("Map"));
		Assert.True(user.Plus2Min && user.Plus5Min && user.AdDisabled);
	}
}
