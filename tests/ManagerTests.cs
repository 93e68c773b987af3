// The core managers' jobs as a player meets them: screens, settings, coins, saved progress, strings.
using System.Linq;
using UnityEngine;
using Xunit;

public class ManagerTests : GameTest
{
	// The screens in sight (the background and the popup layer left out).
	string[] Screens()
	{
		return Show().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l != "" && !l.StartsWith(" ") && l != "Background" && l != "MessageWindow").ToArray();
	}

	// The text of the label at a path, as show prints it.
	string Text(string path)
	{
		string line = Show(path).Split('\n')[0];
		return line.Substring(line.IndexOf('"') + 1, line.LastIndexOf('"') - line.IndexOf('"') - 1);
	}

	void PlayStage(int stage)
	{
		Do("click Map/MapPanel/AAATempO/Stage" + stage);
		Do("click MessageWindow/StageDesc(Clone)/Play");
		WaitUntil(() => GameEngine.GetInstance().GameTimePlaying() && Player.Run("board", System.IO.TextWriter.Null));
		Do("wait 2");
	}

	[Fact]
	public void ScreensSwitchBetweenTitleAboutBoostMapAndBoard()
	{
		Assert.Equal(new[] { "Title" }, Screens());
		Do("click Title/About");
		Assert.Equal(4, UIManager.GetInstance().CurrentView());
		Assert.Equal(new[] { "About" }, Screens());
		Do("click About/Back");
		Assert.Equal(13, UIManager.GetInstance().CurrentView());
		Assert.Equal(new[] { "Title" }, Screens());
		Do("click Title/Boost");
		Assert.Equal(6, UIManager.GetInstance().CurrentView());
		Assert.Equal(new[] { "Boost" }, Screens());
		Do("click Boost/Back");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Equal(new[] { "Map" }, Screens());
		PlayStage(1);
		Assert.Equal(2, UIManager.GetInstance().CurrentView());
		Assert.Equal(new[] { "Game" }, Screens());
		Assert.Equal("Stage 1", Text("Game/Stage"));
		Do("click Game/Pause");
		Do("click MessageWindow/Pause(Clone)/Map");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Equal(new[] { "Map" }, Screens());
	}

	// The clips the player heard: each audio source's last Play, if it was not silent.
	static string[] Heard(bool silentToo = false)
	{
		return GameObject.Find("Camera").GetComponents(typeof(AudioSource)).OfType<AudioSource>()
			.Where(s => s.isPlaying && (silentToo || s.volume > 0)).Select(s => s.playedClip.name).ToArray();
	}

	[Fact]
	public void MusicAndSoundSwitchedOffStayOffAfterRestart()
	{
		Do("click Title/Setting");
		Do("click MessageWindow/Setting(Clone)/Music");
		Do("click MessageWindow/Setting(Clone)/Sound");
		Do("click MessageWindow/Setting(Clone)/windowCloseButton");

		Restart();
		Do("click Title/Setting");
		Assert.Contains("Music [SettingCheckBg2]", Show("MessageWindow/Setting(Clone)/Music"));
		Assert.Contains("Sound [SettingCheckBg2]", Show("MessageWindow/Setting(Clone)/Sound"));
		Do("click MessageWindow/Setting(Clone)/windowCloseButton");
		// A stage left from the pause menu ends on the title with its music started, silent.
		Do("click Title/Play");
		PlayStage(1);
		Do("click Game/Pause");
		Do("click MessageWindow/Pause(Clone)/Quit");
		WaitUntil(() => UIManager.GetInstance().CurrentView() == 13, 5);
		Assert.Equal(new[] { "bgm3" }, Heard(true));
		Assert.Empty(Heard());

		// Switched on again, the music is heard and the buttons click.
		Do("click Title/Setting");
		Do("click MessageWindow/Setting(Clone)/Music");
		Do("click MessageWindow/Setting(Clone)/Sound");
		Do("click MessageWindow/Setting(Clone)/windowCloseButton");
		Assert.Equal(new[] { "bgm3", "click" }, Heard().OrderBy(n => n));
	}

	[Fact]
	public void CoinsCountFollowsEveryGainAndSpend()
	{
		GoogleIAB.testPurchaseSucceeds("gqs_2000coins");
		Do("click Title/Play");
		Assert.Equal("2000", Text("Map/Coins"));
		PlayStage(1);
		Assert.Equal("2000", Text("Game/TopBanner/coinsBulletTargetObj"));
		// The tutorial move lines up three coin jewels (type 3): each flies to the count, a coin each.
		Do("swipe 3 3 down");
		WaitUntil(() => int.Parse(Text("Game/TopBanner/coinsBulletTargetObj")) >= 2003, 5);
		WaitUntil(Settled, 10);
		Player.Wait(2); // the coins of any cascade arrive too
		int corns = UserManager.GetInstance().Corns;
		Do("click Game/BottomBanner/prop4Script");
		Assert.Equal((corns - GameBottomViewBanner.PROP_COINS_4).ToString(), Text("Game/TopBanner/coinsBulletTargetObj"));
		Do("click Game/Pause");
		Do("click MessageWindow/Pause(Clone)/Map");
		Assert.Equal((corns - GameBottomViewBanner.PROP_COINS_4).ToString(), Text("Map/Coins"));
	}

	[Fact]
	public void ProgressSurvivesRestart()
	{
		GoogleIAB.testPurchaseSucceeds("gqs_2000coins");
		GoogleIAB.testPurchaseSucceeds("gqs_2min");
		GoogleIAB.testPurchaseSucceeds("gqs_5min");
		Do("click Title/Play");

		// Stage 1 won: winning it by swaps takes minutes, so the test raises the victory the engine
		// raises when the target is met.
		PlayStage(1);
		GameView.GetInstance().StageVictory();
		Do("click Game/Pause");
		Do("click MessageWindow/Pause(Clone)/Map");
		Do("click Map/MapPanel/AAATempO/Stage2");

		Restart();
		Assert.Equal(1, StageManager.HighestStage);
		Assert.Equal(2, UserManager.GetInstance().Stage);
		Do("click Title/Continue");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Equal("1500", Text("Map/Coins"));
		Assert.Contains("stageBg [StageOn]", Show("Map/MapPanel/AAATempO/Stage2"));
		Assert.DoesNotContain("stageBg", Show("Map/MapPanel/AAATempO/Stage3"));
		// Stage 2's 300 seconds, with the bought 2 and 5 minutes.
		PlayStage(2);
		Assert.Equal("Stage 2", Text("Game/Stage"));
		Assert.Matches("^(12:00|11:5.)$", Text("Game/Clock/Label"));
	}

	[Fact]
	public void ComboLabelAndTipsReadTheirStrings()
	{
		Do("click Title/Play");
		PlayStage(1);
		Assert.Equal("Combo 0", Text("Game/Combo/ComboLabel"));
		string[] tips = Enumerable.Range(60, 29).Select(i => LangManager.GetInstance().GetString(i).Trim()).ToArray();
		WaitUntil(() => Text("Game/Tip") != "", 60);
		Assert.Contains(Text("Game/Tip"), tips);
	}
}
