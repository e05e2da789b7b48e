using UnityEngine;

/// <summary>
/// Icon shown over the nominated target. StartRange casts the values 0 to 4 from ints; no member
/// is named by any caller yet.
/// </summary>
[System.Serializable]

public enum NominatedIconType {
}
