/*
 * Names fifteen item types numbered 0 to 14; NoType is 12, not the last value, so Consumable and
 * Licence follow it.
 */
using UnityEngine;

[System.Serializable]

public enum TypeOfItem {
	Weapon = 0,
	Attachment = 1,
	ShootingRange = 2,
	Skin = 3,
	Pack = 4,
	Destructable = 5,
	Icon = 6,
	Bundle = 7,
	Camouflage = 8,
	StoreItem = 9,
	UpgradeAttachment = 10,
	AttributeUpgrade = 11,
	NoType = 12,
	Consumable = 13,
	Licence = 14
}
