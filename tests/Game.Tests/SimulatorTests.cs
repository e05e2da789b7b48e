using UnityEngine;
using Xunit;

// The weapon simulator: the menu's showcase loads the active weapon, and the weapon's controls are
// worked by touches on its trigger colliders, as a player's finger does.
public class SimulatorTests : Play
{
	MenuInterface menu;
	SimWeaponManager weapon;

	// The menu, its showcase with the weapon (its prefab first changed by prepare, if given), and
	// the simulator opened on it
	void Simulator(Weapon gun, bool limitedAmmo = true, System.Action prepare = null)
	{
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		if (prepare != null) prepare();
		menu = MenuInterface.selfReference;
		gun.itemPurchased = true;
		GlobalControl.SELFREFERENCE.EquipWeapon(gun);
		menu.LaunchShowcase();
		Engine.RunSeconds(1f);
		menu.LoadSimulator();
		menu.SetSimLimitedAmmo(limitedAmmo ? 1 : 0);
		Engine.RunFrames(2);
		weapon = GameObject.FindWithTag("LocalControl").GetComponent<SimWeaponManager>();
	}

	// The weapon's prefab without some of its parts, as a weapon built without them
	static SimWeaponManager Without(Weapon gun, params string[] parts)
	{
		GameObject prefab = (GameObject)Resources.Load("Guns/" + gun.packPath + "/SimControl_" + gun.shortNameOfItem);
		foreach (string part in parts) prefab.transform.Find(gun.shortNameOfItem + "/" + part).name = "No" + part;
		return prefab.GetComponent<SimWeaponManager>();
	}

	static Vector2 At(string part) { return Camera.main.WorldToScreenPoint(GameObject.Find(part).transform.position); }

	// A finger on the part for some frames, lifted, and one frame without it
	static void Press(string part, int frames = 2)
	{
		Vector2 at = At(part);
		Input.Touch(at.x, at.y, TouchPhase.Began);
		Engine.Step();
		for (int i = 1; i < frames; i++) { Input.Touch(at.x, at.y, TouchPhase.Stationary); Engine.Step(); }
		Input.Touch(at.x, at.y, TouchPhase.Ended);
		Engine.Step();
		Engine.RunSeconds(0.3f);
	}

	// A finger put on the part and moved by (dx, dy) pixels over some frames, then lifted
	static void Drag(string part, float dx, float dy, int steps = 4)
	{
		Vector2 at = At(part);
		Input.Touch(at.x, at.y, TouchPhase.Began);
		Engine.Step();
		for (int i = 1; i <= steps; i++) { Input.Touch(at.x + dx * i / steps, at.y + dy * i / steps, TouchPhase.Moved); Engine.Step(); }
		Input.Touch(at.x + dx, at.y + dy, TouchPhase.Ended);
		Engine.Step();
		Engine.Step();
	}

	[Fact]
	public void TheChargedRifleFiresAndTheNextRoundComesIn()
	{
		Simulator(GlobalControl.weapon_G36K);
		Assert.Equal(30, weapon.GetAmmo());
		Assert.Equal(ChamberState.Empty, weapon.receiverProperties.chamberState);

		Press("C_Trigger");
		Assert.Equal(0, weapon.shotsFired);
		Assert.Equal(30, weapon.GetAmmo());

		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Assert.Equal(ChamberState.Loaded, weapon.receiverProperties.chamberState);
		Assert.Equal(29, weapon.GetAmmo());
		Assert.Equal(SlidePosition.Returned, weapon.slideClass.position);

		Press("C_Trigger");
		Assert.Equal(1, weapon.shotsFired);
		Engine.RunSeconds(0.5f);
		Assert.Equal(ChamberState.Loaded, weapon.receiverProperties.chamberState);
		Assert.Equal(28, weapon.GetAmmo());
		Assert.Contains(weapon.GetComponentsInChildren<Rigidbody>(), shell => shell.name == "Shell_Rifle");
		Assert.True(GameObject.Find("PS_Muzzle").GetComponentsInChildren<ParticleSystem>()[0].isPlaying);
	}

	// A bolt action fires once a working of its bolt
	[Fact]
	public void TheBoltActionFiresOnceABolt()
	{
		Simulator(GlobalControl.weapon_AWSM);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Press("C_Trigger");
		Press("C_Trigger");
		Assert.Equal(1, weapon.shotsFired);
		Assert.Equal(ChamberState.Fired, weapon.receiverProperties.chamberState);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Assert.Equal(ChamberState.Loaded, weapon.receiverProperties.chamberState);
		Press("C_Trigger");
		Assert.Equal(2, weapon.shotsFired);
	}

