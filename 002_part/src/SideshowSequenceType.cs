using UnityEngine;

/// <summary>
/// Order in which a sideshow mechanism shows its targets.
/// </summary>
[System.Serializable]

public enum SideshowSequenceType {
	no_sequence = 0,
	sequential_group = 1,
	sequential_group_pattern = 2,
	timed_single = 3
}
