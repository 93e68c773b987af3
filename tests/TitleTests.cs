using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	// Progress and coins as the game stores them, then a restart so the title reads them.
	void SavedProgress(int highestStage, int corns)
	{
		PlayerPrefs.SetInt("HighestStageRecord", highestStage);
		PlayerPrefs.SetInt("StageLockRecord2", 0);
		PlayerPrefs.SetInt("CornsRecord", corns);
		PlayerPrefs.Save();
		Restart();
	}

	[Fact]
	public void NewGameAsksTwiceBeforeWipingProgress()
	{
		SavedProgress(3, 0);
		Do("click Title/Play");
		Assert.Contains("This will lost your record, go on?", Show("MessageWindow"));
		Do("click MessageWindow/Message(Clone)/NO");
		Assert.Equal(3, StageManager.HighestStage);
		Assert.Equal(13, UIManager.GetInstance().CurrentView());

		Do("click Title/Play");
		Do("click MessageWindow/Message(Clone)/OK");
		Assert.Contains("You will start from level 1, are your sure?", Show("MessageWindow"));
		Assert.Equal(3, StageManager.HighestStage);
		Do("click MessageWindow/Message(Clone)/OK");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Equal(0, StageManager.HighestStage);
		Assert.DoesNotContain("stageBg", Show("Map/MapPanel/AAATempO/Stage2"));
		Assert.DoesNotContain("Message(Clone)", Show("MessageWindow"));
	}

	[Fact]
	public void ContinueCostsCoinsUnlessFreeAndOffersTheStoreWhenShort()
	{
		SavedProgress(3, 600);
		Do("click Title/Continue");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Contains("Coins \"100\"", Show("Map/Coins"));

		Restart();
		Do("click Title/Continue");
		Assert.Equal(13, UIManager.GetInstance().CurrentView());
		Assert.Contains("Coins(Clone)", Show("MessageWindow"));
		Do("click MessageWindow/Coins(Clone)/windowCloseButton");
		Assert.DoesNotContain("Coins(Clone)", Show("MessageWindow"));

		ShareManager.GetInstance().StartFreeContinue();
		Do("click Title/Continue");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Equal(100, UserManager.GetInstance().Corns);
		InCulture("th-TH", () =>
		{
			Restart(); // the free continue outlasts a restart, also when the phone's language changed meanwhile
			Do("click Title/Continue");
			Assert.Equal(1, UIManager.GetInstance().CurrentView());
		});
		Assert.Equal(100, UserManager.GetInstance().Corns);
	}

	// Runs the steps with the phone set to another language (its own calendar too), then sets it back.
	void InCulture(string name, Action steps)
	{
		CultureInfo culture = CultureInfo.CurrentCulture, uiCulture = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(name);
		try { steps(); }
		finally { CultureInfo.CurrentCulture = culture; CultureInfo.CurrentUICulture = uiCulture; }
	}

	[Fact]
	public void AboutOpensAndGoesBackByButtonAndBackKey()
	{
		Do("click Title/About");
		Assert.Equal(4, UIManager.GetInstance().CurrentView());
		Assert.Contains("Credits", Show("About"));
		Do("click About/Back");
		Assert.Equal(13, UIManager.GetInstance().CurrentView());
		Do("click Title/About");
		Do("key escape");
		Assert.Equal(13, UIManager.GetInstance().CurrentView());
		Assert.Contains("Play", Show("Title"));
	}

	[Fact]
	public void BoostScreenTogglesItsBoostsAndShowsTheTotal()
	{
		Do("click Title/Boost");
		Assert.Equal(6, UIManager.GetInstance().CurrentView());
		Assert.Contains("totalPriceLabel \"700\"", Show("Boost"));
		Do("click Boost/switch2");
		Do("click Boost/switch4");
		string boost = Show("Boost");
		Assert.Contains("switch2 [switchOff]", boost);
		Assert.Contains("switch4 [switchOff]", boost);
		Assert.Contains("switch1 [switchOn]", boost);
		Assert.Contains("totalPriceLabel \"350\"", boost);
		Do("click Boost/switch2");
		Assert.Contains("totalPriceLabel \"550\"", Show("Boost"));
	}

	[Fact]
	public void BackKeyAsksToQuitAndOkQuits()
	{
		Do("key escape");
		Assert.Contains("Are you sure to quit game?", Show("MessageWindow"));
		Do("click MessageWindow/Message(Clone)/NO");
		Assert.False(Player.Quit);
		Do("key escape");
		Do("click MessageWindow/Message(Clone)/OK");
		Assert.True(Player.Quit);
	}

	// Plays stage 1 and lets its time run out, so the fail window opens.
	void FailStageOne()
	{
		Do("click Title/Play");
		Do("click Map/MapPanel/AAATempO/Stage1");
		Do("click MessageWindow/StageDesc(Clone)/Play");
		RunOutOfTime();
	}

	void RunOutOfTime()
	{
		WaitUntil(() => GameEngine.GetInstance().GameTimePlaying());
		// The stage clock runs on DateTime.Now from a private start time; nothing public moves it back.
		FieldInfo start = typeof(GameEngine).GetField("_gameStartTime", BindingFlags.Instance | BindingFlags.NonPublic);
		start.SetValue(GameEngine.GetInstance(), DateTime.Now.AddHours(-1));
		WaitUntil(() => Show("MessageWindow").Contains("StageFailed(Clone)"));
	}

	[Fact]
	public void ReplayAndHomeAfterAFailEachSpendALife()
	{
		Assert.Contains("Lives \"5\"", Show("Map/Lives"));
		Assert.Contains("LifeTime \"Full\"", Show("Map/LifeTime"));
		FailStageOne();
		Do("click MessageWindow/StageFailed(Clone)/Replay");
		Assert.Equal(2, UIManager.GetInstance().CurrentView());
		Assert.Equal(4, LifeManager.GetInstance().CurrentLives);
		RunOutOfTime();
		Do("click MessageWindow/StageFailed(Clone)/Home");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Contains("Lives \"3\"", Show("Map/Lives"));
		// The refill clock started when the first life went.
		Assert.Matches("LifeTime \"(60:00|59:[0-5][0-9])\"", Show("Map/LifeTime"));
	}

	[Fact]
	public void ALifeComesBackEachHourAlsoAfterARestart()
	{
		// Two lives of five, the last life counted almost three hours ago (the stored time drops its
		// fraction of a second), stored as LifeManager stores it.
		PlayerPrefs.SetInt("LifeMaxCountRecord", 5);
		PlayerPrefs.SetInt("LifeCountRecord", 2);
		PlayerPrefs.SetString("LastLifeTimeRecord", DateTime.Now.AddMinutes(-180).AddSeconds(3).ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
		Restart();
		Do("click Title/Play");
		Assert.Contains("Lives \"4\"", Show("Map/Lives"));
		Assert.Matches("LifeTime \"00:[0-9][0-9]\"", Show("Map/LifeTime"));
		InCulture("th-TH", () =>
		{
			Restart(); // the lives that grew are kept, also when the phone's language changed meanwhile
			Do("click Title/Play");
			Assert.Contains("Lives \"4\"", Show("Map/Lives"));
		});
		// The fifth comes while the game runs, when the wall clock passes the hour.
		DateTime until = DateTime.Now.AddSeconds(5);
		while (LifeManager.GetInstance().CurrentLives < 5 && DateTime.Now < until)
		{
			System.Threading.Thread.Sleep(20);
			Player.Frame();
		}
		Assert.Contains("Lives \"5\"", Show("Map/Lives"));
		Assert.Contains("LifeTime \"Full\"", Show("Map/LifeTime"));
	}

	[Fact]
	public void BuyLifePopupOpensAndCloses()
	{
		Do("click Title/Play");
		Do("click Map/BuyLife");
		Assert.Contains("Life(Clone)", Show("MessageWindow"));
		Do("click MessageWindow/Life(Clone)/Close");
		Assert.DoesNotContain("Life(Clone)", Show("MessageWindow"));
	}
}
