// The simulator's prefabs, which the unwritten assets hold: the weapons the simulator loads
// (Guns/<pack>/SimControl_<name>), with the components, marker children, trigger colliders,
// animation clips (named as SimWeaponManager sorts them, with their events) and inspector values
// a weapon prefab holds; the cases and muzzle flashes they load. Every marker name is a prefab
// part (Engine.PrefabParts), so a weapon without that part finds none.
using UnityEngine;

public static class Guns
{
	static readonly string[] Parts = {
		"Z_Weapon", "Z_FMRoot", "Z_Cylinder", "Z_SlideRoot", "Z_HammerRoot", "Z_MagazineRoot", "Z_SafetyRoot",
		"Z_VerticalIronSightRoot", "Z_AmmoEjection", "Z_AmmoFeed", "PS_Root", "Z_AmmoMag", "Z_AmmoSlide", "Z_AmmoSlide_Range",
		"Z_LoadingShell", "Z_LoadingShell2", "PE_MuzzleSuppressed", "Z_P90MagazineRoot", "Z_TDIHandle", "C_VectorHandle",
		"Z_IronSight", "Z_IronSightUpRot", "Z_Magazine", "Z_StockRoot", "Z_SlideRelease", "Z_SlideReleaseEngaged"};

	public static void Supply()
	{
		Engine.PrefabParts.UnionWith(Parts);
		Resources.Supply("Guns/00_Free/SimControl_G36K", G36K);
		Resources.Supply("Guns/00_Free/SimControl_DESERTEAGLE", () => Pistol("DESERTEAGLE"));
		Resources.Supply("Guns/00_Free/SimControl_Striker", Striker);
		Resources.Supply("Guns/00_Free/SimControl_P90", P90);
		Resources.Supply("Guns/02_Allied/SimControl_M1911", () => Pistol("M1911"));
		Plain(GlobalControl.weapon_MP5A3, ReceiverType.ClosedBolt, FireModes.Full);
		Plain(GlobalControl.weapon_TMP, ReceiverType.ClosedBolt, FireModes.Full);
		Plain(GlobalControl.weapon_Vintorez, ReceiverType.ClosedBolt, FireModes.Semi);
		Plain(GlobalControl.weapon_M1GARAND, ReceiverType.ClosedBolt, FireModes.Semi);
		Plain(GlobalControl.weapon_M3, ReceiverType.OpenBolt, FireModes.Full);
		Plain(GlobalControl.weapon_PPSH41, ReceiverType.OpenBolt, FireModes.Full);
		Plain(GlobalControl.weapon_M1918A2, ReceiverType.OpenBolt, FireModes.Full);
		foreach (Weapon manual in new[] {GlobalControl.weapon_AWSM, GlobalControl.weapon_M1891, GlobalControl.weapon_M870, GlobalControl.weapon_M1897})
			Plain(manual, ReceiverType.BoltActionRifle, FireModes.Semi);
		foreach (string shell in new[] {"Shell_Rifle", "Shell_Pistol", "Shell_12G_RED"})
		{
			string name = shell;
			Resources.Supply("Ammunition/" + name, () => Shell(name));
		}
		foreach (string flash in new[] {"Particles/PS_Muzzle_Small", "Particles/PS_Muzzle_Large", "Particles/PS_Muzzle_Suppressed"})
			Resources.Supply(flash, () => new GameObject("Muzzle", typeof(ParticleSystem)));
	}

	// A case with its projectile as child 0; scaled to a case's size, so the collider the shell
	// manager gives it is one.
	static GameObject Shell(string name)
	{
		GameObject shell = new GameObject(name);
		shell.transform.localScale = new Vector3(0.012f, 0.012f, 0.03f);
		Child(shell.transform, "Slug", 0f, 0f);
		return shell;
	}

