// The daily ranges' prefabs, which the unwritten assets hold: the sideshow's base (RangePrefabs/Daily/Prefab_SideshowRangeBase), its mechanisms (RangePrefabs/Daily/Prefab_<event>), its target and rising text, and the destruction sets (RangePrefabs/Targets/<pack>/Destruction/...) with their destructibles (RangeTargets/Destructibles/...).
// Every target stands on the camera's centre line (1.6 m up, down +z), nearest first, so a shot at
// the middle of the screen meets the nearest one still up. A spinner holds a target at the hub of
// each of its six wheels, 8 to 18 m away, turning both ways; the grid (G1_1) pops up three rows of
// two targets in turn. A destruction set holds five spawn points, 10 to 18 m away, one for each kind.
using UnityEngine;

public static class Sideshow
{
	public static void Supply()
	{
		Resources.Supply("RangePrefabs/Daily/Prefab_SideshowRangeBase", Base);
		foreach (Ladder ladder in new[] {Ladders.ladder_Default_Daily, Ladders.ladder_Allied_Daily})
			foreach (LadderEvent[] tier in new[] {ladder.ladderEvents, LadderEvents.defaultEvents_Daily_Medium, LadderEvents.defaultEvents_Daily_Hard})
				foreach (LadderEvent rangeEvent in tier)
				{
					string name = rangeEvent.eventRange;
					Resources.Supply("RangePrefabs/Daily/Prefab_" + name, () => name == "SideshowRange_G1_1" ? Grid() : Spinner());
				}
		Resources.Supply("UI-Prefabs/SideshowBullseyeText", () => new GameObject("SideshowBullseyeText", typeof(SpriteText), typeof(SideshowBullseyeUIHandler)));
		for (int pack = 1; pack < 3; pack++)
			for (int i = 1; i <= 8; i++)
				Resources.Supply("RangePrefabs/Targets/" + PackHandler.rangeLevels[pack] + "/Destruction/Destruction_" + PackHandler.rangePrefix[pack] + "_0" + i, DestructionSet);
		foreach (DestructibleType type in PackHandler.destructionTargetTypes)
		{
			DestructibleType kind = type;
			Resources.Supply("RangeTargets/Destructibles/Destructible_" + kind, () => Destructible(kind));
		}
	}

	// The base the mechanism spawns on: its spawner, whose target is the bullseye, and the sequencer
	static GameObject Base()
	{
		GameObject root = new GameObject("Prefab_SideshowRangeBase", typeof(SideshowSequencer));
		root.AddComponent<SideshowMechanismSpawner>().targets = new[] {Target()};
		return root;
	}

	// The bullseye, 0.5 m across, with the cross and the ring the modes show on it (off)
	static GameObject Target()
	{
		GameObject target = new GameObject("Target_Sideshow");
		target.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.05f);
		SideshowTargetHandler handler = target.AddComponent<SideshowTargetHandler>();
		handler.dontHitMark = Child(target.transform, "DontHit", Vector3.zero).gameObject;
		handler.designatedMark = Child(target.transform, "Designated", Vector3.zero).gameObject;
		handler.dontHitMark.SetActive(false);
		handler.designatedMark.SetActive(false);
		return target;
	}

	static GameObject Spinner()
	{
		GameObject root = new GameObject("Spinner");
		for (int i = 0; i < 6; i++)
		{
			Transform wheel = Child(root.transform, "Wheel_" + i, new Vector3(0f, 1.6f, 8f + 2f * i));
			SideshowMechanismMotor motor = wheel.gameObject.AddComponent<SideshowMechanismMotor>();
			motor.startOnSpawn = true;
			motor.pingPong = false;
			motor.speed = i % 2 == 0 ? 45f : -45f;
			Child(wheel, "Target", Vector3.zero).tag = "Target";
		}
		return root;
	}

	static GameObject Grid()
	{
		GameObject root = new GameObject("Grid");
		for (int row = 0; row < 3; row++)
		{
			Transform parent = Child(root.transform, "Row_" + row, new Vector3(0f, 1.6f, 8f + 3f * row));
			for (int i = 0; i < 2; i++)
				Child(parent, "Target_" + i, new Vector3(0f, 0f, i)).tag = "Target";
		}
		return root;
	}

	static GameObject DestructionSet()
	{
		GameObject set = new GameObject("Destruction");
		for (int i = 0; i < PackHandler.destructionTargetTypes.Length; i++)
		{
			SpawnHandler spawn = Child(set.transform, "DestructionSpawn_" + i, new Vector3(0f, 1.6f, 10f + 2f * i)).gameObject.AddComponent<SpawnHandler>();
			spawn.randomDestructable = false;
			spawn.destructibleType = PackHandler.destructionTargetTypes[i];
		}
		return set;
	}

	// A destructible: a prop of the range named by its kind, gone at the first hit with its burst
	// and sound, and a body to be thrown
	static GameObject Destructible(DestructibleType type)
	{
		GameObject prop = new GameObject("Destructible_" + type, typeof(Rigidbody));
		prop.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		RangeExtrasHandler extras = prop.AddComponent<RangeExtrasHandler>();
		extras.miscInfo = type.ToString();
		extras.particleEffect = Child(prop.transform, "PS_Burst", Vector3.zero).gameObject.AddComponent<ParticleSystem>();
		extras.audioClip = new AudioClip { name = "Splat", length = 0.3f };
		extras.extraDisable = new GameObject[0];
		return prop;
	}

	static Transform Child(Transform parent, string name, Vector3 position)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = position;
		return t;
	}
}
