using UnityEngine;

/// <summary>
/// The simulator's modification view: attaching parts or choosing ammunition upgrades.
/// </summary>
[System.Serializable]

public enum ModMode {
	Attach = 0,
	Ammo = 1
}