	// The selective-fire rifle (the starting weapon): closed bolt, fire selector with burst,
	// charging handle with the bolt release lever, magazine with a tilt, flip-up iron sights,
	// rails, upgrade points and the simulator tutorial.
	static GameObject G36K()
	{
		Transform model;
		SimWeaponManager weapon = Weapon("G36K", ReceiverType.ClosedBolt, FireModes.Semi, out model);
		weapon.receiverProperties.burstLimit = 3;
		Transform triggers = weapon.transform.Find("Triggers");
		Slide(model, triggers, 0.05f, 0.1f, 0.08f);
		Magazine(model, triggers, -0.08f, -0.05f);
		Transform fm = Child(model, "Z_FMRoot", -0.02f, 0.12f);
		Child(fm, "Z_FMSwitch", 0f, 0f);
		foreach (string mode in new[] {"Z_FM_Safe", "Z_FM_Semi", "Z_FM_Burst", "Z_FM_Full"})
			Child(fm, mode, 0f, 0f).localEulerAngles = new Vector3(0f, 0f, 45f * (fm.childCount - 2));
		Collider(triggers, "C_FMSwitch", -0.02f, 0.12f, 0.03f, 0.03f);
		Transform sights = Child(model, "Z_VerticalIronSightRoot", 0.09f, 0.15f);
		Child(sights, "Z_IronSight", 0f, 0f);
		Child(sights, "Z_IronSightUpRot", 0f, 0f).localEulerAngles = new Vector3(-90f, 0f, 0f);
		Collider(triggers, "C_VerticalIronSights", 0.1f, 0.15f, 0.03f, 0.03f);
		// The bolt release lever: a tap sends the locked-back bolt home through the handle.
		Transform release = Child(model, "Z_TDIHandle", 0f, 0.04f);
		Child(release, "Z_SlideRelease", 0f, 0f);
		Child(release, "Z_SlideReleaseEngaged", 0f, 0f).localEulerAngles = new Vector3(0f, 30f, 0f);
		Collider(triggers, "C_BoltRelease", 0f, 0.04f, 0.03f, 0.03f).gameObject.AddComponent<Vector_BoltRelease>();
		Child(model, "C_VectorHandle", 0.05f, 0.1f).gameObject.AddComponent<Vector_SlideLogic>();
		Rail(model, "A_PRail_Up", "PRail", 0.08f, 0f);
		Rail(model, "A_PRail_Down", "PRail", -0.04f, -0.2f);
		Rail(model, "A_Barrel", "PRail", 0.03f, -0.38f);
		Rail(model, "A_Stock", "PRail", 0.02f, 0.35f);
		Rail(model, "Up_1RSide", "UpgradePoint", 0.03f, -0.12f);
		Rail(model, "Up_2LSide", "UpgradePoint", 0.03f, -0.18f);
		// The magazine's attachment point under it, and the stock hinge at the stock rail: the
		// hinge swings up to 90 degrees and the stock slides along it.
		Rail(model.Find("Z_MagazineRoot/Z_Magazine"), "A_Magazine", "PRail", -0.08f, 0f);
		Transform stockRoot = Child(model, "Z_StockRoot", 0.02f, 0.35f);
		Transform hinge = Child(stockRoot, "Z_Hinge", 0f, 0f);
		Child(hinge, "Z_Slide", 0f, 0f);
		Child(hinge, "Z_SlideReset", 0f, 0f);
		Child(hinge, "Z_SlideMax", 0f, 0f).localPosition = new Vector3(0.1f, 0f, 0f);
		Child(stockRoot, "Z_HingeUpRot", 0f, 0f).localEulerAngles = new Vector3(0f, 0f, 90f);
		weapon.GetComponent<SimGUIFunctions>().compatibleStocks = new StoreItem[] {GlobalControl.attachment_ARStock};
		foreach (string marker in new[] {"TTriggerPos", "TSlidePosA", "TSlidePosB", "TReloadPosA", "TReloadPosB", "TReleasePos"})
			Child(model, marker, 0f, 0f);
		Clips(model, "G36K", 0.08f);
		Clip(model, "G36K_MagTilt", 0.25f);
		weapon.tutorialSteps = new[] {
			Step("Pull back the charging handle to load a round.", TutorialStepType.SlideBack, true, false, new[] {ChamberState.Empty}),
			Step("Tap the trigger to fire.", TutorialStepType.Fire, false, false, new[] {ChamberState.Loaded}),
			Step("Drag the magazine down to reload.", TutorialStepType.Reload, false, true, null)};
		return weapon.gameObject;
	}

