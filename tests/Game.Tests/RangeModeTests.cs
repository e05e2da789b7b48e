/*
 * Plays ranges end to end in the loaded Init scene and checks what the range handler,
 * GlobalControl's statics and scene objects show after simulated touches. Start saves a player
 * shaped by a setup action, restarts and loads Init. PlayEvent taps the map view's pack, ladder
 * and event and waits out the countdown, while LoadEvent reaches ranges that no map-view ladder
 * holds. Some facts build sideshow sequencers and motors from bare GameObjects to test their rules
 * without a scene. Dispose restores the game mode, active pack and G36K flashlight bonus, since
 * these statics outlive a test.
 */
using UnityEngine;
using Xunit;

// The daily and other range modes as the program plays them: the sideshow's mechanism from the
// Daily ladder, destruction and flying fruit (in no ladder, so loaded as the map view loads an
// event), the night of a weapon ladder, the range's lamps and the alley's paper target.
public class RangeModeTests : Play, System.IDisposable
{
	void System.IDisposable.Dispose()
	{
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.ACTIVEPACK = null;
		GlobalControl.FLASHLIGHTACCURACYBONUS[GlobalControl.weapon_G36K.weaponID] = 0f;
		// The explicit interface method cannot call itself by this name, so this reaches Play's
		// own Dispose.
		Dispose();
	}

	// A player past the tutorial at the menu, with the given ladder progress
	void Start(System.Action player)
	{
		// The state object is built first so the action can write to Player; Save then Restart
		// make the Init load read that record.
		Scenes.GlobalControlObject();
		player();
		Player.Save();
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
	}

	static void Tap(string path)
	{
		GameObject.Find(path).GetComponent<UIButton>().Tap();
		Engine.RunSeconds(0.1f);
	}

	// The map view's event of the default pack's ladder, through its countdown
	static void PlayEvent(int pack, int ladder, int rangeEvent)
	{
		MenuInterface.selfReference.LaunchMapView();
		Engine.RunSeconds(2f);
		Tap("MapViewPrefab(Clone)/Packs/Pack_" + pack);
		Tap("MapViewPrefab(Clone)/Ladders/Ladder_" + ladder);
		Tap("MapViewPrefab(Clone)/Events/Event_" + rangeEvent);
		// Nine seconds cover the loading fade and the countdown.
		Engine.RunSeconds(9f);
	}

	// An event as the map view loads it: the ladder and event made active, the range loaded behind
	// the fade, then the countdown
	static void LoadEvent(Ladder ladder, LadderEvent rangeEvent, int index)
	{
		rangeEvent.eventListIndex = index;
		GlobalControl.CURRENTACTIVELADDER = ladder;
		GlobalControl.CURRENTACTIVEEVENT = rangeEvent;
		MenuInterface.selfReference.LoadRange(rangeEvent);
		Engine.RunSeconds(9f);
	}

	static void Fire()
	{
		Input.Touch(1000f, 100f, TouchPhase.Began);
		Engine.RunFrames(1);
		Input.Touch(1000f, 100f, TouchPhase.Ended);
		// Half a second lets the shot register before asserts.
		Engine.RunSeconds(0.5f);
	}

	/// <summary>
	/// Read on every use, so it follows whichever range was loaded last.
	/// </summary>
	static SpawnedRangeHandler Range { get { return GlobalControl.CURRENTRANGEHANDLER; } }

	[Fact]
	public void TheDailyLaddersSideshowIsWonByTheHitsItsMechanismNeeds()
	{
		// The first spinner whose target mode, drawn from the date and the event's place, is the
		// standard one today: all six targets to hit
		int index = 0;
		// For example, with day 4 and month 2, index 0 seeds 6 and index 1 seeds 7, and the first
		// seed drawing 0 is kept; if none below 15 does, the loop stops with index 15.
		do UnityEngine.Random.seed = System.DateTime.Now.Day + System.DateTime.Now.Month + index;
		while (UnityEngine.Random.Range(0, 3) != 0 && ++index < 15);
		// Progress equal to the index makes that event the one to play, and a win raises progress
		// to index + 1.
		Start(() => Player.LadderProgress[1][6] = index);
		PlayEvent(1, 6, index);
		Assert.Equal(GameMode.SideshowRange, GlobalControl.CURRENTGAMEMODE);
		// The prefab is found by the event's eventRange name; the wheel's rotation before firing
		// is compared afterwards to show it turned.
		Transform mechanism = GameObject.Find("SpawnContainer").transform.Find("Prefab_" + Ladders.ladder_Default_Daily.ladderEvents[index].eventRange + "(Clone)");
		Quaternion turned = mechanism.Find("Wheel_0").localRotation;
		Assert.Equal(6, Range.numOfSideshowTargets);
		for (int shot = 0; shot < 6; shot++)
			Fire();
		Assert.NotEqual(turned, mechanism.Find("Wheel_0").localRotation);
		Assert.Equal(6, GlobalControl.RANGETARGETSHIT);
		Assert.NotEmpty(Range.bullseyeTextParent.GetComponentsInChildren<SideshowBullseyeUIHandler>());
		Engine.RunSeconds(12f);
		Assert.NotEqual("Failed", GlobalControl.LASTRANGERESULT.scoreResult);
		Assert.Equal(index + 1, Player.LadderProgress[1][6]);
		// The Daily ladder's results pay 10 for each bullseye
		MenuInterface menu = MenuInterface.selfReference;
		Assert.Equal("Bullseyes", menu.resultTextToggle.Text);
		// Six bullseyes at 10 each give 60 in the third prize slot.
		Assert.Equal("60", menu.resultPrizeInner[2].Text);
	}

