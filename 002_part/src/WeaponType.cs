/*
 * Names thirteen weapon types numbered 0 to 12; Any, Allied and Standard follow Throwable.
 */
using UnityEngine;

[System.Serializable]

public enum WeaponType {
	Assault = 0,
	Heavy = 1,
	Rifle = 2,
	SMG = 3,
	PDW = 4,
	Shotgun = 5,
	Battle = 6,
	Melee = 7,
	Pistol = 8,
	Throwable = 9,
	Any = 10,
	Allied = 11,
	Standard = 12
}