	// The semi-automatic pistol: single-action hammer with a half-cock, safety lever (off, on),
	// slide with its release, magazine.
	static GameObject Pistol(string shortName)
	{
		Transform model;
		SimWeaponManager weapon = Weapon(shortName, ReceiverType.Pistol, FireModes.Semi, out model);
		Transform triggers = weapon.transform.Find("Triggers");
		Transform slide = Slide(model, triggers, 0.06f, 0.05f, 0.06f);
		Child(slide, "Z_SlideRelease", 0f, 0f);
		Child(slide, "Z_SlideReleaseEngaged", 0f, 0f).localEulerAngles = new Vector3(0f, 0f, 20f);
		Collider(triggers, "C_SlideRelease", 0.02f, 0f, 0.02f, 0.02f);
		Hammer(model, triggers, 0.08f, 0.22f);
		weapon.hammerClass.canHalfCock = true;
		Transform safety = Child(model, "Z_SafetyRoot", 0f, 0.14f);
		Child(safety, "Z_Safety", 0f, 0f);
		Child(safety, "Z_SafetyOff", 0f, 0f);
		Child(safety, "Z_SafetyOn", 0f, 0f).localEulerAngles = new Vector3(0f, 0f, 60f);
		Collider(triggers, "C_Safety", 0f, 0.14f, 0.02f, 0.02f);
		weapon.safetyProperties.requiredSlidePosition = SlidePosition.Void;
		weapon.safetyProperties.safetyStates = new[] {
			new SafetyFunctions(),
			new SafetyFunctions {engagesSafety = true, locksSlide = true, locksHammer = true, decocks = true}};
		Magazine(model, triggers, -0.08f, 0.1f);
		Clips(model, shortName, 0.12f);
		return weapon.gameObject;
	}

	// The other weapons: a magazine and the charging handle (an open bolt's stays back once
	// pulled), or for a bolt-action rifle or pump shotgun the bolt or fore-end worked by hand
	// after each shot, its lever down.
	static void Plain(Weapon source, ReceiverType receiverType, FireModes fireMode)
	{
		string shortName = source.shortNameOfItem;
		Resources.Supply("Guns/" + source.packPath + "/SimControl_" + shortName, () => {
			Transform model;
			SimWeaponManager weapon = Weapon(shortName, receiverType, fireMode, out model);
			Transform triggers = weapon.transform.Find("Triggers");
			Slide(model, triggers, 0.05f, 0.1f, 0.08f);
			Magazine(model, triggers, -0.08f, -0.05f);
			Clips(model, shortName, 0.1f);
			// The shot chambers nothing: an open bolt takes its round with the shot, and a weapon
			// worked by hand leaves its case in the chamber for the bolt or fore-end
			if (receiverType == ReceiverType.OpenBolt)
				Clip(model, shortName + "_Fire", 0.1f, Event(0f, "FlashMuzzle"), Event(0.025f, "EjectShell"));
			if (receiverType == ReceiverType.BoltActionRifle)
			{
				weapon.slideClass.leverState = HingeState.Down;
				Clip(model, shortName + "_Fire", 0.1f, Event(0f, "FlashMuzzle"));
			}
			return weapon.gameObject;
		});
	}

	// The revolver: a drum of twelve chambers with its latch, a double-action hammer; the reload
	// clips open the drum, load it and close it.
	static GameObject Striker()
	{
		Transform model;
		SimWeaponManager weapon = Weapon("Striker", ReceiverType.Revolver, FireModes.Semi, out model);
		Transform triggers = weapon.transform.Find("Triggers");
		weapon.hammerClass.doubleAction = true;
		Hammer(model, triggers, 0.07f, 0.15f);
		Transform cylinder = Child(model, "Z_Cylinder", 0f, -0.05f);
		for (int i = 0; i < 12; i++) Child(cylinder, "Bullet" + i, 0f, 0f);
		// The drum takes a swipe of a quarter metre to spin
		Collider(triggers, "C_Cylinder", 0f, -0.05f, 0.4f, 0.1f);
		Collider(triggers, "C_CylinderLatch", 0.06f, 0.02f, 0.02f, 0.02f);
		Child(model, "Z_AmmoEjection", 0.04f, 0f);
		Clip(model, "Striker_Fire", 0.1f, Event(0f, "FlashMuzzle"));
		Clip(model, "Striker_Reload_Open", 0.3f, Event(0.1f, "RequestReloadSound", (int)MagazineSound.MagOut));
		Clip(model, "Striker_Reload_Load", 0.8f);
		Clip(model, "Striker_Reload_Close", 0.3f, Event(0.2f, "RequestReloadSound", (int)MagazineSound.MagIn));
		return weapon.gameObject;
	}

