/*
 * Names twenty upgrade types numbered 0 to 19, with notApplicable at 0.
 */
using UnityEngine;

[System.Serializable]

public enum UpgradeType {
	notApplicable = 0,
	/// <summary>
	/// Values 1 to 7 are rail and mount points; 8 onward are other upgrades.
	/// </summary>
	RailMount = 1,
	RailMountPoint = 2,
	BarrelMountPoint = 3,
	StockMountPoint = 4,
	SideMountPoint = 5,
	ScopeMountPoint = 6,
	ForegripMountPoint = 7,
	RateOfFire = 8,
	AmmoCapacity = 9,
	ReloadSpeed = 10,
	SightingSpeed = 11,
	ActionSpeed = 12,
	HoldBreath = 13,
	Accuracy = 14,
	AmmunitionType = 15,
	HeavyBarrel = 16,
	Licence = 17,
	Mastery = 18,
	WarsawAttachment = 19
}