	// The Marksman ladder lends its rifle, the Daily ladder the weapon of the server's day with a
	// sight at random; leaving the ladder gives the player his own G36K back
	[Fact]
	public void TheMarksmanAndDailyLaddersLendTheirWeaponsUntilTheLadderIsLeft()
	{
		// A fixed server clock keeps the Daily ladder's weapon the same on every run.
		GameServer.ClockStart = new System.DateTime(2026, 12, 14, 10, 0, 0, System.DateTimeKind.Utc);
		Start(() => { });
		PlayEvent(1, 8, 0);
		Assert.Equal(GlobalControl.weapon_AWSM, GlobalControl.ACTIVEWEAPON);
		Assert.Equal("RangeControl_AWSM", GlobalControl.CURRENTRANGEGUN.name);
		Assert.Equal("PST_RifleScope", StorageManager.weaponConfigs[GlobalControl.weapon_AWSM.weaponID].railAttachmentNames[3]);
		// ExitRangeEarly is a coroutine, so it is started on the menu and given four seconds;
		// leaving clears the AWSM's stored config.
		MenuInterface.selfReference.StartCoroutine_Auto(MenuInterface.selfReference.ExitRangeEarly());
		Engine.RunSeconds(4f);
		Assert.Equal(GlobalControl.weapon_G36K, GlobalControl.ACTIVEWEAPON);
		Assert.False(LoanedWeapon.isUsingLoanedWeapon);
		Assert.Null(StorageManager.weaponConfigs[GlobalControl.weapon_AWSM.weaponID]);

		// Ladder 6 lends the TMP with one sight from the listed names, and ladder 1 gives the G36K
		// back.
		Tap("MapViewPrefab(Clone)/Ladders/Ladder_6");
		Assert.Equal(GlobalControl.weapon_TMP, GlobalControl.ACTIVEWEAPON);
		Assert.Contains(StorageManager.weaponConfigs[GlobalControl.weapon_TMP.weaponID].railAttachmentNames[3], new[] {"ACOG", "Holographic", "AimReflex", "RailwayRDS", "ViperRDS", "HoloCompact", "RedCompact", "RDS3x", "RDS15x", "2xHuntingRDS", "5xTactical", "CompactVariable", "4xSpecter", "AimRangefinder", "MiniRDS", "RifleSights"});
		Tap("MapViewPrefab(Clone)/Ladders/Ladder_1");
		Assert.Equal(GlobalControl.weapon_G36K, GlobalControl.ACTIVEWEAPON);
	}

	[Fact]
	public void ASideshowRoundFailsWhenItsTimeRunsOutFirst()
	{
		Start(() => { });
		PlayEvent(1, 6, 0);
		// One shot, then 60 seconds: the time runs out, the result is Failed and ladder progress
		// stays 0.
		Fire();
		Engine.RunSeconds(60f);
		Assert.True(Range.timeRanOut);
		Assert.Equal("Failed", GlobalControl.LASTRANGERESULT.scoreResult);
		Assert.Equal(0, Player.LadderProgress[1][6]);
	}

	// A target's mark, hidden as the target's prefab holds it
	static GameObject Mark(string name)
	{
		GameObject mark = new GameObject(name);
		// The marks start hidden, so any shown afterwards were turned on by the sequencer's mode.
		mark.SetActive(false);
		return mark;
	}

