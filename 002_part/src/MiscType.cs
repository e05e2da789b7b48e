using UnityEngine;

/// <summary>
/// How a RangeExtrasHandler reacts to a hit.
/// </summary>
[System.Serializable]

public enum MiscType {
	Generic = 0
}
