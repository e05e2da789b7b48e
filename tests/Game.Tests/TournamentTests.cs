using UnityEngine;
using Xunit;

// The competitions and the action range as the program plays them from the map view: the
// tournament's ladder popup, the qualifier against the clock, the stage complete, the tournament's
// end and the rival's taunt; the camera's move between the action range's target sets; the alley's
// notification on the first visit.
public class TournamentTests : Play, System.IDisposable
{
	MenuInterface menu;

	// The round's modes and the map's choice outlive a test: the event played as an action range
	// gets its own mode back (through a blank event), and the next test starts in the menu
	void System.IDisposable.Dispose()
	{
		MapView.SetPreviousGameMode(new LadderEvent("", "", GameMode.Menu, 0f, Vector2.zero), GameMode.Menu);
		MapView.isCompetitionRange = false;
		ClampCameraRotation.restrictCameraBounds = false;
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.ACTIVEPACK = null;
		GlobalControl.popUpActive = false;
		Dispose();
	}

	// The menu up for a player past the tutorial
	void MenuUp()
	{
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
	}

	// The player, who owns an SMG besides his G36K, picks the pack's ladder and its event on the map
	// view
	void PlayEvent(int pack, int ladder, int rangeEvent)
	{
		MenuUp();
		GlobalControl.weapon_MP5A3.itemPurchased = true;
		menu.LaunchMapView();
		Engine.RunSeconds(2f);
		Tap("MapViewPrefab(Clone)/Packs/Pack_" + pack);
		Tap("MapViewPrefab(Clone)/Ladders/Ladder_" + ladder);
		Tap("MapViewPrefab(Clone)/Events/Event_" + rangeEvent);
	}

	static void Tap(string path)
	{
		GameObject.Find(path).GetComponent<UIButton>().Tap();
		Engine.RunSeconds(0.1f);
	}

	// From the round's start, a lift on the fire pad every half second
	static SpawnedRangeHandler Shoot(int shots)
	{
		while (GlobalControl.CURRENTRANGEHANDLER == null || !GlobalControl.CURRENTRANGEHANDLER.rangeIsActive)
			Engine.RunFrames(1);
		for (int shot = 0; shot < shots; shot++)
		{
			Engine.RunSeconds(0.5f);
			Input.Touch(1000f, 100f, TouchPhase.Began);
			Engine.RunFrames(1);
			Input.Touch(1000f, 100f, TouchPhase.Ended);
			Engine.RunFrames(2);
		}
		return GlobalControl.CURRENTRANGEHANDLER;
	}

	[Fact]
	public void ACompetitionShowsItsLadderPlaysTheQualifierAndEndsTheTournament()
	{
		PlayEvent(1, 9, 0);
		Engine.RunSeconds(1f);
		// Before the round, the ladder: the qualifier picked out, the opponents after it locked out
		// of sight, the champion's slot the final
		TournamentPerson[] people = menu.tpdHolders;
		Assert.True(menu.tpdPopup.gameObject.activeSelf);
		Assert.True(people[0].isSelected);
		Assert.Equal("Qualifier", people[0].nameText.Text);
		Assert.Equal("Buck Dawson", people[1].nameText.Text);
		Assert.True(people[1].isLocked && people[5].isLocked && people[5].isFinal);
		Assert.False(people[1].person.activeSelf);

		SpawnedRangeHandler range = Shoot(4);
		// The SMG Competition is shot with the player's SMG
		Assert.Equal("RangeControl_MP5A3", GlobalControl.CURRENTRANGEGUN.name);
		Assert.False(menu.tpdPopup.gameObject.activeSelf);
		Assert.True(range.isQualifier && range.isCountDownTimer);
		Assert.StartsWith("Target_Circle", range.liveTargets[3].name);
		Assert.Equal(4, GlobalControl.RANGETARGETSHIT);
		Engine.RunSeconds(1.5f);
		Assert.True(menu.scSpark.isPlaying);

		// Passed: the ladder again, the qualifier falling to PASSED; a tap goes on to the rival's
		// taunt over the tournament's fade, and its close to the results
		Engine.RunSeconds(3.5f);
		Assert.True(menu.tpdPopup.gameObject.activeSelf);
		Assert.True(people[0].isDefeated);
		Assert.Equal("PASSED", people[0].statusText.Text);
		menu.tpdPopup.Dismiss();
		Engine.RunSeconds(0.5f);
		Assert.True(menu.tournFade.gameObject.activeSelf);
		Assert.Equal("Cody Barker", menu.speechName.Text);
		menu.speechPopup.Dismiss();
		Engine.RunSeconds(5f);
		Assert.False(menu.tournFade.gameObject.activeSelf);
		Assert.True(GameObject.Find("UI-Master/RangeUI-AnimatedResults").activeSelf);
		Assert.Equal(1, Player.LadderProgress[1][9]);
	}

