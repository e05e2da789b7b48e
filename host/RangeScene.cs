// The range's prefabs, which the unwritten assets hold: the range scenes of the packs (RangePrefabs/<pack>/Prefab_<range>), the range guns (Guns/<pack>/RangeControl_<name>) and their fire pad.
// A scene's player camera stands at the shooting line, at eye height, looking along +z (the alley's
// along -z), so a shot through the centre of the view runs along the z axis. The gun's muzzle and case ports are prefab parts
// (Engine.PrefabParts), so no gun finds none.
using UnityEngine;

public static class RangeScene
{
	static readonly string[] Parts = {"PS_Root", "Z_AmmoEjection", "PE_MuzzleSuppressed"};

	public static void Supply()
	{
		Engine.PrefabParts.UnionWith(Parts);
		Resources.Supply("RangePrefabs/00_ShootingAlley/Prefab_ShootingAlley", Alley);
		Resources.Supply("RangePrefabs/01_Default/Prefab_DefaultRange", () => Range<SpawnedRangeHandler>("Prefab_DefaultRange"));
		Resources.Supply("RangePrefabs/02_Allied/Prefab_AlliedRange", () => Range<SpawnedRangeHandler>("Prefab_AlliedRange"));
		Resources.Supply("Guns/00_Free/RangeControl_G36K", () => Gun("G36K", 0.08f));
		Resources.Supply("Guns/00_Free/RangeControl_DESERTEAGLE", () => Gun("DESERTEAGLE", 0.12f));
		// The other weapons the Daily ladders lend and the competitions are shot with
		foreach (Weapon weapon in new[] {GlobalControl.weapon_MP5A3, GlobalControl.weapon_TMP, GlobalControl.weapon_P90, GlobalControl.weapon_M870, GlobalControl.weapon_Striker,
			GlobalControl.weapon_M1911, GlobalControl.weapon_M3, GlobalControl.weapon_PPSH41, GlobalControl.weapon_M1GARAND, GlobalControl.weapon_M1918A2, GlobalControl.weapon_M1897})
		{
			string gun = weapon.shortNameOfItem;
			Resources.Supply("Guns/" + weapon.packPath + "/RangeControl_" + gun, () => Gun(gun, 0.08f));
		}
	}

	// A range scene with its handler (T; a test may give its own) on the root: the final shot's
	// camera move on, the competition qualifier's 20 s, the alley conveyor's speed and sounds, the
	// multi-targets' and hostages' places. The player's camera (tagged MainCamera,
	// animated on action ranges) at eye height on the shooting line with its controls, whose reticle starts hidden, and the gun's pivots:
	// held low at the right, and up at the eye for the sights.
	public static GameObject Range<T>(string name) where T : SpawnedRangeHandler
	{
		GameObject scene = new GameObject(name);
		T handler = scene.AddComponent<T>();
		handler.isCamLerpEnabled = true;
		handler.qualifierEndTime = 20f;
		handler.lerpRate = 5f;
		handler.alleyConveyorStartAudio = Sound("ConveyorStart");
		handler.alleyConveyorStopAudio = Sound("ConveyorStop");
		handler.currentRangeSequence = new int[0];
		handler.sideshowTimeHandicap = 10f;
		handler.shotgunTimeHandicap = 10f;
		handler.sideshowIdealTime = 1f;
		handler.sideshowTargetHealth = 25;
		// Two multi-targets come up with their spawn point's target; a hostage stands 0.8 m to its
		// right
		handler.liveTargetSpawnChildren = 2;
		handler.hostageDefaultPosition = new Vector3(0.8f, 0f, 0f);
		GameObject camera = new GameObject("PlayerCamera", typeof(Camera), typeof(AudioListener), typeof(Animation)) { tag = "MainCamera" };
		camera.transform.parent = scene.transform;
		camera.transform.localPosition = new Vector3(0f, 1.6f, 0f);
		camera.AddComponent<FirstPersonControls>().reticlePrefab = new GameObject("Reticle");
		camera.AddComponent<PlayerAnimationEventHandler>();
		handler.playerCamera = camera;
		handler.playerCameraControls = camera;
		Child(camera.transform, "Unsighted_Pivot", new Vector3(0.12f, -0.12f, 0.3f));
		Child(camera.transform, "Sighted_Pivot", new Vector3(0f, -0.04f, 0.25f));
		Night(scene.transform, camera.transform);
		return scene;
	}

