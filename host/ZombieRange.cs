// The prefabs of the range's other modes, which the unwritten assets hold: the zombie ranges' path sets (RangePrefabs/Targets/<pack>/Zombie/...), zombies, scratches; the multi-target, marksman, nominated and wave target sets; the precision and nominated targets, the nominated sign; the marksman's rifles (Guns/00_Free/RangeControl_AWSM, _Vintorez; Guns/02_Allied/RangeControl_M1891) with their sway.
// A zombie path set holds the paths the zombies walk to the player (animation clips; the stand-in
// samples no curves, so a zombie stands where it came on, at the player's feet) and a slow-down
// at each path's jump (ZombieHandler.ChangeAnimSpeed). The marksman's and the multi-target's spawn
// points lie on the camera's centre line (30 to 100 m, and 8 to 22 m), each marksman spawn with
// a hostage's place beside it.
using UnityEngine;

public static class ZombieRange
{
	public static void Supply()
	{
		for (int pack = 1; pack <= 2; pack++)
		{
			string prefix = PackHandler.rangePrefix[pack];
			for (int range = 1; range <= 3; range++)
				Resources.Supply("RangePrefabs/Targets/" + PackHandler.rangeLevels[pack] + "/Zombie/Zombie_" + prefix + "_0" + range, ZombiePaths);
			for (int type = 1; type <= 3; type++)
			{
				string name = "Target_" + prefix + "_Zombie_" + type;
				TargetType targetType = TargetType.Zombie1 + (type - 1);
				Resources.Supply("RangeTargets/" + prefix + "/" + name, () => Target(name, targetType, new Vector3(0f, 0.75f, 0f), new Vector3(0.6f, 1.5f, 0.3f)));
			}
		}
		Resources.Supply("RangeTargets/Zombie_ScratchParent", () => new GameObject("Zombie_ScratchParent"));
		Resources.Supply("RangeTargets/Zombie_Scratch", Scratch);
		Resources.Supply("RangePrefabs/Targets/01_Default/Static/Static_Targets_Default_MultiTarget_1", () => Spawns("Static_Targets", 8, 8f, 2f, TargetType.Default, false));
		for (int pack = 1; pack <= 2; pack++)
			Resources.Supply("RangePrefabs/Targets/" + PackHandler.rangeLevels[pack] + "/Static/Static_Targets_" + PackHandler.rangePrefix[pack] + "_Marksman_1", () => Spawns("Static_Targets", 8, 30f, 10f, TargetType.Precision, true));
		Resources.Supply("RangeTargets/Target_Precision", () => Target("Target_Precision", TargetType.Precision, Vector3.zero, new Vector3(0.6f, 1.8f, 0.05f)));
		foreach (Weapon rifle in new[] {GlobalControl.weapon_AWSM, GlobalControl.weapon_Vintorez, GlobalControl.weapon_M1891})
		{
			string name = rifle.shortNameOfItem;
			Resources.Supply("Guns/" + rifle.packPath + "/RangeControl_" + name, () => Rifle(name));
		}
		foreach (string range in new[] {"_NomTarget_1", "_NomTarget_2"})
			Resources.Supply("RangePrefabs/Targets/01_Default/Prefab_Targets_Default" + range, () => Tagged("Prefab_Targets", "TargetSpawn_Nom", TargetType.Nominated));
		Resources.Supply("RangeTargets/Target_Nominated", Nominated);
		Resources.Supply("RangeTargets/NominatedIndicator", () => Icons(new GameObject("NominatedIndicator").transform).gameObject);
		foreach (string range in new[] {"_Wave_1", "_Wave_2"})
			Resources.Supply("RangePrefabs/Targets/Prefab_Targets_Default" + range, () => Tagged("Prefab_Targets", "TargetSpawn_Wave", null));
		Resources.Supply("RangeTargets/Targets/01_Default/Target_Zombie", () => Target("Target_Zombie", TargetType.Zombie, new Vector3(0f, 0.75f, 0f), new Vector3(0.6f, 1.5f, 0.3f)));
	}

