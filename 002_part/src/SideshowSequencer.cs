using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the order in which a sideshow mechanism's targets come into play. Targets are added by
/// SideshowMechanismSpawner, then the sequence is built over all of them.
/// </summary>
[System.Serializable]
public class SideshowSequencer : MonoBehaviour
{
	public SideshowSequenceType sequenceType;
	public sideshowTargetMode targetMode;
	public float sequenceTime;
	// The targets in the order they were added, and their groups: the targets on one part of the
	// mechanism
	private List<SideshowTargetHandler> targets = new List<SideshowTargetHandler>();
	private List<List<SideshowTargetHandler>> groups = new List<List<SideshowTargetHandler>>();

	public virtual void AddTarget(GameObject target, SideshowTargetTriggerType triggerType)
	{
		SideshowTargetHandler handler = (SideshowTargetHandler)target.GetComponent(typeof(SideshowTargetHandler));
		handler.sequencer = this;
		targets.Add(handler);
		foreach (List<SideshowTargetHandler> group in groups)
		{
			if (group[0].transform.parent == target.transform.parent)
			{
				group.Add(handler);
				return;
			}
		}
		groups.Add(new List<SideshowTargetHandler> { handler });
	}

	// The yes/no mode makes every third target from startIndex one to leave; the designated mode
	// designates the targets one at a time in order from startIndex. A group sequence brings the
	// groups up in turn from the first once the round starts, each for its share of sequenceTime.
	public virtual void InitSequence(SideshowSequenceType sequenceType, sideshowTargetMode targetMode, int startIndex, float sequenceTime)
	{
		this.sequenceType = sequenceType;
		this.targetMode = targetMode;
		this.sequenceTime = sequenceTime;
		if (targetMode == sideshowTargetMode.yes_no)
			for (int i = startIndex; i < targets.Count; i += 3)
				targets[i].SetDontHit(true);
		if (targetMode == sideshowTargetMode.designated)
			targets[startIndex].SetDesignated(true);
		if (sequenceType == SideshowSequenceType.sequential_group || sequenceType == SideshowSequenceType.sequential_group_pattern)
			StartCoroutine(RunGroups());
	}

	// The targets to hit: all but those to leave
	public virtual int GetNumTargetsRequiredToWin()
	{
		int required = 0;
		foreach (SideshowTargetHandler target in targets)
			if (!target.isDontHit)
				required++;
		return required;
	}

	// A target went down: in the designated mode the next one still up is designated.
	public virtual void TargetDown(SideshowTargetHandler target)
	{
		if (!target.isDesignated)
			return;
		target.SetDesignated(false);
		for (int i = 1; i < targets.Count; i++)
		{
			SideshowTargetHandler next = targets[(target.targetIndex + i) % targets.Count];
			if (!next.isHit)
			{
				next.SetDesignated(true);
				return;
			}
		}
	}

	// Each group's targets not yet hit pop up and stay until those to hit are down or the group's
	// time is up, then they drop and the next group comes up, round again after the last.
	public virtual IEnumerator RunGroups()
	{
		int group = 0;
		while (!GlobalControl.CURRENTRANGEHANDLER.rangeIsActive)
			yield return null;
		while (GlobalControl.CURRENTRANGEHANDLER.rangeIsActive)
		{
			float groupEnd = Time.time + sequenceTime / groups.Count;
			foreach (SideshowTargetHandler target in groups[group])
				target.PopUp();
			while (Time.time < groupEnd && groups[group].Exists(target => target.isReady && !target.isDontHit))
				yield return null;
			foreach (SideshowTargetHandler target in groups[group])
				target.PopDown();
			group = (group + 1) % groups.Count;
		}
	}
}
