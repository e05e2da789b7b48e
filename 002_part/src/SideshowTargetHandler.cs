using UnityEngine;

/// <summary>
/// A target on a sideshow mechanism; SideshowMechanismSpawner places it and gives it its index.
/// </summary>
[System.Serializable]
public class SideshowTargetHandler : MonoBehaviour
{
	public virtual void Init(int targetIndex, SideshowTargetTriggerType triggerType)
	{
		throw new System.NotImplementedException("range");
	}
}
