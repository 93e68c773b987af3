// The popups of the title, map and game: free coins, daily share, review, messages and warnings.
using System;
using UnityEngine;
using Xunit;

public class WindowTests : GameTest
{
	bool Open(string window) { return Scene.Find("MessageWindow/" + window + "(Clone)") != null; }

	// The window's closing slide ends within two seconds.
	void Closes(string window) { WaitUntil(() => !Open(window), 2); }

	// From the map: plays stage 4 until the board is built and its top banner has come down
	// (the review is offered then, on a stage divisible by 4).
	void PlayStage4()
	{
		Do("click Map/MapPanel/AAATempO/Stage4");
		Do("click MessageWindow/StageDesc(Clone)/Play");
		GameTopBannerView banner = GameTopBannerView.GetInstance();
		WaitUntil(() => banner.transform.localPosition.y == banner.GetShowPos(), 10);
	}

	void BackToMap()
	{
		Do("click Game/Pause");
		Do("click MessageWindow/Pause(Clone)/Map");
	}

	[Fact]
	public void WindowsOpenAndClose()
	{
		Do("click Title/FreeCoins");
		Do("click MessageWindow/FreeCoins(Clone)/Miik");
		Do("click MessageWindow/FreeCoins(Clone)/Facebook");
		Assert.Equal(0, UserManager.GetInstance().Corns);
		Do("click MessageWindow/FreeCoins(Clone)/windowCloseButton");
		Closes("FreeCoins");

		Do("click Title/DailyShare");
		Assert.Contains("ShareTime \"00:00:00\"", Show("MessageWindow/DailyShare(Clone)"));
		Do("click MessageWindow/DailyShare(Clone)/windowCloseButton");
		Closes("DailyShare");
		// Shared today (as a completed share records it): the window counts down to midnight and
		// its Share asks Facebook nothing.
		ShareManager.GetInstance().UpdateShareTime();
		Do("click Title/DailyShare");
		Assert.Matches("ShareTime \"" + (23 - DateTime.Now.Hour).ToString("00") + ":[0-5][0-9]:[0-6][0-9]\"", Show("MessageWindow/DailyShare(Clone)"));
		Assert.DoesNotContain("Facebook", ServiceTests.Logged(() => Do("click MessageWindow/DailyShare(Clone)/Share")));
		Do("click MessageWindow/DailyShare(Clone)/windowCloseButton");

		// A message closes by NO and by its close button, a warning by its close button and OK.
		Do("click Title/Play");
		Do("click Map/MapPanel/AAATempO/Stage1");
		Do("click Map/Facebook");
		Do("click MessageWindow/Message(Clone)/NO");
		Closes("Message");
		Do("click Map/Facebook");
		Do("click MessageWindow/Message(Clone)/windowCloseButton");
		Closes("Message");
		Do("click Map/AddCoins");
		Do("click MessageWindow/Coins(Clone)/PURCHASE_COINS_2000");
		Do("click MessageWindow/Warning(Clone)/windowCloseButton");
		Closes("Warning");
		Do("click MessageWindow/Coins(Clone)/PURCHASE_COINS_2000");
		Do("click MessageWindow/Warning(Clone)/OK");
		Closes("Warning");
		Do("click MessageWindow/Coins(Clone)/windowCloseButton");
		Do("click MessageWindow/StageDesc(Clone)/windowCloseButton");

		// Review, offered on stage 4: Later closes it, OK gives 5000 coins once and opens the store
		// page, Never stops it without coins.
		StageManager.SetStageLocked(4, false);
		Restart();
		Do("click Title/Play");
		PlayStage4();
		Do("click MessageWindow/Review(Clone)/Later");
		Closes("Review");
		Assert.Equal(0, UserManager.GetInstance().Corns);
		BackToMap();
		PlayStage4();
		Do("click MessageWindow/Review(Clone)/OK");
		Closes("Review");
		Assert.Equal(5000, UserManager.GetInstance().Corns);
		Assert.Contains(Application.openedURLs, url => url.StartsWith("market://details"));
		BackToMap();
		PlayStage4();
		Assert.False(Open("Review"));
		Assert.Equal(5000, UserManager.GetInstance().Corns);

		UserRewardManager.GetInstance().ReviewRewarded = false; // as on a fresh install
		BackToMap();
		PlayStage4();
		Do("click MessageWindow/Review(Clone)/Never");
		Closes("Review");
		Assert.True(UserRewardManager.GetInstance().ReviewRewarded);
		Assert.Equal(5000, UserManager.GetInstance().Corns);
	}
}