	// Six targets on one part of a mechanism, in the given mode
	static SideshowTargetHandler[] Mechanism(sideshowTargetMode mode, out SideshowSequencer sequencer)
	{
		sequencer = new GameObject("Base").AddComponent<SideshowSequencer>();
		Transform part = new GameObject("Part").transform;
		SideshowTargetHandler[] targets = new SideshowTargetHandler[6];
		for (int i = 0; i < targets.Length; i++)
		{
			targets[i] = new GameObject("Target_" + i).AddComponent<SideshowTargetHandler>();
			targets[i].transform.parent = part;
			targets[i].dontHitMark = Mark("DontHit");
			targets[i].designatedMark = Mark("Designated");
			targets[i].Init(i, SideshowTargetTriggerType.none);
			// Every target is initialised and registered before InitSequence, so the mode can set
			// marks on all six at once.
			sequencer.AddTarget(targets[i].gameObject, SideshowTargetTriggerType.none);
		}
		sequencer.InitSequence(SideshowSequenceType.no_sequence, mode, 0, 30f);
		return targets;
	}

	// A mechanism's arm swinging smoothly between 0 and 60 degrees sets off from its start toward
	// its positive limit
	[Fact]
	public void ASmoothSwingSetsOffFromItsStartTowardItsPositiveLimit()
	{
		SideshowMechanismMotor arm = new GameObject("Arm").AddComponent<SideshowMechanismMotor>();
		arm.startOnSpawn = true;
		arm.smoothReversal = true;
		arm.motionLimit_negative = 0f;
		arm.motionLimit_positive = 60f;
		arm.speed = 30f;
		Engine.RunSeconds(0.5f);
		// 15 degrees along, eased: (1 - cos 45) / 2 of the way
		Assert.InRange(arm.transform.localEulerAngles.z, 7f, 11f);
		// Two seconds in all covers the full 60 degrees at 30 a second, so the arm rests at its
		// positive limit; 60.01 allows for float rounding.
		Engine.RunSeconds(1.5f);
		Assert.InRange(arm.transform.localEulerAngles.z, 58f, 60.01f);
	}

	[Fact]
	public void YesNoLeavesEveryThirdTargetAndDesignatedGoesInOrder()
	{
		SideshowSequencer sequencer;
		SideshowTargetHandler[] targets = Mechanism(sideshowTargetMode.yes_no, out sequencer);
		// yes_no makes targets 0 and 3 don't-hit, so 4 of the 6 are needed to win.
		Assert.Equal(4, sequencer.GetNumTargetsRequiredToWin());
		Assert.True(targets[0].dontHitMark.activeSelf && targets[3].isDontHit && !targets[4].isDontHit);
		targets = Mechanism(sideshowTargetMode.designated, out sequencer);
		Assert.Equal(6, sequencer.GetNumTargetsRequiredToWin());
		Assert.True(targets[0].isDesignated && targets[0].designatedMark.activeSelf);
		// Target 1 is already hit, so when 0 goes down the designation passes over it to 2 and
		// hides 0's mark.
		targets[1].isHit = true;
		targets[0].isHit = true;
		sequencer.TargetDown(targets[0]);
		Assert.True(targets[2].isDesignated && !targets[0].designatedMark.activeSelf);
	}

	[Fact]
	public void TheGridsRowsPopUpInTurnEachUntilItsTargetsAreDown()
	{
		Start(() => Player.LadderProgress[1][6] = 16);
		PlayEvent(1, 6, 16);
		Transform grid = GameObject.Find("SpawnContainer").transform.Find("Prefab_SideshowRange_G1_1(Clone)");
		// includeInactive is true so the rows not yet shown are counted too.
		SideshowTargetHandler[] rows = grid.GetComponentsInChildren<SideshowTargetHandler>(true);
		Assert.Equal(6, rows.Length);
		Assert.True(rows[0].isReady && rows[1].isReady && !rows[2].gameObject.activeSelf);
		Fire();
		Fire();
		// Two shots down rows 0 and 1, which hide, and rows 2 and 3 come up while row 4 waits.
		Assert.True(rows[2].isReady && rows[3].isReady && !rows[4].gameObject.activeSelf);
		Assert.True(rows[0].isHit && !rows[0].gameObject.activeSelf);
	}

	[Fact]
	public void ADestructionRoundIsWonByItsDestructiblesDownBeforeTheTime()
	{
		Start(() => { });
		LoadEvent(Ladders.ladder_Default_Events, LadderEvents.event_Destruction_01, 0);
		// Each shot downs one of the 5 destructibles, which hides it and plays its particle
		// effect.
		Assert.Equal(5, Range.numOfDestructionTargets);
		for (int shot = 0; shot < 5; shot++)
			Fire();
		Assert.Equal(5, GlobalControl.RANGEDESTRUCTIBLESHIT);
		Assert.False(Range.destructionTargetObject[0].activeSelf);
		Assert.True(Range.destructionTargetObject[0].GetComponent<RangeExtrasHandler>().particleEffect.isPlaying);
		Engine.RunSeconds(12f);
		Assert.NotEqual("Failed", GlobalControl.LASTRANGERESULT.scoreResult);
	}