	[Fact]
	public void AQualifierOutOfTimeFailsToTheTauntAlone()
	{
		PlayEvent(1, 9, 0);
		Shoot(1);
		Engine.RunSeconds(24f);
		Assert.True(GlobalControl.CURRENTRANGEHANDLER.timeRanOut);
		Assert.False(menu.tpdPopup.gameObject.activeSelf);
		Assert.True(menu.speechPopup.gameObject.activeSelf);
		menu.speechPopup.Dismiss();
		Engine.RunSeconds(5f);
		Assert.Equal(0, Player.LadderProgress[1][9]);
	}

	[Fact]
	public void AnActionRoundMovesTheCameraToTheNextTargetSetOffTheClock()
	{
		PlayEvent(1, 15, 0);
		SpawnedRangeHandler range = Shoot(4);
		Engine.RunSeconds(0.5f);
		// The first set's four targets down: the camera plays its move to the second set with its
		// turn held in
		Assert.True(range.playerCamera.animation.isPlaying);
		Assert.True(range.playerCamera.animation["Default_08-Default_11"].enabled);
		Assert.True(ClampCameraRotation.restrictCameraBounds);
		Engine.RunSeconds(2f);
		Assert.False(ClampCameraRotation.restrictCameraBounds);
		Assert.Equal(1, range.actionRangeProgress);
		Assert.InRange(range.actionRangeAnimationTime, 2f, 2.1f);
		Assert.True(range.liveTargets[4].isReady);
	}

	[Fact]
	public void TheAlleysFirstVisitShowsItsNotificationOnce()
	{
		PlayEvent(0, 0, 0);
		Engine.RunSeconds(8f);
		Assert.True(menu.speechPopup.gameObject.activeSelf);
		Assert.Equal(GlobalControl.TRAINERNAME, menu.speechName.Text);
		Assert.True(Player.Instance.extraData.ContainsKey("alleyTutorialPlayed"));
		menu.CloseAlleyNotification();
		Assert.False(menu.speechPopup.gameObject.activeSelf);

		menu.StartCoroutine(menu.ExitRangeEarly());
		Engine.RunSeconds(4f);
		Tap("MapViewPrefab(Clone)/Packs/Pack_0");
		Tap("MapViewPrefab(Clone)/Ladders/Ladder_0");
		Tap("MapViewPrefab(Clone)/Events/Event_0");
		Engine.RunSeconds(8f);
		Assert.Equal(GameMode.ShootingAlley, GlobalControl.CURRENTGAMEMODE);
		Assert.False(menu.speechPopup.gameObject.activeSelf);
	}

	// The competition's opponents follow its place among the pack's competitions; its ladder shows
	// those beaten by the saved progress, the picked one and those after it locked
	[Fact]
	public void TheThirdCompetitionFacesTheThirdListWithTheBeatenGreyed()
	{
		MenuUp();
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Competition_3;
		GlobalControl.CURRENTACTIVEEVENT = Ladders.ladder_Default_Competition_3.ladderEvents[1];
		GlobalControl.CURRENTACTIVEEVENT.eventListIndex = 1;
		Player.LadderProgress[1][11] = 3;
		Assert.Equal(PackHandler.competition_Default_Characters[2], MapView.GetAllCompetitionCharacters());
		menu.ShowTournamentPopup(false);
		Engine.RunFrames(1);
		TournamentPerson[] people = menu.tpdHolders;
		Assert.Equal("Chet Owens", people[1].nameText.Text);
		Assert.True(people[0].isDefeated && !people[1].isDefeated && people[2].isDefeated);
		Assert.Equal("DEFEATED", people[2].statusText.Text);
		Assert.True(people[1].isSelected && people[3].isLocked && !people[2].isLocked);
	}
}
