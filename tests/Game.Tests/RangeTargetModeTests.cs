using System.Linq;
using UnityEngine;
using Xunit;

// Handlers of the range modes no ladder turns on: hostages among the first targets, the nominated
// and wave ranges with the round's settings their scene would hold
public class HostageRange : SpawnedRangeHandler
{
	public override void GenerateDifficultySequences()
	{
		base.GenerateDifficultySequences();
		useHostageTargets = true;
		hostageTargetSequence = new int[] {0, 1, 2, 3};
		hostageDefaultPosition = Vector3.right;
	}
}

public class NominatedRange : SpawnedRangeHandler
{
	public NominatedRange() { nomTargetRangeLength = 2; nomTargetMaxPopups = 4; nomTargetUptime = 5f; nomTargetTimeBetweenRounds = 1f; }
}

// The range's other modes as the program plays them: zombies, the multi-target range and its final
// slow motion, hostages, the nominated and wave ranges, the marksman's sway and camera bounds.
public class RangeTargetModeTests : Play, System.IDisposable
{
	static SpawnedRangeHandler Range { get { return GlobalControl.CURRENTRANGEHANDLER; } }

	void System.IDisposable.Dispose()
	{
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.ACTIVEPACK = null;
		GlobalControl.BIPODSTABILITYBONUS[GlobalControl.weapon_AWSM.weaponID] = 0f;
		Time.timeScale = 1f;
		Dispose();
	}

	// A player past the tutorial with every ladder's events open, holding the weapon
	void Start(Weapon weapon)
	{
		Scenes.GlobalControlObject();
		weapon.itemPurchased = true;
		GlobalControl.ACTIVEWEAPON = weapon;
		for (int ladder = 0; ladder < Player.LadderProgress[1].Length; ladder++)
			Player.LadderProgress[1][ladder] = GlobalControl.LADDERS[1][ladder].ladderEvents.Length;
		Player.Save();
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
	}

	// The event of the default pack's ladder, picked on the map view, counted down
	static void PlayEvent(int ladder, int eventIndex)
	{
		PickEvent(ladder, eventIndex);
		StartOfRound();
	}

	static void PickEvent(int ladder, int eventIndex)
	{
		MenuInterface.selfReference.LaunchMapView();
		Engine.RunSeconds(2f);
		foreach (string button in new[] {"Ladders/Ladder_" + ladder, "Events/Event_" + eventIndex})
		{
			GameObject.Find("MapViewPrefab(Clone)/" + button).GetComponent<UIButton>().Tap();
			Engine.RunSeconds(0.1f);
		}
	}

	// Runs to the end of the countdown
	static void StartOfRound()
	{
		while (!Range || !Range.rangeIsActive)
			Engine.RunFrames(1);
	}

	// An event no ladder lists, loaded as the map view loads one
	static void PlayUnlisted(LadderEvent rangeEvent)
	{
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Practice;
		GlobalControl.CURRENTACTIVEEVENT = rangeEvent;
		MenuInterface.selfReference.LoadRange(rangeEvent);
		StartOfRound();
	}

	// The player turns the view to the point (the aiming controls stand in) and fires
	static void Fire(Vector3 point)
	{
		Range.playerCamera.transform.LookAt(point);
		Input.Touch(1000f, 100f, TouchPhase.Began);
		Engine.RunFrames(1);
		Input.Touch(1000f, 100f, TouchPhase.Ended);
		Engine.RunFrames(2);
	}

