// A stage's jobs from the map to its end, as a player meets them: the map and the stage popup,
// Play, the props, pause, the fail window when time runs out, and the tutorial stages.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageFlowTests : GameTest
{
	static GameCube Cube(int row, int col)
	{
		return Cubes().Single(c => c.GetCOX() == row && c.GetCOY() == col);
	}

	string Clock()
	{
		string line = Show("Game/Clock/Label");
		return line.Substring(line.IndexOf('"') + 1, 5);
	}

	// The stage clock runs on DateTime.Now from a private start time; nothing public moves it.
	static void ClockStartedSecondsAgo(double seconds)
	{
		typeof(GameEngine).GetField("_gameStartTime", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(GameEngine.GetInstance(), DateTime.Now.AddSeconds(-seconds));
	}

	[Fact]
	public void MapCentresOnTheNextStageWhoseOpenButtonShowsItsTargetUntilClosed()
	{
		StageManager.GetInstance().SetStageRecordsTo(25);
		UserManager.GetInstance().AddCorns(500); // Continue's price
		Restart();
		Do("click Title/Continue");
		Vector3 next = Scene.Find("Map/MapPanel/AAATempO/Stage25").transform.position;
		Assert.Equal((0f, 0f), (next.x, next.y));
		Assert.NotEqual(Vector3.zero, Scene.Find("Map/MapPanel/AAATempO/Stage1").transform.position);

		Do("click Map/MapPanel/AAATempO/Stage26");
		Assert.DoesNotContain("StageDesc", Show("MessageWindow"));
		Do("click Map/MapPanel/AAATempO/Stage25");
		string desc = Show("MessageWindow/StageDesc(Clone)");
		Assert.Contains("Stage \"Stage 25\"", desc);
		Assert.Contains("Target \"Target score: " + StageManager.GetInstance().FullScore + "\"", desc);
		Do("click MessageWindow/StageDesc(Clone)/windowCloseButton");
		Assert.DoesNotContain("StageDesc", Show("MessageWindow"));
		Do("click Map/MapPanel/AAATempO/Stage25");
		Do("key escape");
		Assert.DoesNotContain("StageDesc", Show("MessageWindow"));
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
	}

	[Fact]
	public void PlayBuildsTheBoardRowByRowUnderItsBannerAndClockAndWithoutLivesOffersALife()
	{
		Do("click Title/Play");
		Do("click Map/MapPanel/AAATempO/Stage1");
		Do("click MessageWindow/StageDesc(Clone)/Play");
		Assert.Contains("nextStageLabel \"1\"", Show("Game/nextStagePanel"));
		Assert.Empty(Cubes());
		var counts = new System.Collections.Generic.List<int>();
		WaitUntil(() => { counts.Add(Cubes().Length); return Settled() && GameEngine.GetInstance().GameTimePlaying(); }, 10);
		// one row of 8 cells a frame (stage 1's empty cells get no piece)
		Assert.True(counts.Distinct().Count(n => n > 0) >= 7, string.Join(",", counts.Distinct()));
		Assert.Contains("gatherNumLabel1 \"0/55\"", Show("Game/TopBanner"));
		Assert.Matches("^(05:00|04:5.)$", Clock());

		Do("click Game/Pause");
		System.Threading.Thread.Sleep(1100);
		Do("click MessageWindow/Pause(Clone)/Map");
		Assert.DoesNotContain("Pause(Clone)", Show("MessageWindow"));
		Do("click Map/MapPanel/AAATempO/Stage1");
		Do("click MessageWindow/StageDesc(Clone)/Play");
		WaitUntil(() => GameEngine.GetInstance().GameTimePlaying() && Settled(), 10);
		Assert.Matches("^(05:00|04:5.)$", Clock()); // the time spent paused is not given back to the next stage

		Do("click Game/Pause");
		Do("click MessageWindow/Pause(Clone)/Map");
		for (int i = 0; i < 5; i++) LifeManager.GetInstance().UseLife();
		Do("click Map/MapPanel/AAATempO/Stage1");
		Do("click MessageWindow/StageDesc(Clone)/Play");
		Assert.Contains("Life(Clone)", Show("MessageWindow"));
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
	}

	// The coins a prop takes, read as the player lets go (before the coin jewels it breaks bring any).
	int Paid(params string[] commands)
	{
		int before = UserManager.GetInstance().Corns;
		Player.Settle = 0;
		foreach (string command in commands) Do(command);
		Player.Settle = 0.5f;
		return before - UserManager.GetInstance().Corns;
	}

	[Fact]
	public void PropsTakeTheirCoinsAndWithoutThemOpenTheCoinStore()
	{
		PlayStage(3); // clear the mud (rows 2-4): the props break pieces above it, so they do not win it
		Do("click Game/BottomBanner/prop1Script");
		Assert.Contains("Coins(Clone)", Show("MessageWindow"));
		Do("click MessageWindow/Coins(Clone)/windowCloseButton");
		UserManager.GetInstance().AddCorns(2000);

		// hammer: armed by its button, fired at the piece the player lets go of
		GameCube hit = Cube(7, 4);
		Assert.Equal(300, Paid("click Game/BottomBanner/prop1Script", "swipe 7 4 up"));
		WaitUntil(() => hit == null, 3);
		WaitUntil(Settled, 10);

		// reshuffle: new pieces in the same cells
		GameCube[] before = Cubes();
		int[] types = before.Select(c => c.GetCubeType()).ToArray();
		Assert.Equal(300, Paid("click Game/BottomBanner/prop2Script"));
		WaitUntil(() => Settled() && !GameEngine.GetInstance().IsGameReiniting(), 30);
		Assert.NotEqual(types, before.Select(c => c.GetCubeType()).ToArray());

		// bomb: the 3x3 around the piece
		GameCube[] square = Cubes().Where(c => Math.Abs(c.GetCOX() - 7) <= 1 && Math.Abs(c.GetCOY() - 4) <= 1).ToArray();
		Assert.Equal(9, square.Length);
		Assert.Equal(500, Paid("click Game/BottomBanner/prop3Script", "swipe 7 4 up"));
		WaitUntil(() => square.All(c => c == null), 5);

		// +time: a minute more on the clock
		ClockStartedSecondsAgo(120);
		Player.Frame();
		Assert.Matches("^0(3:00|2:59)$", Clock());
		Assert.Equal(120, Paid("click Game/BottomBanner/prop4Script"));
		WaitUntil(() => Clock().StartsWith("03:5") || Clock() == "04:00", 2);

		UserManager.GetInstance().UseCorns(UserManager.GetInstance().Corns);
		Do("click Game/BottomBanner/prop3Script");
		Assert.Contains("Coins(Clone)", Show("MessageWindow"));

		// a hammer armed, then +time bought with the coins it needs: the hammer is disarmed
		Do("click MessageWindow/Coins(Clone)/windowCloseButton");
		WaitUntil(Settled, 10);
		UserManager.GetInstance().AddCorns(350);
		Assert.Equal(120, Paid("click Game/BottomBanner/prop1Script", "click Game/BottomBanner/prop4Script", "swipe 7 4 up"));
	}

	[Fact]
	public void PauseStopsTheClockRestartReplaysForCoinsAndQuitLosesTheStage()
	{
		PlayStage(2);
		ClockStartedSecondsAgo(100);
		Player.Frame();
		Do("click Game/Pause");
		string paused = Clock();
		System.Threading.Thread.Sleep(1100);
		Player.Wait(0.5f);
		Assert.Equal(paused, Clock());
		Do("click MessageWindow/Pause(Clone)/Resume");
		Assert.Equal(paused, Clock());
		Assert.DoesNotContain("Pause(Clone)", Show("MessageWindow"));

		Do("key escape");
		Assert.Contains("Pause(Clone)", Show("MessageWindow"));
		UserManager.GetInstance().AddCorns(500);
		Do("click MessageWindow/Pause(Clone)/Restart");
		WaitUntil(() => GameEngine.GetInstance().GameTimePlaying() && Settled(), 10);
		Assert.Equal(0, UserManager.GetInstance().Corns);
		Assert.Equal("Stage 2", Show("Game/Stage").Split('"')[1]);
		Assert.Matches("^(05:00|04:5.)$", Clock());

		Do("key escape");
		Do("click MessageWindow/Pause(Clone)/Quit");
		Assert.Contains("[Text-Over]", Show("Game/gameoverPanel"));
		WaitUntil(() => UIManager.GetInstance().CurrentView() == 13, 5);
		Assert.Equal(1, StageManager.HighestStage);
	}

	// Runs the stage clock past its end; the fail window opens and is given time to come in.
	void RunOutOfTime(double seconds = 400)
	{
		ClockStartedSecondsAgo(seconds);
		WaitUntil(() => Show("MessageWindow").Contains("StageFailed(Clone)"), 2);
		Do("wait 0.5");
	}

	[Fact]
	public void WhenTimeRunsOutPlayOnBuysAMinuteReplayStartsAgainAndCloseEndsOnTheTitle()
	{
		PlayStage(2);
		RunOutOfTime(301);
		UserManager.GetInstance().AddCorns(120);
		Do("click MessageWindow/StageFailed(Clone)/PlayOn");
		Assert.DoesNotContain("StageFailed", Show("MessageWindow"));
		Assert.Equal(0, UserManager.GetInstance().Corns);
		Assert.Matches("^00:(59|60)$", Clock());
		Assert.False(GameEngine.GetInstance().IsGamePause());

		RunOutOfTime();
		GameCube old = Cubes()[0];
		Do("click MessageWindow/StageFailed(Clone)/Replay");
		WaitUntil(() => GameEngine.GetInstance().GameTimePlaying() && Settled(), 10);
		Assert.True(old == null);
		Assert.Equal(2, UserManager.GetInstance().Stage);
		Assert.Matches("^(05:00|04:5.)$", Clock());

		RunOutOfTime();
		Do("click MessageWindow/StageFailed(Clone)/windowCloseButton");
		WaitUntil(() => UIManager.GetInstance().CurrentView() == 13, 5);
		Assert.Contains("Title", Show());
	}

	static int Chains(GameCube c)
	{
		return c.IsChain3() ? 3 : c.IsChain2() ? 2 : c.IsChain1() ? 1 : 0;
	}

	// Each tutorial stage's hinted moves (row, column, way), as its banners point them out.
	[Theory]
	[InlineData(1, "3 3 down", "2 1 right")]
	[InlineData(11, "5 3 right")]
	[InlineData(21, "3 3 right")]
	[InlineData(51)]
	[InlineData(61, "2 3 down")]
	[InlineData(71, "2 3 right")]
	[InlineData(91, "1 3 down")]
	[InlineData(101, "3 5 down")]
	[InlineData(151, "4 0 right", "4 0 right", "4 0 right")]
	[InlineData(201, "5 2 right", "3 2 right", "2 2 right", "5 3 down")]
	[InlineData(251, "0 2 right")]
	public void TutorialStagesDarkenAllButTheHintedMoveWhichTakesThemOn(int stage, params string[] moves)
	{
		// Only the first board is set; the pieces that fall in are random, and some refills leave a
		// later hinted line without a match (on 151 and 201). A fixed seed makes every run the same.
		UnityEngine.Random.InitState(stage);
		PlayStage(stage);
		Assert.Equal(stage == 51, Cubes().Any(c => c.IsSpreadIce()));
		foreach (string move in moves)
		{
			// the board settles before the next step darkens it
			WaitUntil(() => Settled() && Scene.Find("MessageWindow/StageTarget(Clone)") != null, 15);
			GameObject banner = Scene.Find("MessageWindow/StageTarget(Clone)");
			int[] at = move.Split(' ').Take(2).Select(int.Parse).ToArray();
			Assert.False(Cube(at[0], at[1]).Covered, move);
			Assert.True(Cubes().Count(c => c.Covered) > Cubes().Length / 2);
			// the rock on a lit cell of 11, 21 and 71 loses a chain to the hinted match
			GameCube rock = Cubes().SingleOrDefault(c => !c.Covered && Chains(c) > 0);
			Assert.Equal(stage == 11 || stage == 21 || stage == 71, rock != null);
			int chains = rock == null ? 0 : Chains(rock);
			Do("swipe " + move);
			WaitUntil(() => banner == null, 15);
			if (rock != null) Assert.True(Chains(rock) < chains);
		}
		// the last step's banner goes by itself and leaves the board lit
		WaitUntil(() => Scene.Find("MessageWindow/StageTarget(Clone)") != null, 15);
		WaitUntil(() => Scene.Find("MessageWindow/StageTarget(Clone)") == null, 15);
		Assert.DoesNotContain(Cubes(), c => c.Covered);
	}
}