	// An open bolt fires only from the back, where it stays once pulled
	[Fact]
	public void TheOpenBoltFiresFromTheBack()
	{
		Simulator(GlobalControl.weapon_M3);
		Press("C_Trigger");
		Assert.Equal(0, weapon.shotsFired);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Assert.Equal(SlidePosition.Extended, weapon.slideClass.position);
		Press("C_Trigger");
		Assert.Equal(1, weapon.shotsFired);
		Assert.Equal(29, weapon.GetAmmo());
	}

	// Without case ports no cases show, but rounds still feed, fire and run out
	[Fact]
	public void AWeaponWithoutCasePortsFeedsAndEmpties()
	{
		Simulator(GlobalControl.weapon_G36K, true, () => Without(GlobalControl.weapon_G36K, "Z_AmmoEjection", "Z_AmmoFeed"));
		weapon.SetAmmo(2);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Assert.Equal(ChamberState.Loaded, weapon.receiverProperties.chamberState);
		Press("C_Trigger");
		Engine.RunSeconds(0.5f);
		Assert.Equal(1, weapon.shotsFired);
		Assert.Equal(0, weapon.GetAmmo());
		Assert.Equal(ChamberState.Loaded, weapon.receiverProperties.chamberState);
	}

	// An open bolt with no slide part, held back, runs home on an empty magazine without firing
	[Fact]
	public void AnOpenBoltWithoutASlidePartRunsHomeOnAnEmptyMagazine()
	{
		Simulator(GlobalControl.weapon_M3, true, () => Without(GlobalControl.weapon_M3, "Z_SlideRoot").slideClass.position = SlidePosition.Extended);
		weapon.SetAmmo(0);
		Press("C_Trigger");
		Engine.RunSeconds(1f);
		Assert.Equal(0, weapon.shotsFired);
		Assert.Equal(SlidePosition.Returned, weapon.slideClass.position);
	}

	[Fact]
	public void TheSelectorGivesBurstFullAndSafe()
	{
		Simulator(GlobalControl.weapon_G36K);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);

		Press("C_FMSwitch");
		Assert.Equal(FireModes.Burst, weapon.receiverProperties.fireMode);
		Press("C_Trigger", 20);
		Assert.Equal(3, weapon.shotsFired);

		Press("C_FMSwitch");
		Assert.Equal(FireModes.Full, weapon.receiverProperties.fireMode);
		Press("C_Trigger", 20);
		Assert.InRange(weapon.shotsFired, 7, 11);