	static string Label(string name)
	{
		return GameObject.Find("UI-Master/RangeUI-Started/RangeTopUIPanel/TabbackgroundParentRight/" + name).GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void ZombiesComeOnRunnersFirstAndOverrunThePlayer()
	{
		Start(GlobalControl.weapon_G36K);
		PlayEvent(14, 7);
		// Halfway up the ladder: 15 zombies of the three kinds in turn, one runner, 1.5 times as fast
		Assert.Equal(15, Range.liveTargets.Length);
		Assert.Equal(new[] {200, 250, 300}, new[] {Range.liveTargets[0].maxDamage, Range.liveTargets[1].maxDamage, Range.liveTargets[2].maxDamage});
		Assert.Equal(TargetType.Zombie3, Range.liveTargets[2].targetType);
		// The round's hit points are its zombies' health: 5 of each kind
		Assert.Equal(5 * (200 + 250 + 300), Range.totalHitPoints);
		Engine.RunSeconds(2.5f);
		ZombieHandler runner = Range.zombieMovers[0].GetComponent<ZombieHandler>(), walker = Range.zombieMovers[1].GetComponent<ZombieHandler>();
		Assert.True(Range.liveTargets[0].zombieRunner);
		Assert.Equal(RangeEvent.zombieRunnerSpeed, runner.zombieAnimationSpeed);
		Assert.False(Range.liveTargets[1].zombieRunner);
		Assert.Equal(1.5f, walker.zombieAnimationSpeed);
		// The path's jump slows the runner; the next speed change after it gives his speed back,
		// the one after that slows him again
		AnimationState path = Range.zombieMovers[0].Cast<AnimationState>().Single(state => state.enabled);
		Assert.Equal(0.85f, path.speed);
		runner.ChangeAnimSpeed(1f);
		Assert.Equal(RangeEvent.zombieRunnerSpeed, path.speed);
		runner.ChangeAnimSpeed(1f);
		Assert.Equal(0.85f, path.speed);
		// The timer runs beside the round's loop
		string time = Label("TimeCountLabel");
		Engine.RunFrames(5);
		Assert.NotEqual(time, Label("TimeCountLabel"));
		// A zombie at the player's feet takes a shot of the G36K; those there scratch him to death
		Fire(new Vector3(0f, 0f, 0.05f));
		float damage = 0f;
		foreach (TargetHandler zombie in Range.liveTargets)
			damage += zombie.damageTaken;
		Assert.Equal(50f, damage);
		Engine.RunSeconds(4f);
		Assert.True(RangeEvent.playerHealth < 100f);
		Assert.True(Range.zombieScratchParent.transform.childCount > 0);
		Engine.RunSeconds(30f);
		Assert.True(Range.playerDied);
		Assert.Equal("Failed", GlobalControl.LASTRANGERESULT.scoreResult);
	}

	[Fact]
	public void TheMultiTargetRangeEndsInSlowMotionOnTheLastHit()
	{
		Start(GlobalControl.weapon_G36K);
		PlayEvent(0, 0);
		Assert.Equal(4, Range.liveTargetObjects.Length);
		Engine.RunFrames(5);
		Assert.All(Range.liveTargetObjects, target => Assert.True(target.activeSelf));
		for (int shot = 0; shot < 4; shot++)
			Fire(new Vector3(0f, 1.6f, 30f));
		Engine.RunFrames(1);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.False(GlobalControl.CURRENTRANGEGUN.activeSelf);
		Engine.RunSeconds(1f);
		Assert.True(Range.mainCamTrans.position.z > 1f);
		Assert.Equal(1f, Time.timeScale);
		Engine.RunSeconds(8f);
		Assert.Equal(4, PlayerPrefs.GetInt("FinaliseScore.TargetsHit"));
	}

	// The Events ladder's eleventh event of 21, halfway up: some targets move at 1.5 m/s, some take
	// 75, multi-targets and a hostage come in; none shoots yet
	static void HalfwayUpTheLadder()
	{
		PlayEvent(1, 10);
		Assert.Equal(1.5f, Range.targetMoveSpeed);
		Assert.False(Range.useShootyTargets);
	}

	static TargetHandler WhenUp(TargetHandler target)
	{
		while (!target.isReady)
			Engine.RunFrames(1);
		return target;
	}

	[Fact]
	public void AMovingTargetGoesAlongItsSpawnPointsOffsetAndEndsAsItSays()
	{
		Start(GlobalControl.weapon_G36K);
		HalfwayUpTheLadder();
		TargetHandler mover = WhenUp(Range.liveTargets.First(target => target.targetHasMovement));
		Vector3 start = mover.transform.position, offset = mover.targetMoveOffset;
		Engine.RunSeconds(0.5f);
		Assert.InRange(Vector3.Distance(start + offset.normalized * 0.75f, mover.transform.position), 0f, 0.05f);
		// 2.25 m travelled, past its end, before its up time is out
		Engine.RunSeconds(1f);
		switch (mover.targetMovementEndAction)
		{
			case TargetMoveType.PingPong:
				Assert.True(mover.isReady);
				Assert.InRange(Vector3.Distance(start + offset * (Mathf.PingPong(2.25f, offset.magnitude) / offset.magnitude), mover.transform.position), 0f, 0.05f);
				break;
			case TargetMoveType.Drop:
				Assert.False(mover.gameObject.activeSelf);
				Assert.Equal(start + offset, mover.transform.position);
				break;
			default:
				Assert.True(mover.isReady);
				Assert.Equal(start + offset, mover.transform.position);
				break;
		}
	}

	[Fact]
	public void AnArmouredTargetShowsItsArmourAndTakesTwoShotsOfTheG36K()
	{
		Start(GlobalControl.weapon_G36K);
		HalfwayUpTheLadder();
		TargetHandler armoured = WhenUp(Range.liveTargets.First(target => target.maxDamage > Range.targetHealthDefault));
		Assert.Equal(75, armoured.maxDamage);
		Assert.True(armoured.transform.Find("TargetStrut/Target/BodyArmour").gameObject.activeSelf);
		Fire(armoured.transform.position);
		Assert.True(armoured.isReady);
		Fire(armoured.transform.position);
		Assert.False(armoured.isReady);
		Assert.Equal(1, GlobalControl.RANGETARGETSHIT);
	}

	[Fact]
	public void MultiTargetsComeUpBesideTheirTargetAndAHostageStandsByHis()
	{
		Start(GlobalControl.weapon_G36K);
		HalfwayUpTheLadder();
		int[] sequence = Range.currentRangeSequence;
		int multiAt = Enumerable.Range(0, sequence.Length).First(n => Range.multiTargetSequence.Contains(sequence[n]));
		TargetHandler hostage = Range.hostageLiveTargets[0];
		int hostageAt = System.Array.FindIndex(Range.liveTargets, live => live.hostageTargetName == hostage.name);
		// In the order they come up
		foreach (int n in new[] {multiAt, hostageAt}.OrderBy(n => n))
		{
			TargetHandler target = WhenUp(Range.liveTargets[n]);
			Engine.RunFrames(3);
			if (n == multiAt)
				for (int side = 0; side < 2; side++)
				{
					Assert.True(Range.multiLiveTargets[side].isReady);
					Assert.Equal(1.5f, Mathf.Abs(Range.multiLiveTargets[side].transform.position.x - target.popupPosition.x), 3);
				}
			else
			{
				Assert.True(hostage.isReady);
				Assert.Equal(target.transform, hostage.transform.parent);
			}
		}
	}

	// The ladder's last event: its targets shoot back, which the first such range warns of; those left
	// up shoot the player, and his death fails the round
	[Fact]
	public void ShootingTargetsLeftUpKillThePlayerAndFailTheRound()
	{
		Start(GlobalControl.weapon_G36K);
		MenuInterface menu = MenuInterface.selfReference;
		PickEvent(1, 20);
		Engine.RunSeconds(3f);
		Assert.StartsWith("Some targets shoot back", menu.rangeTutorialPopupHandler.bodyText.Text);
		Assert.False(Range.rangeIsActive);
		GameObject.Find("Pop-Ups/RangeTutorialPopup/RTP_Align/RTP_OkayBtn").GetComponent<UIButton>().Tap();
		StartOfRound();
		int shooter = Enumerable.Range(1, Range.currentRangeSequence.Length - 1).First(n => Range.shootyTargetSequence.Contains(Range.currentRangeSequence[n]));
		TargetHandler target = WhenUp(Range.liveTargets[shooter]);
		float health = RangeEvent.playerHealth;
		Engine.RunSeconds(Range.targetShootDelay + 0.05f);
		Assert.True(target.isShootyTarget);
		Assert.Equal(health - 25f, RangeEvent.playerHealth);
		Assert.Equal(RangeEvent.playerHealth / 100f, menu.rangeHPBar.currentValue);
		while (Range.rangeIsActive)
			Engine.RunFrames(1);
		Assert.True(Range.playerDied);
		Engine.RunSeconds(5f);
		Assert.Equal("Failed", GlobalControl.LASTRANGERESULT.scoreResult);
	}

	[Fact]
	public void HostagesGoDownWithTheirTargetAndThreeShotEndTheRound()
	{
		Start(GlobalControl.weapon_AWSM);
		Resources.Supply("RangePrefabs/01_Default/Prefab_DefaultRange", () => RangeScene.Range<HostageRange>("Prefab_DefaultRange"));
		PlayEvent(8, 0);
		TargetHandler hostage = Range.hostageLiveTargets[0];
		Assert.True(hostage.isReady);
		// The target it stands by is shot: the hostage goes down with it, costing nothing
		Fire(new Vector3(0f, 1.6f, 100f));
		Engine.RunSeconds(0.5f);
		Assert.False(hostage.gameObject.activeSelf);
		Assert.Equal(Range.targetContainer.transform, hostage.transform.parent);
		Assert.Equal(0, Range.hostagesShot);
		// Each next target's hostage shot: a penalty each, and the third ends the round
		for (int shot = 1; shot <= 3; shot++)
		{
			int score = Range.score;
			Fire(Range.hostageLiveTargets[shot].transform.position);
			Assert.Equal(shot, Range.hostagesShot);
			Assert.Equal(score - Range.civilianPenalty, Range.score);
			Engine.RunSeconds(3.5f);
		}
		Assert.False(Range.rangeIsActive);
		Engine.RunSeconds(5f);
		Assert.Equal("Failed", GlobalControl.LASTRANGERESULT.scoreResult);
	}

	[Fact]
	public void TheNominatedTargetShowsTheSignsWeapon()
	{
		// Nom_01 is in no ladder: it plays only when loaded by the range code
		Start(GlobalControl.weapon_G36K);
		Resources.Supply("RangePrefabs/01_Default/Prefab_DefaultRange", () => RangeScene.Range<NominatedRange>("Prefab_DefaultRange"));
		PlayUnlisted(LadderEvents.event_Nom_01);
		for (int round = 0; round < 2; round++)
		{
			TargetHandler nominated = Range.liveTargets[Range.currentNominatedTargetIndex];
			Transform sign = Range.nominatedIndicator.transform;
			string shown = null;
			foreach (Transform icon in sign)
				if (icon.gameObject.activeSelf) shown = icon.name;
			Assert.True(Range.nominatedIndicator.activeSelf);
			foreach (TargetHandler target in Range.liveTargets)
			{
				bool same = target.transform.Find("TargetStrut/Target/NominationIcons/" + shown).gameObject.activeSelf;
				Assert.Equal(target == nominated, same);
				Assert.True(target.isReady);
			}
			Fire(nominated.transform.position);
			Engine.RunFrames(2);
			Assert.False(Range.nominatedIndicator.activeSelf);
			Assert.All(Range.liveTargets, target => Assert.False(target.isReady));
			Engine.RunSeconds(1.5f);
		}
		Assert.False(Range.nominatedIndicator);
		Engine.RunSeconds(8f);
		Assert.True(GameObject.Find("UI-Master/RangeUI-AnimatedResults").activeSelf);
	}

	[Fact]
	public void TheWaveRangeWaitsForThePlayerToLeave()
	{
		// Wave_01 is in no ladder either; its targets stay down and the round runs until left
		Start(GlobalControl.weapon_G36K);
		Resources.Supply("RangePrefabs/01_Default/Prefab_DefaultRange", () => RangeScene.Range<NominatedRange>("Prefab_DefaultRange"));
		PlayUnlisted(LadderEvents.event_Wave_01);
		Assert.Equal(4, Range.liveTargets.Length);
		Engine.RunSeconds(60f);
		Assert.True(Range.rangeIsActive);
		Assert.All(Range.liveTargetObjects, target => Assert.False(target.activeSelf));
		MenuInterface.selfReference.SendMessage("ExitRangeEarly");
		Engine.RunSeconds(3f);
		Assert.False(Range.rangeIsActive);
	}

	[Fact]
	public void TheMarksmansRifleSwaysByItsBuildWithinTheEventsBounds()
	{
		Start(GlobalControl.weapon_AWSM);
		PlayEvent(8, 0);
		WeaponCharacteristics rifle = GlobalControl.weapon_AWSM.characteristics;
		Assert.Equal(0.02f * rifle.weight / rifle.barrelLength, GlobalControl.swayTracker, 5);
		Assert.Equal("30m", Label("TargetDistanceLabel"));
		Engine.RunSeconds(3f);
		Assert.NotEqual(Quaternion.identity, GlobalControl.CURRENTRANGEGUN.transform.localRotation);
		// The view is kept within the event's bounds across and the marksman's up and down
		Assert.Equal(new Vector4(-20f, 20f, -20f, 15f), ClampCameraRotation.GetCameraBounds());
		Assert.Equal(20f, ClampCameraRotation.ClampRotation(35f, ClampCameraRotation.horizontalCameraBounds));
		Assert.Equal(340f, ClampCameraRotation.ClampRotation(300f, ClampCameraRotation.horizontalCameraBounds));
		Assert.Equal(350f, ClampCameraRotation.ClampRotation(350f, ClampCameraRotation.horizontalCameraBounds));
	}

	[Fact]
	public void ABipodSteadiesTheRifleOnlyOnAMarksmanLadder()
	{
		Start(GlobalControl.weapon_AWSM);
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_AWSM;
		GlobalControl.BIPODSTABILITYBONUS[GlobalControl.weapon_AWSM.weaponID] = 0.5f;
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Rifle;
		WeaponSway.Sway();
		float free = GlobalControl.swayTracker;
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Marksman;
		WeaponSway.Sway();
		Assert.Equal(free * 0.4f, GlobalControl.swayTracker, 5);
	}
}
