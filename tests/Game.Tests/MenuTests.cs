/*
 * Checks the main menu through MenuInterface once the Init scene has run for two seconds, reading
 * its text fields, active panels and GlobalControl's statics. MenuUp must run before Screen or any
 * menu field is used. Restart is how the saved-state tests show that balances, the equipped weapon
 * and options carry over into a new run. Screen changes are followed by RunSeconds spans long
 * enough to cover both the fade out and the fade back in.
 */
using System.Collections;
using System.Threading;
using UnityEngine;
using Xunit;

// The menu: Init builds it, its Start links and hides everything, and it opens on the landing
// screen; the screens, popups, options, tab bar and quit run through MenuInterface.
public class MenuTests : Play
{
	MenuInterface menu;

	void MenuUp()
	{
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
	}

	/// <summary>
	/// Finds a direct child of the menu by name; a name that is not found fails when .gameObject is
	/// read on null.
	/// </summary>
	GameObject Screen(string name) { return menu.transform.Find(name).gameObject; }

	[Fact]
	public void MenuOpensOnTheLandingScreenWithTheSavedBalances()
	{
		// Balances and weapon are set and saved on a bare GlobalControl object before Restart, so
		// whatever the menu shows afterwards can only come from the saved data.
		Scenes.GlobalControlObject();
		Player.CoinsOwned = 40;
		Player.PrizeMoneyOwned = 900;
		GlobalControl.SELFREFERENCE.EquipWeapon(GlobalControl.weapon_MP5A3);
		Player.Save();
		Restart();

		MenuUp();
		// Coins show as a plain number and prize money with a dollar sign: 40 becomes "40", and
		// 900 becomes "$900".
		Assert.Equal("40", menu.tabBarCoins.Text);
		Assert.Equal("$900", menu.tabBarPrizeMoney.Text);
		Assert.Equal("MP5A3", menu.tabBarWeaponName.Text);
		Assert.Same(menu.landingUI, menu.activeUI);
		Assert.False(menu.fadedOut);
		Assert.True(menu.camera.enabled);
		// None of these popups is showing when the menu opens.
		foreach (MonoBehaviour popup in new MonoBehaviour[] {menu.dpwPopup, menu.genericPopup, menu.levelUpPopup, menu.ammoBoxPanel, menu.speechPopup, menu.glpPopup, menu.trainingPopup})
			Assert.False(popup.gameObject.activeSelf);
		// The warm-up has switched every panel on for a while, so the popups Start hid have started
		foreach (MonoBehaviour popup in new MonoBehaviour[] {menu.ammoBoxPanel, menu.attachPurchPopup, menu.screenShotConfirm})
			Assert.True(popup.started, popup.name);
		Assert.Same(AudioHandler.aBGMusic, AudioHandler.BGMAudioSource.clip);
		Assert.True(AudioHandler.BGMAudioSource.isPlaying);
	}

	[Fact]
	public void ScreensChangeBehindTheFadeAndBackReturns()
	{
		MenuUp();
		// At 0.2 seconds the fade is out but the landing screen is still active, so the switch
		// happens behind the fade.
		menu.SendMessage("Leaderboards");
		Engine.RunSeconds(0.2f);
		Assert.True(menu.fadedOut);
		Assert.True(Screen("LandingUI").activeSelf);
		// By 0.7 seconds in total, the leaderboards panel is the active UI and the fade has come
		// back in.
		Engine.RunSeconds(0.5f);
		Assert.Same(Screen("LeaderBoardsUI").GetComponent<UIPanel>(), menu.activeUI);
		Assert.False(Screen("LandingUI").activeSelf);
		Assert.False(menu.fadedOut);
		// Opening the leaderboards through this message sets leaderBoardType to 1.
		Assert.Equal(1, GlobalControl.leaderBoardType);

		menu.TabBarBack();
		Engine.RunSeconds(0.7f);
		Assert.True(Screen("LandingUI").activeSelf);
		Assert.False(Screen("LeaderBoardsUI").activeSelf);

		menu.SendMessage("Statistics");
		Engine.RunSeconds(0.7f);
		Assert.True(Screen("StatisticsUI").activeSelf);

		// The showcase takes longer (two seconds). It leaves the game mode at Menu and the tab
		// text cycle running.
		menu.SendMessage("LandingToShowcase");
		Engine.RunSeconds(2f);
		Assert.True(Screen("MenuUI").activeSelf);
		Assert.False(menu.fadedOut);
		Assert.Equal(GameMode.Menu, GlobalControl.CURRENTGAMEMODE);
		Assert.True(menu.isCyclingTabText);

		// A score of 250 shows on the profile as 50% with the rank RECRUIT. RequestUI sets these
		// texts with no frame run.
		Player.Instance.Score = 250;
		menu.RequestUI("ProfileUI");
		Assert.Equal("50%", menu.profile_Percentage_Text.Text);
		Assert.Equal("RECRUIT", menu.profile_RankName_Text.Text);
		menu.SendMessage("FadeProfileBack");
		Engine.RunSeconds(0.7f);
		Assert.True(Screen("LandingUI").activeSelf);
		Assert.False(Screen("ProfileUI").activeSelf);
	}