	[Fact]
	public void FlyingFruitThrowsItsFruitFromEachSpawnInTurn()
	{
		Start(() => { });
		LoadEvent(Ladders.ladder_Default_Events, LadderEvents.event_Destruction_05, 0);
		// The event's own target object stays hidden while fruit is thrown from the spawns.
		Assert.False(Range.destructionTargetObject[0].activeSelf);
		Rigidbody[] thrown = GameObject.Find("SpawnContainer").GetComponentsInChildren<Rigidbody>();
		// Sorting by instance ID gives a fixed order, so the first two bodies can be checked
		// against spawns 0 and 1; their count matches currentProgress.
		System.Array.Sort(thrown, (a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
		Assert.Equal(Range.currentProgress, thrown.Length);
		Assert.Equal(new[] {"DestructionSpawn_0", "DestructionSpawn_1"}, new[] {thrown[0].transform.parent.name, thrown[1].transform.parent.name});
		Assert.True(thrown[0].velocity.z >= 5f);
		Fire();
		Assert.Equal(1, RangeEvent.rangeTarget_DestructableHit);
	}

	[Fact]
	public void TheNightOfAWeaponLadderTurnsTheTorchOnAtAQuarterOfItsTargets()
	{
		Start(() => { });
		// Dispose puts this bonus back to 0.
		GlobalControl.FLASHLIGHTACCURACYBONUS[GlobalControl.weapon_G36K.weaponID] = 1f;
		Ladder smg = Ladders.ladder_Default_SMG;
		LoadEvent(smg, smg.ladderEvents[9], 9);
		Assert.True(Range.isEventNightMode);
		Transform scene = GameObject.Find("Prefab_DefaultRange(Clone)").transform;
		Light torch = Camera.main.transform.Find("Torch").GetComponent<Light>();
		Assert.False(torch.enabled);
		// After nightModeTrigger shots the scene turns to night: torch on at 2.5, sun off, night
		// walls, windows and lamp 0 hidden.
		for (int shot = 0; shot < NightController.nightModeTrigger; shot++)
			Fire();
		Engine.RunSeconds(0.5f);
		Assert.True(torch.enabled);
		Assert.Equal(2.5f, torch.intensity, 3);
		Assert.False(scene.Find("Sun").GetComponent<Light>().enabled);
		Assert.Equal("Walls_Night", scene.Find("Walls").GetComponent<Renderer>().sharedMaterials[0].name);
		Assert.False(scene.Find("Windows").gameObject.activeSelf);
		Assert.False(scene.Find("Lamp_0").gameObject.activeSelf);
	}

	[Fact]
	public void AShotLampSparksScoresAndGoesDarkAtItsSecondHit()
	{
		Start(() => { });
		PlayEvent(1, 1, 0);
		Transform lamp = GameObject.Find("Prefab_DefaultRange(Clone)").transform.Find("Lamp_1");
		// Turning the camera aims the shot at the lamp; the first hit sparks and scores 1 bonus,
		// and the second scores 2 and hides the lamp.
		Camera.main.transform.LookAt(lamp);
		Fire();
		Assert.True(lamp.Find("PS_Sparks").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(1, Range.bonusPoints);
		Assert.True(lamp.gameObject.activeSelf);
		Fire();
		Assert.Equal(2, Range.bonusPoints);
		Assert.False(lamp.gameObject.activeSelf);
	}

	[Fact]
	public void APaperTargetKeepsHolesSizedByTheCalibreAndClearsThem()
	{
		Start(() => Player.Instance.extraData["alleyTutorialPlayed"] = true);
		PlayEvent(0, 0, 0);
		Transform target = GameObject.Find("TargetContainer/Target_Clamp(Clone)").transform;
		Fire();
		// The first shot leaves Decal_0 on the paper, scaled from the calibre.
		Transform hole = target.Find("Decal_0");
		// 5.56 mm (0.223 in): 1 + (5.66 - 9) * 0.1
		Assert.Equal(0.666f, hole.localScale.x, 3);
		Assert.True(Vector3.Distance(hole.position, target.Find("Paper").position) < 0.5f);
		Tap("UI-Master/RangeUI-SimpleRange/ResetButton/Reset_Target_SR");
		// Reset moves the hole rather than destroying it, so the same Transform reads its new x.
		Assert.Equal(-14.12f, hole.position.x, 2);
	}
}