	// The bullpup whose magazine flips up and comes out (P90_MagazineLogic), selective fire.
	static GameObject P90()
	{
		Transform model;
		SimWeaponManager weapon = Weapon("P90", ReceiverType.ClosedBolt, FireModes.Semi, out model);
		Transform triggers = weapon.transform.Find("Triggers");
		Slide(model, triggers, 0.04f, -0.1f, 0.08f);
		Transform fm = Child(model, "Z_FMRoot", -0.06f, -0.02f);
		Child(fm, "Z_FMSwitch", 0f, 0f);
		Child(fm, "Z_FM_Safe", 0f, 0f);
		Child(fm, "Z_FM_Semi", 0f, 0f).localEulerAngles = new Vector3(0f, 0f, 45f);
		Child(fm, "Z_FM_Full", 0f, 0f).localEulerAngles = new Vector3(0f, 0f, 90f);
		Collider(triggers, "C_FMSwitch", -0.06f, -0.02f, 0.02f, 0.02f);
		Transform root = Child(model, "Z_P90MagazineRoot", 0.08f, 0f);
		Child(root, "Z_Magazine", 0f, 0f);
		Child(root, "Z_MagazineMaxRot", 0f, 0f).localEulerAngles = new Vector3(0f, 0f, 25f);
		Collider(triggers, "C_P90Magazine", 0.08f, 0f, 0.12f, 0.25f).gameObject.AddComponent<P90_MagazineLogic>().dragResistance = 0.03f;
		Clips(model, "P90", 0.07f);
		Clip(model, "P90_MagEject_copy", 0.3f, Event(0.1f, "RequestReloadSound", (int)MagazineSound.MagOut));
		return weapon.gameObject;
	}

	// The control object (tagged LocalControl) with the simulator's components, its Triggers
	// holder and the weapon model with its sounds, muzzle and case ports.
	static SimWeaponManager Weapon(string shortName, ReceiverType receiverType, FireModes fireMode, out Transform model)
	{
		GameObject root = new GameObject("SimControl_" + shortName) { tag = "LocalControl" };
		root.AddComponent<SimManager>();
		SimWeaponManager weapon = root.AddComponent<SimWeaponManager>();
		root.AddComponent<SimCameraControls>();
		root.AddComponent<SimGUIFunctions>();
		new GameObject("Triggers").transform.parent = root.transform;
		weapon.receiverProperties = new ReceiverProperties { receiverType = receiverType, fireMode = fireMode };
		weapon.slideClass = new SlideSpecific { soundExtended = Sound("SlideBack"), soundReturned = Sound("SlideForward"), soundLocked = Sound("SlideLock") };
		weapon.hammerClass = new HammerSpecific { cockSound = Sound("HammerCock") };
		weapon.safetyProperties = new SafetyProperties { safetyStates = new SafetyFunctions[0], toggleSound = Sound("Safety") };
		weapon.fireSelectProps = new FireSelectProperties();
		weapon.fireSounds = new FireSoundsGroup { fire = Sound(shortName + "_Fire"), suppressed = Sound("Suppressed"), empty = Sound("DryFire"), emptyFireSound = Sound("LastShot"), pitchVariation = 0.05f };
		weapon.soundMagIn = Sound("MagIn");
		weapon.soundMagOut = Sound("MagOut");
		weapon.soundMagBump = Sound("MagBump");
		weapon.tutorialSteps = new TutorialStep[0];
		model = new GameObject(shortName).transform;
		model.parent = root.transform;
		model.gameObject.AddComponent<Animation>();
		model.gameObject.AddComponent<SimWeaponEventHandler>();
		for (int i = 0; i < 4; i++) model.gameObject.AddComponent<AudioSource>();
		Child(model, "Z_Weapon", 0f, 0f);
		Transform ps = Child(model, "PS_Root", 0.03f, -0.4f);
		Child(ps, "PS_Muzzle", 0f, 0f);
		Child(model, "PE_MuzzleSuppressed", 0.03f, -0.5f);
		Collider(root.transform.Find("Triggers"), "C_Trigger", -0.03f, 0.06f, 0.02f, 0.03f);
		return weapon;
	}