	// The tab bar's text cycle given no texts waits a frame at a time in the menu and ends with it
	[Fact]
	public void TabTextCycleWithNoTextsWaitsAFrameAtATime()
	{
		MenuUp();
		GlobalControl.CURRENTGAMEMODE = GameMode.Menu;
		// An empty array gives the cycle no text to show.
		IEnumerator cycle = menu.CycleTabText(new string[0]);
		// Its first step comes back (a spinning one would not)
		bool stepped = false;
		// MoveNext runs on a background thread so that a step which never returns fails the
		// two-second Join instead of hanging the run. IsBackground keeps such a thread from
		// holding the process open.
		Thread step = new Thread(() => stepped = cycle.MoveNext()) { IsBackground = true };
		step.Start();
		Assert.True(step.Join(2000) && stepped);
		// Further steps keep yielding while the mode stays Menu.
		Assert.True(cycle.MoveNext());
		Assert.True(menu.isCyclingTabText);

		// Leaving Menu ends the cycle at its next step, clears isCyclingTabText and puts the
		// active weapon's name back on the tab bar.
		GlobalControl.CURRENTGAMEMODE = GameMode.Upgrades;
		Assert.False(cycle.MoveNext());
		Assert.False(menu.isCyclingTabText);
		Assert.Equal(GlobalControl.ACTIVEWEAPON.nameOfItem, menu.tabBarWeaponName.Text);
		// The mode is put back to Menu so later tests start in it.
		GlobalControl.CURRENTGAMEMODE = GameMode.Menu;
	}

	[Fact]
	public void DialoguePopupRunsTheTappedButtonsAction()
	{
		MenuUp();
		// After this call, button 0 is hidden, button 1 reads NO, and button 2 reads YES, whose
		// tap is checked to run Leaderboards.
		menu.ShowDialoguePopup(GlobalControl.SHOPGIRLNAME, "Hello there", "WELCOME", "Pick one", true, "NO", string.Empty, "YES", "Leaderboards", "shopgirl");
		Engine.RunFrames(2);
		Assert.True(menu.dpwPopup.gameObject.activeSelf);
		Assert.True(GlobalControl.popUpActive);
		Assert.Equal("SALLY", menu.dpwName.Text);
		Assert.Equal("Hello there", menu.dpwText.Text);
		Assert.Equal("WELCOME", menu.dpwTitleText.Text);
		Assert.Equal("Pick one", menu.dpwInstText.Text);
		Assert.False(menu.dpwButtons[0].gameObject.activeSelf);
		Assert.Equal("NO", menu.dpwButtons[1].Text);
		Assert.Equal("YES", menu.dpwButtons[2].Text);

		// Tapping YES closes the popup, clears popUpActive and runs the Leaderboards action, so
		// LeaderBoardsUI is active once the fade is over.
		menu.dpwButtons[2].Tap();
		Engine.RunSeconds(0.7f);
		Assert.False(menu.dpwPopup.gameObject.activeSelf);
		Assert.False(GlobalControl.popUpActive);
		Assert.Same(Screen("LeaderBoardsUI").GetComponent<UIPanel>(), menu.activeUI);
	}

	[Fact]
	public void PopupsOpenAndCloseAndOneHidesTheOthers()
	{
		MenuUp();
		menu.ShowGenericPopup("Saved.", "DONE");
		Engine.RunFrames(2);
		Assert.True(menu.genericPopup.gameObject.activeSelf);
		Assert.Equal("Saved.", menu.genericPopupText.Text);
		// Opening the ammo box hides the generic popup that is already up, so only one popup shows
		// at a time.
		menu.HandlePopUp(PanelType.AmmoBox, true);
		Engine.RunFrames(2);
		Assert.True(menu.ammoBoxPanel.gameObject.activeSelf);
		Assert.False(menu.genericPopup.gameObject.activeSelf);
		menu.HandlePopUp(PanelType.AmmoBox, false);
		Engine.RunFrames(1);
		Assert.False(menu.ammoBoxPanel.gameObject.activeSelf);
		// Closing the last open popup clears popUpActive.
		Assert.False(GlobalControl.popUpActive);

		menu.ShowGenericPopup("Saved.", "DONE");
		Engine.RunFrames(2);
		menu.genericPopupBtn.Tap();
		Engine.RunFrames(1);
		Assert.False(menu.genericPopup.gameObject.activeSelf);

		bool closed = false;
		// The large popup opens and closes with no frame run, and its close callback runs on the
		// button tap.
		menu.ShowGenericLargePopup("NEWS", "A long text.", () => closed = true);
		Assert.True(menu.glpPopup.gameObject.activeSelf);
		Assert.Equal("NEWS", menu.glpTitleText.Text);
		menu.glpButton.Tap();
		Assert.False(menu.glpPopup.gameObject.activeSelf);
		Assert.True(closed);
	}

