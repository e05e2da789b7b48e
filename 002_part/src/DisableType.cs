using UnityEngine;

/// <summary>
/// What a RangeExtrasHandler does once its hits run out: hide itself, or stay and ignore hits.
/// </summary>
[System.Serializable]

public enum DisableType {
	BecomeInactive = 0,
	DisableFunction = 1
}
