using System;
using UnityEngine;
using Xunit;

// The menu's jobs that run on the player's record and the server's clock: ammo boxes, rank-up
// and the daily reward.
public class TimedRewardsTests : Play
{
	static readonly DateTime Now = new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc);
	MenuInterface menu;

	// A saved player, then a fresh start of the program with the server's clock at Now.
	void Start(Action<Player> player)
	{
		GameServer.ClockStart = Now;
		Scenes.GlobalControlObject();
		player(Player.Instance);
		Player.Save();
		Restart();
		// A fresh program carries no ammo-box time over from an earlier run in this process
		GlobalControl.DIFF_TIMER_UPDATE = TimeSpan.Zero;
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
	}

	[Fact]
	public void AmmoBoxesComeEveryEightMinutesAndARangeSpendsThem()
	{
		Start(p => {
			Player.AmmunitionTokens = 5;
			PlayerPrefs.SetString("AmmoTimerLastUpdate", Now.AddMinutes(-20).Ticks.ToString());
		});
		Assert.Equal(7, Player.AmmunitionTokens);
		Assert.Equal("4 MINUTES", menu.ammoBoxWaitBtn.Text);
		Engine.RunSeconds(4 * 60 + 5);
		Assert.Equal(8, Player.AmmunitionTokens);
		Assert.InRange(menu.GetLastTimerUpdate(), Now.AddMinutes(4), Now.AddMinutes(4.2));

		menu.SendMessage("RefillAmmo");
		Engine.RunSeconds(2f);
		Assert.Equal(10, Player.AmmunitionTokens);
		Assert.Equal("FULL!", menu.ammoBoxWaitBtn.Text);

		// A competition costs two boxes: with one left the warning shows, with ten two are spent.
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Competition_1;
		Player.AmmunitionTokens = 1;
		menu.StartCoroutine(menu.StartRange());
		Engine.RunFrames(2);
		Assert.True(menu.ammoBoxPanel.gameObject.activeSelf);
		Assert.Equal(1, Player.AmmunitionTokens);
		Player.AmmunitionTokens = 10;
		menu.StartCoroutine(menu.StartRange());
		Engine.RunSeconds(0.5f);
		Assert.Equal(8, Player.AmmunitionTokens);
	}

	[Fact]
	public void AmmoTimerShowsOfflineWithoutTheServer()
	{
		GameServer.Offline = true;
		Scenes.GlobalControlObject();
		Player.AmmunitionTokens = 3;
		Player.Save();
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(3f);
		Assert.Equal(DateTime.MaxValue, MenuInterface.selfReference.serverTimeAmmo);
		Assert.Equal("OFFLINE", MenuInterface.selfReference.ammoBoxWaitBtn.Text);
		Assert.Equal(3, Player.AmmunitionTokens);
	}

	[Fact]
	public void ExperienceClimbsTheRanksAndTheCollectButtonPaysTheAward()
	{
		Start(p => p.weaponExperience[GlobalControl.weapon_G36K.weaponID] = 1600);
		Engine.RunSeconds(4f);
		Assert.Equal(2, Player.Instance.previousRank);
		Assert.Equal("3", menu.rankNumber.Text);
		Assert.InRange(menu.rankProgressBar.currentValue, 0.06f, 0.07f);
		Assert.True(menu.IsLevelUpActive());
		Assert.Equal("RANK 3", menu.levelUpRankNoLabel.Text);
		Assert.Equal("Private First Class", menu.levelUpRankName.Text);

		int coins = Player.CoinsOwned;
		menu.LUP_Standard.Tap();
		Assert.False(menu.IsLevelUpActive());
		Assert.Equal(coins + 1, Player.CoinsOwned);
		Assert.Same(AudioHandler.aBGMusic, AudioHandler.BGMAudioSource.clip);

		// Without new experience a later start climbs nothing.
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(4f);
		Assert.False(MenuInterface.selfReference.IsLevelUpActive());
		Assert.Equal(2, Player.Instance.previousRank);
	}

	[Fact]
	public void DailyRewardFollowsTheStreak()
	{
		// A first claim starts the streak at day one.
		Start(p => { });
		Assert.True(menu.drpPopup.gameObject.activeSelf);
		Assert.Equal(0, menu.dailyClaimStage);
		Assert.False(menu.drpCollect[0].IsHidden());
		Assert.True(menu.drpFuture[1].IsHidden() == false && menu.drpCollect[1].IsHidden());
		Assert.Equal("MYSTERY DROP", menu.drpPrize[4].Text);
		menu.drpCollect[0].Tap();
		Assert.False(menu.drpPopup.gameObject.activeSelf);
		Assert.Equal(10, Player.CoinsOwned);
		Assert.Equal(1, Player.Instance.extraData["dailyRewardLastStage"]);

		// A claim yesterday goes on with the next day.
		Start(p => { p.extraData["dailyRewardLastTime"] = Now.AddDays(-1); p.extraData["dailyRewardLastStage"] = 3; });
		Assert.Equal(3, menu.dailyClaimStage);
		Assert.Equal("COLLECTED", menu.drpHeader[2].Text);
		Assert.False(menu.drpCollect[3].IsHidden());
		Assert.True(menu.drpFooter.IsHidden());
		int coins = Player.CoinsOwned;
		menu.drpCollect[3].Tap();
		Assert.Equal(coins + 40, Player.CoinsOwned);
		Assert.Equal(4, Player.Instance.extraData["dailyRewardLastStage"]);

		// A missed day starts again at day one and shows the broken day's fix slot.
		Start(p => { p.extraData["dailyRewardLastTime"] = Now.AddDays(-3); p.extraData["dailyRewardLastStage"] = 3; });
		Assert.Equal(0, menu.dailyClaimStage);
		Assert.False(menu.drpFix[3].IsHidden());
		Assert.False(menu.drpFooter.IsHidden());
		menu.drpCollect[0].Tap();
		Assert.Equal(1, Player.Instance.extraData["dailyRewardLastStage"]);

		// A second start on the same day offers nothing.
		Start(p => p.extraData["dailyRewardLastTime"] = Now);
		Assert.False(menu.drpPopup.gameObject.activeSelf);
	}
}