	[Fact]
	public void OptionsAreKeptAcrossARestart()
	{
		MenuUp();
		// Each setter takes 1 for on and 0 for off; SetSFX(0) and SetMusic(0) end up as the
		// AUDIO_DISABLE flags being true.
		menu.SetLeftHanded(1);
		menu.SetInvertedYAxis(1);
		menu.SetSFX(0);
		menu.SetMusic(0);
		menu.SetAccelerometer(1);
		menu.SetSnipeSlider(1);
		// The options sliders and the in-game sliders mirror each other: 0.8 on the joystick
		// slider appears on inGameJoySlider, and 0.3 on the accelerometer slider appears on
		// ouiSlider.
		menu.ouiJoySlider.Value = 0.8f;
		menu.rangeAccelSlider.Value = 0.3f;
		Assert.Equal(0.8f, menu.inGameJoySlider.Value);
		Assert.Equal(0.3f, menu.ouiSlider.Value);
		Assert.False(AudioHandler.BGMAudioSource.enabled);

		// After Restart every static is set to the opposite value, so the values checked after
		// MenuUp must have been loaded from the saved options.
		Restart();
		GlobalControl.LEFTHANDED = GlobalControl.INVERTYAXIS = GlobalControl.SNIPESLIDER = false;
		GlobalControl.AUDIO_DISABLE_SFX = GlobalControl.AUDIO_DISABLE_MUSIC = false;
		GlobalControl.CURRENTCONTROLTYPE = ControlType.Thumbstick;
		GlobalControl.JOYSTICK_SENSITIVITY = GlobalControl.ACCEL_SENSITIVITY = 0.5f;
		MenuUp();
		Assert.True(GlobalControl.LEFTHANDED && GlobalControl.INVERTYAXIS && GlobalControl.SNIPESLIDER);
		Assert.True(GlobalControl.AUDIO_DISABLE_SFX && GlobalControl.AUDIO_DISABLE_MUSIC);
		// SetAccelerometer(1) is restored as the Tilt control type.
		Assert.Equal(ControlType.Tilt, GlobalControl.CURRENTCONTROLTYPE);
		Assert.Equal(0.8f, GlobalControl.JOYSTICK_SENSITIVITY);
		Assert.Equal(0.8f, menu.ouiJoySlider.Value);
		Assert.Equal(0.3f, GlobalControl.ACCEL_SENSITIVITY);
		Assert.False(AudioHandler.BGMAudioSource.enabled);

		// Turns sound back on and the accelerometer off, so these saved options do not stay in
		// effect.
		menu.SetSFX(1);
		menu.SetMusic(1);
		menu.SetAccelerometer(0);
	}

	[Fact]
	public void TabBarCountersRunToTheNewBalance()
	{
		MenuUp();
		// The coin counter runs up over about a second: at 0.5 s it shows a value strictly between
		// 0 and 30, and by 1.1 s it reads 30.
		menu.AddCoinsSynced(30);
		Engine.RunSeconds(0.5f);
		int halfway = int.Parse(menu.tabBarCoins.Text);
		Assert.InRange(halfway, 1, 29);
		Engine.RunSeconds(0.6f);
		Assert.Equal("30", menu.tabBarCoins.Text);

		Player.PrizeMoneyOwned += 500;
		// With true as the second argument, prize money runs up to the new balance, reaching $500
		// after 1.1 s. With false, the text is set at once, as the 7 coins show with no frame run.
		menu.UpdateTabBar(false, true);
		Engine.RunSeconds(1.1f);
		Assert.Equal("$500", menu.tabBarPrizeMoney.Text);
		Player.CoinsOwned = 7;
		menu.UpdateTabBar(false, false);
		Assert.Equal("7", menu.tabBarCoins.Text);
	}

	[Fact]
	public void QuitFadesOutThenEnds()
	{
		MenuUp();
		// One frame after FadeOutAndQuit the fade is out but no quit has been requested; the quit
		// comes within the next second, once the fade is done.
		menu.SendMessage("FadeOutAndQuit");
		Engine.Step();
		Assert.True(menu.fadedOut);
		Assert.False(Engine.QuitRequested);
		Engine.RunSeconds(1f);
		Assert.True(Engine.QuitRequested);
	}
}