	// The slide or charging handle: the part, the marker of its extended position behind it, and
	// its collider, long enough for a finger to follow the slide back; the feed and ejection
	// ports beside it.
	static Transform Slide(Transform model, Transform triggers, float y, float z, float travel)
	{
		Transform root = Child(model, "Z_SlideRoot", y, z);
		Child(root, "Z_Slide", 0f, 0f);
		Child(root, "Z_SlideExtended", 0f, travel);
		Collider(triggers, "C_Slide", y, z + travel, 0.04f, travel * 2f + 0.06f);
		Child(model, "Z_AmmoEjection", y, z + 0.02f);
		Child(model, "Z_AmmoFeed", y - 0.02f, z);
		return root;
	}

	static void Magazine(Transform model, Transform triggers, float y, float z)
	{
		Transform root = Child(model, "Z_MagazineRoot", y, z);
		Child(root, "Z_Magazine", 0f, 0f);
		Collider(triggers, "C_Magazine", y, z, 0.12f, 0.05f);
	}

	static void Hammer(Transform model, Transform triggers, float y, float z)
	{
		Transform root = Child(model, "Z_HammerRoot", y, z);
		Child(root, "Z_Hammer", 0f, 0f);
		Child(root, "Z_HammerDown", 0f, 0f).localEulerAngles = new Vector3(0f, 0f, 50f);
		Collider(triggers, "C_Hammer", y, z, 0.12f, 0.02f);
	}

	// Fire (muzzle flash, case out, next round in), the last shot, a reload, the magazine
	// coming out and the charge that the slide drags through.
	static void Clips(Transform model, string shortName, float fireLength)
	{
		Clip(model, shortName + "_Fire", fireLength, Event(0f, "FlashMuzzle"), Event(fireLength * 0.25f, "EjectShell"), Event(fireLength * 0.5f, "ChamberRound"));
		Clip(model, shortName + "_FireEmpty", fireLength, Event(0f, "FlashMuzzle"), Event(fireLength * 0.25f, "EjectShell"));
		Clip(model, shortName + "_Reload", 1.2f, Event(0.9f, "RequestReloadSound", (int)MagazineSound.MagIn));
		Clip(model, shortName + "_MagEject", 0.3f);
		Clip(model, shortName + "_SimCharge", 0.6f);
	}

	static void Clip(Transform model, string name, float length, params AnimationEvent[] events)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		foreach (AnimationEvent e in events) clip.AddEvent(e);
		model.animation.AddClip(clip, name);
	}

	static AnimationEvent Event(float time, string function, int parameter = 0)
	{
		return new AnimationEvent { time = time, functionName = function, intParameter = parameter };
	}

	static TutorialStep Step(string text, TutorialStepType type, bool requiresAmmo, bool requiresAntiAmmo, ChamberState[] chamber)
	{
		return new TutorialStep { stepText = text, stepType = type, requiresAmmo = requiresAmmo, requiresAntiAmmo = requiresAntiAmmo,
			requiresChamberState = chamber != null, requiredChamberStates = chamber ?? new ChamberState[0],
			requiredSlideStates = new SlidePosition[0], requiredHammerStates = new HingeState[0] };
	}

	static AudioClip Sound(string name) { return new AudioClip { name = name, length = 0.3f }; }

	// A part of the weapon; the weapon lies along z, its muzzle toward -z.
	static Transform Child(Transform parent, string name, float y, float z)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = new Vector3(0f, y, z);
		return t;
	}

	static BoxCollider Collider(Transform triggers, string name, float y, float z, float height, float length)
	{
		BoxCollider box = Child(triggers, name, y, z).gameObject.AddComponent<BoxCollider>();
		box.gameObject.tag = "WeaponCollider";
		box.size = new Vector3(0.06f, height, length);
		return box;
	}

	// An attachment rail or mod point: tagged for the simulator's GUI, touched through its collider.
	static void Rail(Transform model, string name, string tag, float y, float z)
	{
		BoxCollider box = Child(model, name, y, z).gameObject.AddComponent<BoxCollider>();
		box.gameObject.tag = tag;
		box.size = new Vector3(0.06f, 0.02f, 0.06f);
	}
}
