using UnityEngine;

/// <summary>
/// Runs the order in which a sideshow mechanism's targets come into play. Targets are added by
/// SideshowMechanismSpawner, then the sequence is built over all of them.
/// </summary>
[System.Serializable]
public class SideshowSequencer : MonoBehaviour
{
	public virtual void AddTarget(GameObject target, SideshowTargetTriggerType triggerType)
	{
		throw new System.NotImplementedException("range");
	}

	public virtual void InitSequence(SideshowSequenceType sequenceType, sideshowTargetMode targetMode, int startIndex, float sequenceTime)
	{
		throw new System.NotImplementedException("range");
	}

	public virtual int GetNumTargetsRequiredToWin()
	{
		throw new System.NotImplementedException("range");
	}
}
