// The range's prefabs, which the unwritten assets hold: the target sets of the events (RangePrefabs/Targets/...), the targets (RangeTargets/...) and the countdown panels (UI-Prefabs/RangeCountDown-*).
// A target set of the Default and Allied packs' simple-range events puts the camera's place
// (SPAWNPOINT_StaticRangeCamera, a prefab part: Engine.PrefabParts) 1.6 m up at the shooting line,
// looking down the range (+z), and eight spawn points on the camera's centre line from 8 to 22 m
// away, so a shot at the middle of the screen meets whichever target is up (unless it moved
// aside), each with the places of its multi-targets and hostage. The shooting alley's
// set holds the player's paper target on its conveyor and the clamps of the other lanes.
using UnityEngine;

public static class RangeTargets
{
	public static void Supply()
	{
		Engine.PrefabParts.Add("SPAWNPOINT_StaticRangeCamera");
		// The Default and Allied packs' sets and targets alike
		for (int pack = 1; pack <= 2; pack++)
		{
			foreach (Ladder ladder in GlobalControl.LADDERS[pack])
				foreach (LadderEvent rangeEvent in ladder.ladderEvents)
					if (rangeEvent.rangeMode == GameMode.SimpleRange)
						Resources.Supply("RangePrefabs/Targets/" + PackHandler.rangeLevels[pack] + "/Static/Static_Targets_" + PackHandler.rangePrefix[pack] + rangeEvent.eventRange, StaticTargets);
			string target = "Target_" + PackHandler.rangePrefix[pack] + "_" + PackHandler.targetNames[pack], civilian = "Target_" + PackHandler.rangePrefix[pack] + "_Civilian";
			Resources.Supply(PackHandler.GetPrefabToSpawn(pack, TargetType.Default), () => Target(target, TargetType.Default, 1.8f));
			Resources.Supply(PackHandler.GetCivilianPrefab(pack), () => Target(civilian, TargetType.Civilian, 1.8f));
		}
		foreach (string step in new[] {"3", "2", "1", "Start"})
		{
			string name = "RangeCountDown-" + step;
			Resources.Supply("UI-Prefabs/" + name, () => new GameObject(name, typeof(UIInteractivePanel)));
		}
		Resources.Supply("RangePrefabs/Targets/" + PackHandler.rangeLevels[0] + "/Prefab_Targets_ShootingAlley_01", AlleyTargets);
		Resources.Supply(PackHandler.GetPrefabToSpawn(0, TargetType.Clamp), PaperTarget);
		Resources.Supply(PackHandler.GetPrefabToSpawn(0, TargetType.Clamp2), () => Target("Target_Clamp2", TargetType.Clamp2, 0.9f));
	}

	static GameObject StaticTargets()
	{
		GameObject set = new GameObject("Static_Targets");
		Child(set.transform, "SPAWNPOINT_StaticRangeCamera").localPosition = new Vector3(0f, 1.6f, 0f);
		for (int i = 0; i < 8; i++)
		{
			Transform spawn = Child(set.transform, "TargetSpawn_" + i);
			spawn.localPosition = new Vector3(0f, 1.6f, 8f + 2f * i);
			SpawnHandler spawnHandler = spawn.gameObject.AddComponent<SpawnHandler>();
			spawnHandler.targetType = TargetType.Default;
			// A target that moves goes 1.5 m to the side, right and left by turns, and there goes
			// back and forth, drops or stops by turns
			spawnHandler.targetMoveOffset = new Vector3(i % 2 == 0 ? 1.5f : -1.5f, 0f, 0f);
			spawnHandler.targetMovementEndAction = (TargetMoveType)(i % 3);
			MultiAndHostageSpawns(spawn);
		}
		return set;
	}

	// A spawn point's places of its two multi-targets, 1.5 m to either side, and of its hostage
	public static void MultiAndHostageSpawns(Transform spawn)
	{
		for (int side = -1; side <= 1; side += 2)
		{
			Transform multi = Child(spawn, "MultiSpawn");
			multi.localPosition = new Vector3(1.5f * side, 0f, 0f);
			multi.gameObject.tag = "Multi_Target";
		}
		Transform hostage = Child(spawn, "HostageSpawn");
		hostage.localPosition = Vector3.right;
		hostage.gameObject.tag = "Hostage_Target";
	}

	// A target: its handler with the up and down clips, the body's box (0.6 m wide, height high)
	// round the target's place on the strut, and the armour it shows when it takes more hits (off)
	public static GameObject Target(string name, TargetType type, float height)
	{
		GameObject target = new GameObject(name);
		Animation clips = target.AddComponent<Animation>();
		foreach (string clip in new[] {"PopUp", "PopDown"})
			clips.AddClip(new AnimationClip { name = clip, length = 0.25f }, clip);
		TargetHandler handler = target.AddComponent<TargetHandler>();
		handler.targetType = type;
		handler.targetAnim = clips;
		Transform body = Child(Child(target.transform, "TargetStrut"), "Target");
		body.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, height, 0.05f);
		Child(body, "BodyArmour").gameObject.AddComponent<MeshRenderer>().gameObject.SetActive(false);
		return target;
	}

	// The alley's six lanes, 3 m apart across the range at its second distance (10 m down the
	// range, along -z): the first holds the paper target, the others a plain clamp
	static GameObject AlleyTargets()
	{
		GameObject set = new GameObject("Prefab_Targets_ShootingAlley");
		for (int i = 0; i < 6; i++)
		{
			Transform spawn = Child(set.transform, "TargetSpawn_" + i);
			spawn.localPosition = new Vector3(3f * i, 1.6f, -10f);
			spawn.gameObject.AddComponent<SpawnHandler>().targetType = i == 0 ? TargetType.Clamp : TargetType.Clamp2;
		}
		return set;
	}

	// The paper target on its clamp: the sheet (a cloth of 3 by 3 vertices over 0.6 by 0.9 m) takes
	// the shots' holes (five marks, reused in turn) and sounds when hit; the board behind it takes
	// shots only once the paper is off
	static GameObject PaperTarget()
	{
		GameObject target = Target("Target_Clamp", TargetType.Clamp, 0.9f);
		((TargetHandler)target.GetComponent(typeof(TargetHandler))).clothImpactAudio = (AudioClip)Resources.Load("Audio/ClothImpact", typeof(AudioClip));
		PaperTargetHandler paper = target.AddComponent<PaperTargetHandler>();
		paper.intCloth = Child(target.transform, "Paper").gameObject.AddComponent<Cloth>();
		Vector3[] vertices = new Vector3[9];
		paper.intCloth.normals = new Vector3[9];
		for (int i = 0; i < 9; i++)
		{
			vertices[i] = new Vector3(0.3f * (i % 3 - 1), 0.45f * (i / 3 - 1), 0f);
			paper.intCloth.normals[i] = Vector3.back;
		}
		paper.intCloth.vertices = vertices;
		paper.decals = new Transform[5];
		for (int i = 0; i < paper.decals.Length; i++)
			paper.decals[i] = Child(target.transform, "Decal_" + i);
		paper.nonPaperTarget = Child(target.transform, "NonPaperTarget").gameObject;
		paper.nonPaperTarget.AddComponent<BoxCollider>().enabled = false;
		return target;
	}

	static Transform Child(Transform parent, string name)
	{
		Transform child = new GameObject(name).transform;
		child.parent = parent;
		return child;
	}
}
