using UnityEngine;

/// <summary>
/// Icon shown over the nominated target. StartRange casts the values 0 to 4 from ints: the weapon
/// of the target to shoot is one of the first four; a decoy may also be unarmed.
/// </summary>
[System.Serializable]

public enum NominatedIconType {
	Pistol = 0,
	SMG = 1,
	Shotgun = 2,
	Rifle = 3,
	Unarmed = 4
}
