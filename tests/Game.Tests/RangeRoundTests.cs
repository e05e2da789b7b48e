using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A round of the Events ladder: the range handler of a scene spawns the event's targets, the
// countdown starts the round, targets come up and drop on their timers, shots at the middle of the
// screen hit the target that is up, and the end keeps the result.
public class RangeRoundTests : Play, System.IDisposable
{
	// The next test starts in the menu's mode, as a start of the program does
	void System.IDisposable.Dispose()
	{
		GlobalControl.SetGameMode(GameMode.Menu);
		Dispose();
	}

	// The scene handler's part: the gun it spawns is a bare range gun, kept off
	class SceneHandler : MenuSceneHandler
	{
		public override void InitRange(GameMode gameMode) { }
		public override void SpawnGun(Weapon weapon)
		{
			spawnedGun = new GameObject("RangeControl_" + weapon.shortNameOfItem);
			spawnedGun.SetActive(false);
			GlobalControl.CURRENTRANGEGUN = spawnedGun;
			GlobalControl.CURRENTGUNHANDLER = spawnedGun.AddComponent<RangeGunHandler>();
		}
	}

	// The menu's range and results parts
	class Menu : MenuInterface
	{
		public List<string> floating = new List<string>();
		public bool? stagePassed;
		public bool results;
		public override void InitFloatingText() { scoreFeed = new string[1]; }
		public override void SpawnRangeFloatingText(Vector3 position, string content, float size) { floating.Add(content); }
		public override void HideFeedText() { }
		public override void PlayStageComplete(bool passed) { stagePassed = passed; }
		public override float GetStageCompleteTimer() { return 1f; }
		public override IEnumerator AnimateResultScreen() { results = true; yield break; }
	}

	Menu menu;
	SpawnedRangeHandler range;

	// The game's state and the menu, as the Init scene holds them
	void Game()
	{
		RangeTargets.Supply();
		foreach (string path in new[] {"Icons/RankIcons/Rank_Material", "Icons/RankIcons/Rank_Material_Next", "Materials/Material-CharacterPopUp"})
		{
			string material = path;
			Resources.Supply(material, () => new Material(material));
		}
		Scenes.GlobalControlObject();
		GameObject ui = new GameObject("UI-Master");
		ui.AddComponent<Camera>().orthographic = true;
		ui.AddComponent<AudioSource>();
		ui.AddComponent<UIPanelManager>();
		menu = ui.AddComponent<Menu>();
		Engine.RunFrames(2);
	}

	// The event's scene (its camera at the shooting line) and its targets spawned with the G36K
	void Round(int eventIndex)
	{
		Game();
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Events;
		GlobalControl.CURRENTACTIVEEVENT = Ladders.ladder_Default_Events.ladderEvents[eventIndex];
		GlobalControl.CURRENTACTIVEEVENT.eventListIndex = eventIndex;
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_G36K;
		GlobalControl.SetGameMode(GameMode.SimpleRange);
		GameObject scene = new GameObject("Prefab_DefaultRange");
		GameObject cam = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
		cam.transform.parent = scene.transform;
		cam.transform.localPosition = new Vector3(0f, 1.6f, 0f);
		range = scene.AddComponent<SpawnedRangeHandler>();
		range.menuInterface = menu;
		range.SceneHandler = new GameObject("Constructor").AddComponent<SceneHandler>();
		GlobalControl.CURRENTRANGEHANDLER = range;
		range.StartCoroutine(range.SpawnTargets(GameMode.SimpleRange));
		Engine.RunFrames(3);
	}

	// The countdown; the recording waits while the tutorial is open, so it is held open
	// for the countdown's first step
	void CountDown()
	{
		TutorialHandler tutorial = menu.GetTutorialHandler();
		tutorial.tutorialEventIndex = -1;
		range.RangeCountDown();
		tutorial.tutorialEventIndex = 0;
	}

