using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The range's gun: the menu loads an event's scene, the gun goes on its camera and fires from the
// fire pad through the centre of the view; the reload, the sights and the round's recording. The
// round itself is stood in for by Range, which counts what the gun reports.
public class RangeGunTests : Play
{
	class SpawnStarted : System.Exception { }

	// Ends the target spawning at its start (the round's part) and keeps the gun's reports
	class Range : SpawnedRangeHandler
	{
		public int shots, countdowns;
		public List<RaycastHit> hits = new List<RaycastHit>();
		public List<float> damage = new List<float>();
		public override void InitSpawnTargets() { throw new SpawnStarted(); }
		public override void RegisterShotFired() { shots++; }
		public override void RegisterHit(RaycastHit hit, float damage) { hits.Add(hit); this.damage.Add(damage); }
		public override void SetTutCounting(bool state) { shootyCounting = state; }
		public override void RangeCountDown() { countdowns++; }
	}

	MenuInterface menu;
	MenuSceneHandler scenes;
	Range range;
	RangeGunHandler gun;

	// The Events ladder's first event (a simple range) is loaded as the menu's LoadShootingRange does;
	// its scene spawns a frame later
	void Load()
	{
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Events;
		GlobalControl.CURRENTACTIVEEVENT = Ladders.ladder_Default_Events.ladderEvents[0];
		PackHandler.SpawnScene(GlobalControl.CURRENTACTIVEEVENT, scenes);
		Assert.Throws<SpawnStarted>(() => Engine.RunFrames(3));
		range = (Range)GlobalControl.CURRENTRANGEHANDLER;
	}

	// The scene with the weapon's gun (what the targets' spawning ends with), in a running round
	void Start(Weapon weapon)
	{
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
		Resources.Supply("RangePrefabs/01_Default/Prefab_DefaultRange", () => RangeScene.Range<Range>("Prefab_DefaultRange"));
		scenes = (MenuSceneHandler)GameObject.Find("/Constructor").GetComponent(typeof(MenuSceneHandler));
		Load();
		GlobalControl.ACTIVEWEAPON = weapon;
		scenes.SpawnGun(weapon);
		gun = GlobalControl.CURRENTGUNHANDLER;
		range.rangeIsActive = true;
		GlobalControl.CONTROLSENABLED = true;
		Engine.RunFrames(2);
	}

	// A finger on the screen for two frames, lifted, then a frame without it
	static void Press(float x, float y)
	{
		Input.Touch(x, y, TouchPhase.Began);
		Engine.Step();
		Input.Touch(x, y, TouchPhase.Ended);
		Engine.Step();
		Engine.RunSeconds(0.3f);
	}

	static void FirePad() { Press(1000f, 100f); }

	[Fact]
	public void TheEventsSceneSpawnsWithItsGunOnTheCameraAndARestartReplacesBoth()
	{
		Start(GlobalControl.weapon_G36K);
		Assert.Equal(GameMode.SimpleRange, GlobalControl.CURRENTGAMEMODE);
		Assert.Same(scenes, range.SceneHandler);
		Assert.Equal("Prefab_DefaultRange(Clone)", range.name);
		Assert.Same(range.transform, Camera.main.transform.parent);
		GameObject gunObject = GameObject.FindWithTag("Gun");
		Assert.Same(gunObject, GlobalControl.CURRENTRANGEGUN);
		Assert.Same(gunObject, scenes.spawnedGun);
		Assert.Equal("RangeControl_G36K", gunObject.name);
		Assert.Equal("Unsighted_Pivot", gunObject.transform.parent.name);
		Assert.Equal(30, gun.maxMagCapacity);
		Assert.Equal(30, RangeGunHandler.ammo);
		Assert.Same(gun, gunObject.GetComponentsInChildren<SimWeaponEventHandler>()[0].managerRange);
		// Once the menu has taken the ammo tokens, the round's countdown runs without the tab bar
		scenes.StartRange();
		Assert.Equal(1, range.countdowns);
		Assert.False(menu.tabBarShowing);

		Range first = range;
		Load();
		Engine.RunFrames(2);
		Assert.NotSame(first, range);
		Assert.False(first);
		Assert.False(gunObject);
		Assert.Single(Object.FindObjectsOfType(typeof(SpawnedRangeHandler)));
	}