	// The range's lights and what the night changes: the sun, the torch on the camera (off by day),
	// the walls' night materials, the windows (gone at night) and two lamps to shoot, up at either
	// side of the range 20 m away (each takes two hits: sparks and the glass's sound, a misc hit of
	// "light", then it goes dark)
	static void Night(Transform scene, Transform camera)
	{
		Child(scene, "Sun", new Vector3(0f, 20f, 0f)).gameObject.AddComponent<Light>().gameObject.AddComponent<TorchSwapper>().directionLight = true;
		Light torch = Child(camera, "Torch", Vector3.zero).gameObject.AddComponent<Light>();
		torch.enabled = false;
		torch.gameObject.AddComponent<TorchSwapper>().torchLight = true;
		Transform walls = Child(scene, "Walls", Vector3.zero);
		walls.gameObject.AddComponent<MeshRenderer>().sharedMaterials = new[] {new Material("Walls")};
		walls.gameObject.AddComponent<TorchSwapper>().torchMaterials = new[] {new Material("Walls_Night")};
		Child(scene, "Windows", new Vector3(-6f, 3f, 10f)).gameObject.tag = "Exclude_NightMode";
		for (int i = 0; i < 2; i++)
		{
			Transform lamp = Child(scene, "Lamp_" + i, new Vector3(i == 0 ? -4f : 4f, 4f, 20f));
			lamp.gameObject.AddComponent<Light>();
			lamp.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
			RangeExtrasHandler extras = lamp.gameObject.AddComponent<RangeExtrasHandler>();
			extras.particleEffect = Child(lamp, "PS_Sparks", Vector3.zero).gameObject.AddComponent<ParticleSystem>();
			extras.audioClip = Sound("GlassBreak");
			extras.hitsBeforeDisable = 2;
			extras.extraDisable = new GameObject[0];
		}
	}

	// The alley's conveyor runs its paper target down the range along -z, five metres a distance
	// level, and back to the bench at z 0: the camera stands behind the bench looking down the
	// range, and the target starts out at the second level (10 m)
	static GameObject Alley()
	{
		GameObject scene = Range<SpawnedRangeHandler>("Prefab_ShootingAlley");
		scene.GetComponent<SpawnedRangeHandler>().currentTargetLevel = 2;
		Transform camera = scene.transform.Find("PlayerCamera");
		camera.localPosition = new Vector3(0f, 1.6f, 1f);
		camera.localRotation = Quaternion.Euler(0f, 180f, 0f);
		return scene;
	}

	// A range gun, tagged Gun: its handler with the clips, sounds and fire button, the simulator's
	// case and muzzle managers (their range branches) and three sound sources; the model with its
	// clips and their event relay: the shot flashes the muzzle and ejects the case, the reload takes
	// the magazine out, puts the new one in at 0.9 s and works the slide. The fire button covers the
	// lower right of the screen, a square of 0.6 of its height (384 px of 1136 x 640).
	public static GameObject Gun(string shortName, float fireLength)
	{
		GameObject root = new GameObject("RangeControl_" + shortName) { tag = "Gun" };
		for (int i = 0; i < 3; i++) root.AddComponent<AudioSource>();
		RangeGunHandler gun = root.AddComponent<RangeGunHandler>();
		root.AddComponent<SimShellManager>();
		root.AddComponent<SimPSManager>();
		Transform model = Child(root.transform, shortName, Vector3.zero);
		gun.weaponAnimation = model.gameObject.AddComponent<Animation>();
		model.gameObject.AddComponent<SimWeaponEventHandler>();
		Child(Child(model, "PS_Root", new Vector3(0f, 0.03f, 0.4f)), "PS_Muzzle", Vector3.zero);
		Child(model, "PE_MuzzleSuppressed", new Vector3(0f, 0.03f, 0.5f));
		Child(model, "Z_AmmoEjection", new Vector3(0.02f, 0.05f, 0.05f));
		gun.animationFire = shortName + "_Fire";
		gun.animationReload = shortName + "_Reload";
		Clip(gun.weaponAnimation, gun.animationFire, fireLength, Event(0f, "FlashMuzzle", 0), Event(fireLength * 0.25f, "EjectShell", 0));
		Clip(gun.weaponAnimation, gun.animationReload, 1.2f, Event(0.2f, "RequestReloadSound", (int)MagazineSound.MagOut),
			Event(0.9f, "RequestReloadSound", (int)MagazineSound.MagIn), Event(1f, "RequestSlideSound", (int)SlidePosition.Extended),
			Event(1.1f, "RequestSlideSound", (int)SlidePosition.Returned));
		gun.fireSounds = new FireSoundsGroup { fire = Sound(shortName + "_Fire"), suppressed = Sound("Suppressed"), pitchVariation = 0.05f };
		gun.soundMagIn = Sound("MagIn");
		gun.soundMagOut = Sound("MagOut");
		gun.soundMagBump = Sound("MagBump");
		gun.soundSlideExtended = Sound("SlideBack");
		gun.soundSlideReturned = Sound("SlideForward");
		Joystick fireButton = Child(root.transform, "FireButton", Vector3.zero).gameObject.AddComponent<Joystick>();
		fireButton.controlType = TouchControlType.button;
		fireButton.isFireButton = true;
		fireButton.anchoredToRight = true;
		fireButton.touchZoneInCameraSpace = new Rect(0f, 0f, 1.2f, 1.2f);
		gun.fireButton = fireButton;
		Controls.Thumbstick(root.transform);
		return root;
	}

	static void Clip(Animation animation, string name, float length, params AnimationEvent[] events)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		foreach (AnimationEvent e in events) clip.AddEvent(e);
		animation.AddClip(clip, name);
	}

	static AnimationEvent Event(float time, string function, int parameter)
	{
		return new AnimationEvent { time = time, functionName = function, intParameter = parameter };
	}

	static AudioClip Sound(string name) { return new AudioClip { name = name, length = 0.3f }; }

	static Transform Child(Transform parent, string name, Vector3 position)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = position;
		return t;
	}
}
