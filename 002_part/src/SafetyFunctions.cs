using UnityEngine;

/// <summary>
/// What one safety lever position does to the weapon.
/// </summary>
[System.Serializable]
public class SafetyFunctions {
	public bool engagesSafety;
	public bool locksSlide;
	public bool locksHammer;
	public bool disengagesHammer;
	public bool decocks;
}
