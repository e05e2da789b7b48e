/*
 * Each fact starts with GameServer.Accounts holding only the sam account. It brings the menu up
 * through the inherited MenuUp, with a coin count and a setup action. It then calls menu handlers
 * and advances the engine by frames or seconds so the server's replies are handled before the
 * asserts. Results are read from shared statics (ServerManager.Session and its PreAuth flags,
 * Player's coins and extraData), from the account objects the menu writes back to, and from popup
 * visibility and label text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The online jobs from the start: the player's account on the game's server (registered, backed
// up at logout, logged in by email, merged), its leaderboards and the player's statistics, promo
// codes through Parse, achievements with GameCircle, and pushed messages.
public class OnlineTests : MenuPlay
{
	// The server knows Sam's account, last used on another device
	readonly GameServer.Account sam = new GameServer.Account { UserName = "Sam", Email = "sam@example.com", Password = "secret", Device = "another device", Score = 5400, Coins = 120, PrizeMoneyEarned = 40000 };

	/// <summary>
	/// xUnit builds a new instance for each fact, so every test gets a fresh list holding only this
	/// account, and changes the menu makes to it stay visible through the sam field.
	/// </summary>
	public OnlineTests()
	{
		GameServer.Accounts = new List<GameServer.Account> { sam };
	}

	/// <summary>
	/// Matches on the device's unique identifier rather than the name, since a newly registered
	/// account's name is chosen by the game; Find returns null when no account has this device.
	/// </summary>
	GameServer.Account DevicesAccount() { return GameServer.Accounts.Find(a => a.Device == SystemInfo.deviceUniqueIdentifier); }

	// A player signed in as Sam on this device before, with the menu up
	void SamsSessionUp(int coins)
	{
		// The session is written inside the action handed to MenuUp, and the merge panel asserted
		// right after shows it is picked up: the account's Device differs from this device.
		MenuUp(coins, () => {
			ServerManager.Session = new ServerManager.SessionDetail(10);
			ServerManager.Session.UserName = "Sam";
			ServerManager.Session.CachedPassword = "secret";
			ServerManager.SessionDetail.PreAuthEmail = true;
			ServerManager.SaveSession();
		});
	}

	[Fact]
	public void ANewPlayerIsRegisteredAndAfterTheLogoutsBackupLogsBackInByEmail()
	{
		// With no saved session the menu registers a new account for this device, marks
		// PreAuthAuto and copies the starting 400 coins onto it.
		MenuUp(400, () => { });
		GameServer.Account account = DevicesAccount();
		Assert.Equal(account.UserName, ServerManager.Session.UserName);
		Assert.True(ServerManager.SessionDetail.PreAuthAuto);
		Assert.Equal(400, account.Coins);
		Assert.True(ServerManager.LoadSession());

		// The logout backs the progress up, then clears the player for the login selection
		account.Email = "ann@example.com";
		// Coins are raised after registration so the account reading 450 rather than 400 proves
		// the logout sent the current progress.
		Player.CoinsOwned = 450;
		menu.AttemptBackupBeforeLogout();
		// After the backup the local coins are zeroed and the saved session is gone, so
		// LoadSession now fails.
		Engine.RunFrames(3);
		Assert.Equal(450, account.Coins);
		Assert.Equal(0, Player.CoinsOwned);
		Assert.True(menu.loginSelectionPopup.gameObject.activeSelf);
		Assert.False(ServerManager.LoadSession());

		menu.LoginViaEmail();
		Engine.RunFrames(3);
		menu.emailInfoInput.Text = "ann@example.com";
		menu.SubmitEmail();
		Engine.RunFrames(3);
		// A wrong password leaves the popup up with its error text; the right one restores the 450
		// backed-up coins and marks the session as email-authenticated.
		menu.passwordLoginInput.Text = "wrong";
		menu.SubmitPassword();
		Engine.RunFrames(3);
		Assert.Equal("Incorrect login details, please try again!", menu.passwordLoginDispText.Text);
		menu.passwordLoginInput.Text = account.Password;
		menu.SubmitPassword();
		Engine.RunFrames(3);
		Assert.Equal(450, Player.CoinsOwned);
		Assert.True(ServerManager.SessionDetail.PreAuthEmail);
		Assert.False(menu.loginViaEmailPasswordPopup.gameObject.activeSelf);
	}

	[Fact]
	public void AMalformedEmailIsRefusedWithItsPopupOverTheEmailPanel()
	{
		MenuUp(0, () => { });
		menu.LoginViaEmail();
		Engine.RunFrames(3);
		menu.emailInfoInput.Text = "sam at example";
		// The field drops spaces as text is set, so the value reads back joined; it still has no
		// @, and SubmitEmail refuses it with the generic popup while the email panel stays open.
		Assert.Equal("samatexample", menu.emailInfoInput.Text);
		menu.SubmitEmail();
		Engine.RunFrames(3);
		Assert.Equal("INVALID EMAIL", menu.genericPopupTitle.Text);
		Assert.True(menu.genericPopup.gameObject.activeSelf);
		Assert.True(menu.loginViaEmailPopup.gameObject.activeSelf);
		Assert.False(menu.loginViaEmailPasswordPopup.gameObject.activeSelf);
	}

	[Fact]
	public void WithoutAnAnswerTheLogoutOffersToGoAnywayAndANewAccountShowsTheOfflinePopup()
	{
		MenuUp(0, () => { });
		// With the server silent the backup gets no answer, so the LOGGING OUT dialogue offers to
		// go on; its right button continues to login selection.
		GameServer.Offline = true;
		menu.AttemptBackupBeforeLogout();
		Engine.RunFrames(3);
		Assert.Equal("LOGGING OUT", menu.dpwTitleText.Text);
		Tap("Pop-Ups/DialoguePopup/ScreenBottomAlign/DPW_2BTN_Right");
		Assert.True(menu.loginSelectionPopup.gameObject.activeSelf);

		// Registering while offline shows the offline popup and records PreAuthOffline instead of
		// PreAuthAuto.
		menu.AutoRegisterUser();
		Engine.RunFrames(3);
		Assert.True(menu.loginOffline.gameObject.activeSelf);
		Assert.True(ServerManager.SessionDetail.PreAuthOffline);
	}

	[Fact]
	public void ProgressSentFromAnotherDeviceIsOfferedAndTheLocalOneMergedIntoTheAccount()
	{
		SamsSessionUp(300);
		// Local 300 coins against the server's 120: the L label shows the local value and S the
		// server's.
		Assert.True(menu.progMergePanel.gameObject.activeSelf);
		Assert.Equal("300", menu.progMergeCOwnedL.Text);
		Assert.Equal("120", menu.progMergeCOwnedS.Text);

		// Keeping the local progress writes 300 onto the account, claims it for this device and
		// closes the panel.
		menu.ProgressMergeLocal();
		Engine.RunFrames(3);
		Assert.Equal(300, sam.Coins);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, sam.Device);
		Assert.Equal("PROGRESS SAVED", menu.genericPopupTitle.Text);
		Assert.False(menu.progMergePanel.gameObject.activeSelf);
	}

	[Fact]
	public void TheLeaderboardsShowTheServersPlayersAndTheStatisticsThePlayersOwn()
	{
		// The score is set in the setup action, so the player's 6000 ranks above the account's
		// 5400 on the first board.
		MenuUp(0, () => Player.Instance.Score = 6000);
		StorageManager.Instance.weaponStatistics.storedWeaponStatistics[GlobalControl.weapon_G36K.weaponID].bulletsFired = 120;
		menu.SendMessage("Leaderboards");
		Engine.RunSeconds(1f);
		SpriteText first = menu.transform.Find("LeaderBoardsUI/LB_Background/LB_Entry0").GetComponent<SpriteText>();
		Assert.Equal("1  " + ServerManager.Session.UserName + "  6000", first.Text);
		Assert.Equal("2  Sam  5400", menu.transform.Find("LeaderBoardsUI/LB_Background/LB_Entry1").GetComponent<SpriteText>().Text);
		// The other board ranks prize money earned, shown with a $ prefix, where the account's
		// 40000 comes first.
		menu.toggleLeaderboardType();
		Assert.Equal("1  Sam  $40000", first.Text);
		Assert.True(menu.rightLeaderboardTab.activeSelf);

		// The 120 rounds set on the G36K appear as row 3 of the left columns and, with the
		// weapon's name, as row 0 of the right scroller.
		menu.SendMessage("Statistics");
		Engine.RunSeconds(1f);
		Assert.Equal("ROUNDS FIRED", menu.StatisticsLine(menu.suiScrollerLeftLeft, 3).Text);
		Assert.Equal("120", menu.StatisticsLine(menu.suiScrollerLeftRight, 3).Text);
		Assert.Equal("G36K  120", menu.StatisticsLine(menu.suiScrollerRight, 0).Text);
	}

	[Fact]
	public void APromoCodeIsRedeemedOnceAndBadOrUnknownCodesAreRefused()
	{
		// The Promo object is saved before the menu comes up; redeeming it takes coins from 10 to
		// 130.
		Parse.ParseObject promo = new Parse.ParseObject("Promo");
		promo["Code"] = "TEST-CASE1-2531";
		promo["RedeemIds"] = new List<int> {2, 7};
		promo.SaveAsync();
		MenuUp(10, () => { });
		UITextField code = menu.transform.Find("OptionsUI/OUI_PromoCode/OUI_PromoInput").GetComponent<UITextField>();
		SpriteText response = menu.transform.Find("OptionsUI/OUI_PromoCode/OUI_PromoResponse").GetComponent<SpriteText>();
		code.Text = "TEST-CASE1-2531";
		menu.RedeemPromoCode();
		Assert.Equal("Code Successful.", response.Text);
		Assert.Equal(130, Player.CoinsOwned);
		// The second redeem of the same code is refused and grants nothing more.
		menu.RedeemPromoCode();
		Assert.Equal("Code has already been claimed.", response.Text);
		Assert.Equal(130, Player.CoinsOwned);

		// A one-character change fails the format check, while a well-formed code with no saved
		// Promo gets the no-match reply.
		code.Text = "TEST-CASE1-2532";
		menu.RedeemPromoCode();
		Engine.RunSeconds(3.5f);
		Assert.Equal("Code Format is not valid.", response.Text);
		code.Text = "TEST-CASE3-4866";
		menu.RedeemPromoCode();
		Assert.Equal("No matching code found.", response.Text);
	}

	[Fact]
	public void GameCircleGetsTheAchievementsUnlockedInTheGameWhenItsCountDiffers()
	{
		// Counts stored in extraData before startup are compared with GameCircle's, and each
		// differing achievement is unlocked there, as the logged lines show.
		MenuUp(0, () => {
			Player.Instance.extraData["achievement0"] = new Player.AchievementData(0, 50, "2026-11-20");
			Player.Instance.extraData["achievement1"] = new Player.AchievementData(1, 10, "2026-12-01");
		});
		Assert.Contains("Unlocked Achievement Successfull: force_10000", Lines);
		Assert.Contains("Unlocked Achievement Successfull: force_watchreplays", Lines);
	}

	[Fact]
	public void AnUnlockedAchievementIsRecordedAndShownAndTheShareButtonAsksForFacebook()
	{
		MenuUp(0, () => { });
		// ForceUnlock records the achievement under its extraData key and shows the earned popup
		// with its title.
		Achievements.ForceUnlock("force_10000");
		Assert.NotNull(Player.Instance.extraData["achievement0"]);
		Assert.Equal("TEN THOUSAND ROUNDS", menu.achEarnedText.Text);
		Assert.True(menu.achEarnedPopup.gameObject.activeSelf);

		// Sharing a promotion needs Facebook, where nothing is linked
		menu.LevelUpShare(menu.levelUpShareButton);
		Engine.RunFrames(2);
		Assert.Equal("FACEBOOK", menu.genericPopupTitle.Text);
		Assert.False(Player.Instance.extraData.ContainsKey("hasSharedToFB"));
	}

	[Fact]
	public void APushedOfferWaitsForAFreeMenuAndATicketIssuesItsItemsOnce()
	{
		MenuUp(0, () => Player.Instance.extraData["dailyRewardLastTime"] = ServerManager.FetchServerTime());
		// In Simulator mode the pushed offer is held back; only after returning to Menu mode does
		// its dialogue show the message.
		GlobalControl.SetGameMode(GameMode.Simulator);
		GameObject.Find("_GlobalControl").SendMessage("PushNotificationReceived", "{\"title\": \"Sale\", \"userdata\": {\"name\": \"sale\", \"type\": \"SpecialOffer\", \"message\": \"Half price!\"}}");
		Engine.RunSeconds(3f);
		Assert.False(menu.dpwPopup.gameObject.activeSelf);
		GlobalControl.SetGameMode(GameMode.Menu);
		Engine.RunSeconds(3f);
		Assert.Equal("Half price!", menu.dpwText.Text);
		Tap("Pop-Ups/DialoguePopup/ScreenBottomAlign/DPW_1BTN_Main");

		string ticket = "{\"title\": \"Support\", \"userdata\": {\"name\": \"ticket-7\", \"type\": \"SupportTicket\", \"message\": \"Sorry\", \"ids\": [2]}}";
		// The same ticket is pushed twice and its dialogue dismissed each time; coins end at 120
		// from 0, so the second push with the same name issues nothing more.
		for (int push = 0; push < 2; push++)
		{
			GameObject.Find("_GlobalControl").SendMessage("PushNotificationReceived", ticket);
			Engine.RunSeconds(3f);
			Tap("Pop-Ups/DialoguePopup/ScreenBottomAlign/DPW_1BTN_Main");
		}
		Assert.Equal(120, Player.CoinsOwned);
	}
}
