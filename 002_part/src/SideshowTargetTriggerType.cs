using UnityEngine;

/// <summary>
/// How a sideshow target is brought into play: already up, popped up, or moved once.
/// </summary>
[System.Serializable]

public enum SideshowTargetTriggerType {
	none = 0,
	popUp = 1,
	moveOnce = 2
}