	[Fact]
	public void AReleaseOnTheFirePadFiresThroughTheCentreOfTheView()
	{
		Start(GlobalControl.weapon_G36K);
		BoxCollider target = new GameObject("Target").AddComponent<BoxCollider>();
		target.transform.position = new Vector3(0f, 1.6f, 10f);

		// A touch away from the pad, and a finger still down, fire nothing
		Press(100f, 100f);
		Input.Touch(1000f, 100f, TouchPhase.Began);
		Engine.Step();
		Input.Touch(1000f, 100f, TouchPhase.Stationary);
		Engine.Step();
		Assert.Equal(0, range.shots);
		// Its lift fires: the round, the muzzle, the case and the shot's sound
		Engine.RunSeconds(0.3f);

		Assert.Equal(29, RangeGunHandler.ammo);
		Assert.Equal(1, range.shots);
		Assert.Same(target, Assert.Single(range.hits).collider);
		Assert.Equal(50f, range.damage[0], 3);
		Assert.True(GameObject.Find("PS_Muzzle").GetComponentsInChildren<ParticleSystem>()[0].isPlaying);
		Assert.Contains(GameObject.Find("Unsighted_Pivot").GetComponentsInChildren<Rigidbody>(), shell => shell.name == "Shell_Rifle");
		Assert.Contains(gun.GetComponents<AudioSource>(), sound => sound.isPlaying && sound.clip.name == "G36K_Fire");

		// Off target the shot counts with no hit; once the round is over nothing fires
		target.transform.position = new Vector3(5f, 0f, 10f);
		FirePad();
		Assert.Equal(2, range.shots);
		Assert.Single(range.hits);
		range.rangeIsActive = false;
		FirePad();
		Assert.Equal(28, RangeGunHandler.ammo);
	}

	[Fact]
	public void APressOnAnEmptyMagazineReloadsThePistol()
	{
		Start(GlobalControl.weapon_DESERTEAGLE);
		Assert.Equal(7, RangeGunHandler.ammo);
		RangeGunHandler.ammo = 1;
		FirePad();
		Assert.Equal(0, RangeGunHandler.ammo);
		FirePad();
		FirePad();
		Assert.Equal(1, range.shots);
		Engine.RunSeconds(1f);
		Assert.Equal(7, RangeGunHandler.ammo);
		Assert.Contains(gun.GetComponents<AudioSource>(), sound => sound.clip && sound.clip.name == "MagIn");
		FirePad();
		Assert.Equal(2, range.shots);
		Assert.Equal(6, RangeGunHandler.ammo);
	}

	[Fact]
	public void TheSightsNarrowTheViewAndResetFOVWidensIt()
	{
		Start(GlobalControl.weapon_G36K);
		range.StartCoroutine_Auto(gun.Sight(true));
		Engine.RunSeconds(0.5f);
		Assert.True(gun.isSighted);
		Assert.Equal(40f, Camera.main.fieldOfView, 3);
		Assert.Equal(GameObject.Find("Sighted_Pivot").transform.position, gun.transform.position);
		range.StartCoroutine_Auto(gun.Sight(false));
		Engine.RunSeconds(0.5f);
		Assert.Equal(60f, Camera.main.fieldOfView, 3);
		Assert.Equal(GameObject.Find("Unsighted_Pivot").transform.position, gun.transform.position);
		range.StartCoroutine_Auto(gun.Sight(true));
		Engine.RunSeconds(0.5f);
		gun.ResetFOV();
		Assert.Equal(60f, Camera.main.fieldOfView, 3);
	}

	[Fact]
	public void TheRoundsRecordingIsKeptWhenItsSceneGoes()
	{
		Start(GlobalControl.weapon_G36K);
		Transform camera = Camera.main.transform;
		PlaybackHandler.InitRecording(camera, 10);
		Assert.True(PlaybackHandler.PLAYBACK_isRecording);
		for (int frame = 0; frame < 50; frame++)
		{
			camera.localEulerAngles = new Vector3(0f, frame, 0f);
			Engine.Step();
		}
		PlaybackHandler.SaveRecording();
		Assert.False(PlaybackHandler.PLAYBACK_isRecording);
		menu.StartCoroutine_Auto(scenes.DestroyScene());
		Engine.RunFrames(3);
		Assert.False(camera);

		PlaybackInstance kept = StorageManager.Instance.playbackStorage;
		Assert.True(kept);
		// 30 samples a second over the second turned: from the start to the last frame's turn
		Assert.InRange(kept.cameraRotations.Count, 30, 31);
		Assert.Equal(0f, kept.cameraRotations[0].eulerAngles.y, 1);
		Assert.InRange(kept.cameraRotations[kept.cameraRotations.Count - 1].eulerAngles.y, 47.9f, 49.1f);
	}
}
