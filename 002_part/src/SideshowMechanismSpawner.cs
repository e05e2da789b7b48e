/*
 * Builds a range layout: it instantiates a mechanism prefab chosen by name or by mechanism type,
 * parents it under this object, and then replaces each target marker inside it with a live target.
 * Either spawn method first sets the sequence and trigger types, which SpawnTargets passes to each
 * target and to the sequencer found on this object in Awake, so Awake must run before spawning.
 * The targets, their handlers and a collider-ID lookup are published on the current range handler,
 * and the target mode goes to RangeEvent and the sequencer.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SideshowMechanismSpawner : MonoBehaviour
{
	public sideshowMechType mechTypeToSpawn;
	public GameObject[] targets;
	public float timeLimit;
	private SideshowSequencer sequencer;
	private sideshowMechType mechanismType;
	public sideshowTargetMode targetMode;
	private Transform[] mechanismChildren;
	[System.NonSerialized]
	public static SideshowMechanismSpawner reference;
	/// <summary>
	/// Replaced on each spawn; an earlier mechanism is not destroyed or unparented here.
	/// </summary>
	private GameObject mechanism;
	private SideshowSequenceType sequenceType;
	private SideshowTargetTriggerType triggerType;
	
	public SideshowMechanismSpawner()
	{
		this.mechTypeToSpawn = sideshowMechType.spinner_concentric;
		this.timeLimit = 40f;
		this.targetMode = sideshowTargetMode.standard;
	}

	public virtual void Awake()
	{
		reference = this;
		sequencer = (SideshowSequencer)gameObject.GetComponent(typeof(SideshowSequencer));
	}
	
	public virtual void SpawnMech( string mechToSpawn )
	{
		// Every call resets the sequence, trigger and target mode, so nothing carries over from an
		// earlier spawn.
		sequenceType = SideshowSequenceType.no_sequence;
		triggerType = SideshowTargetTriggerType.none;
		targetMode = sideshowTargetMode.standard;
		if(mechToSpawn == "SideshowRange_G1_1")
		{
			sequenceType = SideshowSequenceType.sequential_group;
			triggerType = SideshowTargetTriggerType.popUp;
		}
		else
		{
			// The seed is the day of the month plus the month number plus the event index, so the
			// same date and event always pick the same mode: day 14, month 3 and index 2 give seed
			// 19. Different dates can share a seed, and reseeding affects every other user of
			// Unity's global generator.
			UnityEngine.Random.seed = (int)(DateTime.Now.Day + DateTime.Now.Month + GlobalControl.CURRENTACTIVEEVENT.eventListIndex);
			// Range with int bounds excludes the maximum, so the index runs from 0 to one less
			// than the member count.
			int targetModeIndex = UnityEngine.Random.Range(0, Enum.GetValues(typeof(sideshowTargetMode)).Length);
			// The index is taken as the enum's numeric value, so each member is reachable only
			// when the members are numbered from 0 with no gaps.
			targetMode = (sideshowTargetMode)Enum.ToObject(typeof(sideshowTargetMode), targetModeIndex);   
		}
		// The prefab path is the fixed folder plus Prefab_ and the given name, placed at the pose
		// PackHandler supplies.
		mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_" + mechToSpawn), PackHandler.GetMechPosition(),PackHandler.GetMechRotation()) as GameObject;
		mechanism.transform.parent = transform;
		SpawnTargets();
	}

	public virtual void SpawnMechanism( sideshowMechType mechType )
	{
		Debug.Log("SpawnMechanism(" + mechType + ")");
		// Unlike SpawnMech, this keeps the current targetMode and records the type for
		// GetMechType.
		mechanismType = mechType;
		sequenceType = SideshowSequenceType.no_sequence;
		triggerType = SideshowTargetTriggerType.none;
		if(mechType == sideshowMechType.spinner_concentric)
		{
			// Each mechanism spawns at the world origin; setting the parent afterwards keeps that
			// world pose, so the spawner's own position does not move it.
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_SpinnerConcentric"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.spinner_asymmetrical)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_SpinnerAsymmetrical"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.spinner_multi)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_SpinnerMulti"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.spinner_combo)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_SpinnerCombo"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.mixer)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_Mixer"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.mixer_nested)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_MixerNested"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.mixer_nested_fruit)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_MixerNestedFruit"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.mixer_carousel)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_MixerCarousel"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.drifter)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_DrifterA1"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.twirler)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_Twirler"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.twirler_slider)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_TwirlerSlider"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.twirler_rubiks)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_TwirlerRubiks"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
			// Only the rubiks, twirler_rubiks and two grid types set a sequence and trigger; every
			// other type keeps no_sequence and none.
			sequenceType = SideshowSequenceType.timed_single;
			triggerType = SideshowTargetTriggerType.moveOnce;
		}
		else
			if(mechType == sideshowMechType.twirler_multi)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_TwirlerMulti"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.twirler_rings)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_TwirlerRings"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.grid_large)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_GridLargeB2"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
			sequenceType = SideshowSequenceType.sequential_group;
			triggerType = SideshowTargetTriggerType.popUp;
		}
		else
			if(mechType == sideshowMechType.grid_small)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_GridSmall"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
			sequenceType = SideshowSequenceType.sequential_group_pattern;
			triggerType = SideshowTargetTriggerType.popUp;
		}
		else
			if(mechType == sideshowMechType.grid_spinner)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_GridSpinnerA2"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.teeter)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_TeeterB2"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.swirler)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_SwirlerB1"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.rubiks)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_Rubiks"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
			sequenceType = SideshowSequenceType.timed_single;
			triggerType = SideshowTargetTriggerType.moveOnce;
		}
		else
			if(mechType == sideshowMechType.cylinderA)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_CylinderA3"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.cylinderB)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_CylinderB2"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
			if(mechType == sideshowMechType.cylinderC)
		{
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_CylinderC3"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		else
		{
			// Any type without its own branch falls back to this prefab.
			mechanism = Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRange_Concentric"), Vector3.zero, Quaternion.identity) as GameObject;
			mechanism.transform.parent = transform;
		}
		SpawnTargets();
	}

	public virtual void SpawnTargets()
	{
		int index = 0;
		// The list includes the mechanism root itself and, by default, only active objects; the
		// arrays below are sized to all of them, so only the first index slots get filled and the
		// rest stay null.
		mechanismChildren = mechanism.transform.GetComponentsInChildren<Transform>();
		GlobalControl.CURRENTRANGEHANDLER.sideshowTargetObjects = new GameObject[mechanismChildren.Length];
		GlobalControl.CURRENTRANGEHANDLER.sideshowLiveTargets = new SideshowTargetHandler[mechanismChildren.Length];
		// The table maps each target's collider instance ID to its slot in the two arrays.
		GlobalControl.CURRENTRANGEHANDLER.sideshowTargetsID = new Hashtable();
		for(int childIndex = 0; childIndex < mechanismChildren.Length; childIndex++)
		{
			// Both tags get the same prefab, targets[0]; the tag itself is not passed on.
			if((mechanismChildren[childIndex].tag == "Target") || (mechanismChildren[childIndex].tag == "Target_DontHit"))
			{
				GlobalControl.CURRENTRANGEHANDLER.sideshowTargetObjects[index] = (GameObject)Instantiate(targets[0], mechanismChildren[childIndex].position, mechanismChildren[childIndex].rotation);
				// Parented to the marker's parent, the target follows the same moving part the
				// marker was on.
				GlobalControl.CURRENTRANGEHANDLER.sideshowTargetObjects[index].transform.parent = mechanismChildren[childIndex].parent;
				GlobalControl.CURRENTRANGEHANDLER.sideshowLiveTargets[index] = (SideshowTargetHandler)GlobalControl.CURRENTRANGEHANDLER.sideshowTargetObjects[index].GetComponent(typeof(SideshowTargetHandler));
				// Each target gets its slot number, which matches its index in both arrays and its
				// value in the table.
				GlobalControl.CURRENTRANGEHANDLER.sideshowLiveTargets[index].Init(index, triggerType);
				sequencer.AddTarget(GlobalControl.CURRENTRANGEHANDLER.sideshowTargetObjects[index], triggerType);
				GlobalControl.CURRENTRANGEHANDLER.sideshowTargetsID.Add(GlobalControl.CURRENTRANGEHANDLER.sideshowTargetObjects[index].collider.GetInstanceID(), index);
				index += 1;
				// The marker is removed once its target has replaced it; the array already holds
				// its transform, so the loop is not affected.
				Destroy(mechanismChildren[childIndex].gameObject);
			}
		}
		// With 60 or more targets, or a mechanism whose name contains _B, designated mode falls
		// back to standard.
		if((index >= 60) || mechanism.name.Contains("_B"))
		{
			if(targetMode == sideshowTargetMode.designated)
			{
				targetMode = sideshowTargetMode.standard;
			}
		}
		// The final mode is published on RangeEvent before the sequencer starts with it.
		RangeEvent.sideShow_TargetMode = targetMode;
		sequencer.InitSequence(sequenceType, targetMode, 0, 30f);
	}

	public virtual sideshowMechType GetMechType()
	{
		// Returns the type from the last SpawnMechanism call; SpawnMech leaves it unchanged.
		return mechanismType;
	}

	public virtual SideshowSequencer GetSequencer()
	{
		return sequencer;
	}
}