	// The range gun's shot at the middle of the screen
	void Fire()
	{
		range.RegisterShotFired();
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f)), out hit))
			range.RegisterHit(hit, 50f);
		Engine.Step();
	}

	TargetHandler Up { get { return range.liveTargets[range.currentProgress]; } }

	[Fact]
	public void TheTargetsAreSpawnedAndAfterTheCountdownComeUpAndDropOnTheirTimers()
	{
		Round(0);
		// The first event: spawn points 0..3 twice over, no civilians, all down
		Assert.Equal(new[] {0, 1, 2, 3, 0, 1, 2, 3}, range.currentRangeSequence);
		Assert.All(range.liveTargets, target => Assert.False(target.gameObject.activeSelf));
		Assert.Equal(8, range.totalHostileTargets);
		Assert.True(range.SceneHandler.spawnedGun);
		CountDown();
		Engine.RunSeconds(3.9f);
		Assert.False(range.rangeIsActive);
		Engine.RunSeconds(0.2f);
		Assert.True(range.rangeIsActive);
		Assert.True(range.liveTargets[0].isReady && range.liveTargets[0].gameObject.activeSelf);
		// Up 2 to 3 s (3 s counted in whole seconds): then it drops missed and the next comes up
		Engine.RunSeconds(1.9f);
		Assert.Equal(0, range.currentProgress);
		Engine.RunSeconds(1.1f);
		Assert.False(range.liveTargets[0].gameObject.activeSelf);
		Assert.Equal(1, range.targetsMissed);
		Assert.Same(range.liveTargets[1], Up);
		Assert.True(Up.isReady);
	}

	[Fact]
	public void HitsScoreWithTheirStreakAndAMissedTargetEndsIt()
	{
		Round(0);
		CountDown();
		Engine.RunSeconds(4.1f);
		Fire();
		Fire();
		Fire();
		Assert.Equal(3, GlobalControl.RANGETARGETSHIT);
		Assert.Equal(3, range.streak);
		// 100 each, a time bonus near 100 each for hits at once, 10 and 20 for the streak
		Assert.InRange(range.timeBonus, 290, 300);
		Assert.Equal(300 + range.timeBonus + 30, range.score);
		Assert.Equal(3, menu.floating.Count);
		Assert.StartsWith("STREAK x3 ", menu.scoreFeed_1.Text);
		Assert.Equal(range.score.ToString(), range.scoreCountGUI.Text);
		Engine.RunSeconds(3.1f);
		Assert.Equal(1, range.targetsMissed);
		Assert.Equal(0, range.streak);
		Assert.Equal(3, range.longestStreak);
	}

	[Fact]
	public void ACivilianShotCostsPointsAndTheStreak()
	{
		// The second event puts a civilian at one of its four spawn points
		Round(1);
		Assert.Equal(6, range.totalHostileTargets);
		CountDown();
		Engine.RunSeconds(4.1f);
		while (Up.targetType != TargetType.Civilian)
			Fire();
		int before = range.score;
		Fire();
		Assert.Equal(before - 250, range.score);
		Assert.Equal(1, range.civiliansShot);
		Assert.Equal(0, range.streak);
		Assert.Equal("-250", menu.floating[menu.floating.Count - 1]);
		Assert.False(range.liveTargets[range.currentProgress - 1].gameObject.activeSelf);
	}

	[Fact]
	public void ARoundLeftToTheClockEndsFailed()
	{
		Round(0);
		CountDown();
		Engine.RunSeconds(34f);
		Assert.False(range.rangeIsActive);
		Assert.Equal(8, range.targetsMissed);
		Assert.False(menu.stagePassed);
		Assert.True(menu.results);
		Assert.Equal("Failed", GlobalControl.LASTRANGERESULT.scoreResult);
		Assert.Equal(0, PlayerPrefs.GetInt("FinaliseScore.TargetsHit"));
		Assert.Equal(8, PlayerPrefs.GetInt("FinaliseScore.TotalTargets"));
		Assert.False(range.targetContainer);
		Assert.Equal(0, Player.LadderProgress[1][1]);
	}

	[Fact]
	public void AFlawlessRoundPassesWithPlatinumAndCountsTheWeaponsShots()
	{
		Round(0);
		CountDown();
		Engine.RunSeconds(4.1f);
		for (int shot = 0; shot < 8; shot++)
			Fire();
		Engine.RunSeconds(5f);
		Assert.True(menu.stagePassed);
		Assert.True(menu.results);
		StorageManager.RangeResult result = GlobalControl.LASTRANGERESULT;
		Assert.Equal("Platinum", result.scoreResult);
		Assert.Equal(100f, result.AccuracyPercentage);
		Assert.Equal(8, result.LongestStreak);
		Assert.Equal(1, PlayerPrefs.GetInt("VO_Flawless"));
		Assert.Equal(8, StorageManager.Instance.weaponStatistics.storedWeaponStatistics[GlobalControl.weapon_G36K.weaponID].bulletsFired);
	}
}
