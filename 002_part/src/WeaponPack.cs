/*
 * Names weapon packs numbered 0 to 4; Length is 5, one past Platinum.
 */
using UnityEngine;

[System.Serializable]

public enum WeaponPack {
	None = 0,
	Standard = 1,
	Allied = 2,
	Swat = 3,
	Platinum = 4,
	Length = 5
}
