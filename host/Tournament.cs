// The tournaments' and the action ranges' prefabs, which the unwritten assets hold: the competitors' figures of the tournament popup (UI-Prefabs/Tournament/CCharacter_<name>), the Default and Allied packs' camera moves between their target sets (RangePrefabs/CameraAnimations/<pack>_CameraAnims) and the qualifier's circle target (RangeTargets/Target_Circle).
using UnityEngine;

public static class Tournament
{
	static readonly string[] Characters = {"Target", "Blonde", "ExMarine", "Gunslinger", "Pimp", "Redneck", "Marksman", "AlliedGuy"};

	public static void Supply()
	{
		foreach (string character in Characters)
		{
			string name = character;
			Resources.Supply("UI-Prefabs/Tournament/CCharacter_" + name, () => Figure(name));
		}
		for (int pack = 1; pack <= 2; pack++)
		{
			int ladderPack = pack;
			Resources.Supply("RangePrefabs/CameraAnimations/" + PackHandler.rangePrefix[pack] + "_CameraAnims", () => CameraAnims(ladderPack));
		}
		Resources.Supply("RangeTargets/Target_Circle", Circle);
	}

	// A competitor standing in the popup, with the clip it falls by when beaten
	static GameObject Figure(string name)
	{
		GameObject figure = new GameObject("CCharacter_" + name);
		Animation clips = figure.AddComponent<Animation>();
		clips.clip = new AnimationClip { name = name + "_Defeated", length = 0.5f };
		clips.AddClip(clips.clip, clips.clip.name);
		return figure;
	}

	// The camera's move from one target set to the next, two seconds each, named
	// "Default_08-Default_11": every step of the pack's action sequence and of its competitions
	static GameObject CameraAnims(int pack)
	{
		GameObject holder = new GameObject(PackHandler.rangePrefix[pack] + "_CameraAnims");
		Animation clips = holder.AddComponent<Animation>();
		System.Collections.Generic.List<LadderEvent[]> sequences = new System.Collections.Generic.List<LadderEvent[]> {LadderEvents.actionSequence[pack]};
		foreach (Ladder ladder in GlobalControl.LADDERS[pack])
			if (ladder.ladderNameShort == "Competition")
				sequences.Add(ladder.ladderEvents);
		foreach (LadderEvent[] sequence in sequences)
			for (int i = 0; i + 1 < sequence.Length; i++)
			{
				string name = PackHandler.rangePrefix[pack] + sequence[i].eventRange + "-" + PackHandler.rangePrefix[pack] + sequence[i + 1].eventRange;
				if (clips[name] != null)
					continue;
				// The player runs to the next set: the running sound loops from the start and stops on arrival
				AnimationClip clip = new AnimationClip { name = name, length = 2f };
				clip.AddEvent(new AnimationEvent { time = 0f, functionName = "RequestLoopingSound", intParameter = (int)PlayerSounds.Running });
				clip.AddEvent(new AnimationEvent { time = 1.9f, functionName = "StopSound" });
				clips.AddClip(clip, name);
			}
		return holder;
	}

	// The qualifier's round target: its handler with the up and down clips and the face's box
	static GameObject Circle()
	{
		GameObject target = new GameObject("Target_Circle");
		Animation clips = target.AddComponent<Animation>();
		foreach (string clip in new[] {"PopUp", "PopDown"})
			clips.AddClip(new AnimationClip { name = clip, length = 0.25f }, clip);
		TargetHandler handler = target.AddComponent<TargetHandler>();
		handler.targetType = TargetType.Precision;
		handler.targetAnim = clips;
		Transform strut = new GameObject("TargetStrut").transform;
		strut.parent = target.transform;
		Transform face = new GameObject("Target").transform;
		face.parent = strut;
		face.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.05f);
		return target;
	}
}