		// Past Full the lever comes back: Burst, Semi, Safe, which fires nothing
		Press("C_FMSwitch");
		Press("C_FMSwitch");
		Press("C_FMSwitch");
		Assert.Equal(FireModes.Safe, weapon.receiverProperties.fireMode);
		int shots = weapon.shotsFired;
		Press("C_Trigger", 5);
		Assert.Equal(shots, weapon.shotsFired);
	}

	[Fact]
	public void ThePistolsSafetyHammerAndSlideRelease()
	{
		Simulator(GlobalControl.weapon_DESERTEAGLE);
		// Safety on: the hammer is let down and the slide does not move
		Press("C_Safety");
		Assert.True(weapon.safetyProperties.safetyEngaged);
		Assert.Equal(HingeState.Up, weapon.hammerClass.hammerState);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Assert.Equal(ChamberState.Empty, weapon.receiverProperties.chamberState);
		Press("C_Safety");
		Assert.False(weapon.safetyProperties.safetyEngaged);

		// Racking the slide cocks the hammer and chambers a round
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Assert.Equal(HingeState.Down, weapon.hammerClass.hammerState);
		Assert.Equal(ChamberState.Loaded, weapon.receiverProperties.chamberState);

		// The last round leaves the slide held back
		for (int i = 0; i < 7; i++) Press("C_Trigger");
		Engine.RunSeconds(0.5f);
		Assert.Equal(7, weapon.shotsFired);
		Assert.True(weapon.slideClass.releaseEngaged);
		Assert.Equal(SlidePosition.Extended, weapon.slideClass.position);

		// A fresh magazine, then the release sends the slide home with a round
		Drag("C_Magazine", 0f, -30f);
		Engine.RunSeconds(2f);
		Assert.Equal(7, weapon.GetAmmo());
		Press("C_SlideRelease");
		Engine.RunSeconds(1f);
		Assert.False(weapon.slideClass.releaseEngaged);
		Assert.Equal(ChamberState.Loaded, weapon.receiverProperties.chamberState);
		Assert.Equal(6, weapon.GetAmmo());
	}

	[Fact]
	public void TheMagazineComesOutAndAFullOneGoesIn()
	{
		Simulator(GlobalControl.weapon_G36K);
		weapon.SetAmmo(3);
		AnimationState tilt = SimWeaponManager.WEAPON.animation["G36K_MagTilt"];
		// Gripped and let go: the magazine tilts and rocks back from the end of the clip
		Vector2 at = At("C_Magazine");
		Input.Touch(at.x, at.y, TouchPhase.Began);
		Engine.Step();
		Input.Touch(at.x, at.y, TouchPhase.Ended);
		Engine.Step();
		Engine.Step();
		Assert.True(tilt.enabled);
		Assert.True(tilt.speed < 0f && tilt.time > tilt.length / 2f);
		Assert.Equal(3, weapon.GetAmmo());

		int reloads = weapon.reloadsPerformed;
		Drag("C_Magazine", 0f, -30f);
		Assert.Equal(0, weapon.GetAmmo());
		Engine.RunSeconds(2f);
		Assert.Equal(30, weapon.GetAmmo());
		Assert.Equal(reloads + 1, weapon.reloadsPerformed);
	}

	[Fact]
	public void TheRevolverTurnsAChamberEachPullAndReloadsOnAShake()
	{
		Simulator(GlobalControl.weapon_Striker);
		CylinderProperties cylinder = weapon.cylinderProperties;
		Assert.Equal(12, cylinder.chamberCount);
		Press("C_Trigger");
		Engine.RunSeconds(0.5f);
		Press("C_Trigger");
		Engine.RunSeconds(0.5f);
		Assert.Equal(2, weapon.shotsFired);
		Assert.Equal(ChamberState.Fired, cylinder.chamberStates[0]);
		Assert.Equal(ChamberState.Fired, cylinder.chamberStates[1]);
		Assert.Equal(2, cylinder.activeChamber);
		Assert.Equal(60f, cylinder.cylinder.localEulerAngles.x, 1);

		// A swipe down the drum spins it once round, to stop on the chamber it left
		Vector2 at = At("C_Cylinder");
		for (int i = 0; i <= 4; i++)
		{
			Input.Touch(at.x, at.y + 80f - 40f * i, i == 0 ? TouchPhase.Began : TouchPhase.Moved);
			Engine.Step();
		}
		Engine.RunFrames(3);
		Assert.NotEqual(60f, cylinder.cylinder.localEulerAngles.x, 1);
		Engine.RunSeconds(1f);
		Assert.Equal(60f, cylinder.cylinder.localEulerAngles.x, 1);

		Press("C_CylinderLatch");
		Engine.RunSeconds(1f);
		Input.PressKey("r");
		Engine.RunFrames(2);
		Engine.RunSeconds(3f);
		Assert.All(cylinder.chamberStates, state => Assert.Equal(ChamberState.Loaded, state));
	}

	[Fact]
	public void TheP90MagazineFlipsUpAndIsReplaced()
	{
		Simulator(GlobalControl.weapon_P90);
		weapon.SetAmmo(10);
		Drag("C_Attachment", 0f, 25f);
		Engine.RunSeconds(3f);
		Assert.Equal(50, weapon.GetAmmo());
	}

	[Fact]
	public void TheSightsFlipAndTheBoltReleaseSendsALockedBoltHome()
	{
		Simulator(GlobalControl.weapon_G36K);
		Press("C_VerticalIronSights");
		Engine.RunSeconds(1f);
		Assert.Equal(270f, GameObject.Find("Z_IronSight").transform.localEulerAngles.x, 1);

		// Pulled back over an empty magazine the bolt stays back until the release is pressed
		weapon.SetAmmo(0);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Assert.True(weapon.slideClass.releaseEngaged);
		Drag("C_Magazine", 0f, -30f);
		Engine.RunSeconds(2f);
		Press("C_Attachment");
		Assert.False(weapon.slideClass.releaseEngaged);
		Assert.Equal(SlidePosition.Returned, weapon.slideClass.position);
		Assert.Equal(ChamberState.Loaded, weapon.receiverProperties.chamberState);
	}

	[Fact]
	public void LeavingTheWeaponKeepsItsStatisticsAndTenThousandShotsEarnTheAchievement()
	{
		Simulator(GlobalControl.weapon_G36K, false);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Press("C_Trigger");
		Press("C_Trigger");
		GlobalControl.weapon_DESERTEAGLE.itemPurchased = true;
		menu.ToggleSimMyGuns(false);
		GameObject.Find("UI-Master/GunSelectionUI/Gun_DESERTEAGLE").GetComponent<UIButton>().Tap();
		Engine.RunSeconds(3f);
		Assert.Equal("SimControl_DESERTEAGLE", GameObject.FindWithTag("LocalControl").name);
		StorageManager.WeaponStatistic stats = StorageManager.Instance.weaponStatistics.storedWeaponStatistics[GlobalControl.weapon_G36K.weaponID];
		Assert.Equal(2, stats.bulletsFired);
		Assert.Equal(1, stats.timesReloaded);

		// The next start reads them back; one more shot past 10000 earns the achievement once
		stats.bulletsFired = 9999;
		StorageManager.Instance.saveStats("WeaponStatistics");
		Restart();
		Simulator(GlobalControl.weapon_G36K, false);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Press("C_Trigger");
		Assert.Contains("Achievement earned: Ten Thousand Rounds", Lines);
		Assert.Equal("TEN THOUSAND ROUNDS", menu.achEarnedText.Text);
		// A new start knows it from the saved player alone
		Restart();
		Achievements.forcedAchievements[0].RelockResetDate();
		Simulator(GlobalControl.weapon_G36K, false);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Press("C_Trigger");
		Assert.DoesNotContain("Achievement earned: Ten Thousand Rounds", Lines);
	}

	[Fact]
	public void TheSimulatorScreenOpensOnTheLiveWeaponAndMyGunsSwitchesIt()
	{
		Simulator(GlobalControl.weapon_G36K);
		Assert.Equal(GameMode.Simulator, GlobalControl.CURRENTGAMEMODE);
		Assert.True(menu.transform.Find("SimulatorUI").gameObject.activeSelf);
		Assert.False(menu.tabBarShowing);
		Assert.All(GameObject.Find("Triggers").GetComponentsInChildren<BoxCollider>(), trigger => Assert.True(trigger.enabled));

		menu.ToggleSimMyGuns(false);
		Assert.True(menu.transform.Find("GunSelectionUI").gameObject.activeSelf);
		Assert.Equal("G36K", menu.transform.Find("GunSelectionUI/Gun_G36K").GetComponent<UIButton>().Text);
		menu.ToggleSimMyGuns(true);
		Assert.True(menu.transform.Find("SimulatorUI").gameObject.activeSelf);
		Assert.False(menu.transform.Find("GunSelectionUI").gameObject.activeSelf);

		// Another owned weapon from My Guns replaces the rifle, built from its own markers
		GlobalControl.weapon_DESERTEAGLE.itemPurchased = true;
		menu.ToggleSimMyGuns(false);
		menu.transform.Find("GunSelectionUI/Gun_DESERTEAGLE").GetComponent<UIButton>().Tap();
		Engine.RunSeconds(3f);
		GameObject pistol = GameObject.FindWithTag("LocalControl");
		Assert.Equal("SimControl_DESERTEAGLE", pistol.name);
		Assert.Single(GameObject.FindGameObjectsWithTag("LocalControl"));
		Assert.Equal(7, pistol.GetComponent<SimWeaponManager>().GetAmmo());
		Assert.NotNull(pistol.GetComponent<LogicHammer>());
		Assert.NotNull(pistol.GetComponent<LogicSafety>());
		Assert.Null(pistol.GetComponent<FireSelectLogic>());
		Assert.Null(pistol.GetComponent<CylinderLogic>());
		Assert.Equal("Desert Eagle", menu.tabBarWeaponName.Text);
		Assert.True(menu.transform.Find("SimulatorUI").gameObject.activeSelf);
	}

	[Fact]
	public void TheTutorialFollowsTheWeaponToItsReload()
	{
		Simulator(GlobalControl.weapon_G36K);
		SpriteText text = GameObject.Find("UI-Master/SimTutorialText").GetComponent<SpriteText>();
		Assert.Equal("Pull back the charging handle to load a round.", text.Text);
		Drag("Z_Slide", 60f, 0f);
		Engine.RunSeconds(1f);
		Assert.Equal("Tap the trigger to fire.", text.Text);
		weapon.SetAmmo(0);
		Press("C_Trigger");
		Engine.RunSeconds(0.5f);
		Assert.Equal("Drag the magazine down to reload.", text.Text);
		Drag("C_Magazine", 0f, -30f);
		Engine.RunSeconds(2f);
		Assert.True(text.IsHidden());
		Assert.False(weapon.GetComponent<SimManager>().GetTutorialActive());
	}
}