	// A zombie range's paths: four clips on the set's root (6 to 9 s), each slowing the zombie at
	// its jump, a third of the way; the markers of the path starts in the editor
	static GameObject ZombiePaths()
	{
		GameObject set = new GameObject("Zombie_Paths");
		Animation paths = set.AddComponent<Animation>();
		for (int i = 0; i < 4; i++)
		{
			AnimationClip clip = new AnimationClip { name = "ZombiePath_" + (i + 1), length = 6f + i };
			clip.AddEvent(new AnimationEvent { time = clip.length / 3f, functionName = "ChangeAnimSpeed", intParameter = 1 });
			paths.AddClip(clip, clip.name);
			Child(set.transform, "PathStart_" + (i + 1)).localPosition = new Vector3(-6f + 4f * i, 0f, 40f);
		}
		set.AddComponent<ZombieHandler>();
		return set;
	}

	// A target (RangeTargets.Target) with its body's box placed and sized on the strut
	static GameObject Target(string name, TargetType type, Vector3 centre, Vector3 size)
	{
		GameObject target = RangeTargets.Target(name, type, size.y);
		BoxCollider body = (BoxCollider)target.transform.Find("TargetStrut/Target").GetComponent(typeof(BoxCollider));
		body.center = centre;
		body.size = size;
		return target;
	}

	// A scratch of a zombie's claws across the screen, red, fading
	static GameObject Scratch()
	{
		GameObject scratch = new GameObject("Zombie_Scratch");
		scratch.AddComponent<FadeScratch>().scratchObject = scratch.AddComponent<UIButton>();
		return scratch;
	}

	// A static target set: the camera's place and count spawn points on the centre line from first
	// metres away, step apart, with the places of the multi-targets and hostage of each when asked
	static GameObject Spawns(string name, int count, float first, float step, TargetType type, bool hostages)
	{
		GameObject set = new GameObject(name);
		Child(set.transform, "SPAWNPOINT_StaticRangeCamera").localPosition = new Vector3(0f, 1.6f, 0f);
		for (int i = 0; i < count; i++)
		{
			Transform spawn = Child(set.transform, "TargetSpawn_" + i);
			spawn.localPosition = new Vector3(0f, 1.6f, first + step * i);
			spawn.gameObject.AddComponent<SpawnHandler>().targetType = type;
			if (hostages)
				RangeTargets.MultiAndHostageSpawns(spawn);
		}
		return set;
	}

	// A set of five spawns tagged for their mode in a row across the range 12 m away, 1.5 m apart;
	// a spawn that says its target's type picks it
	static GameObject Tagged(string name, string tag, TargetType? type)
	{
		GameObject set = new GameObject(name);
		for (int i = 0; i < 5; i++)
		{
			Transform spawn = Child(set.transform, "TargetSpawn_" + i);
			spawn.localPosition = new Vector3(-3f + 1.5f * i, 1.6f, 12f);
			spawn.gameObject.tag = tag;
			if (type.HasValue)
				spawn.gameObject.AddComponent<SpawnHandler>().targetType = type.Value;
		}
		return set;
	}

	// The nominated target, with its weapon icons over the body (hidden until one is shown)
	static GameObject Nominated()
	{
		GameObject target = Target("Target_Nominated", TargetType.Nominated, Vector3.zero, new Vector3(0.6f, 1.8f, 0.05f));
		Icons(Child(target.transform.Find("TargetStrut/Target"), "NominationIcons"));
		return target;
	}

	// One hidden icon a weapon of NominatedIconType, Icon_<type>
	static Transform Icons(Transform parent)
	{
		for (int i = 0; i < 5; i++)
			Child(parent, "Icon_" + (NominatedIconType)i).gameObject.SetActive(false);
		return parent;
	}

	// A marksman's rifle: a range gun with its sway up and across
	static GameObject Rifle(string name)
	{
		GameObject rifle = RangeScene.Gun(name, 0.08f);
		rifle.AddComponent<WeaponSway>().swayAxis = WeaponSway.SwayAxis.up;
		rifle.AddComponent<WeaponSway>().swayAxis = WeaponSway.SwayAxis.right;
		return rifle;
	}

	static Transform Child(Transform parent, string name)
	{
		Transform child = new GameObject(name).transform;
		child.parent = parent;
		return child;
	}
}
