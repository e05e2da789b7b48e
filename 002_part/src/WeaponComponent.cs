/*
 * Names three weapon components, Barrel, Trigger and Safety, numbered 0 to 2.
 */
using UnityEngine;

[System.Serializable]

public enum WeaponComponent {
	Barrel = 0,
	Trigger = 1,
	Safety = 2
}
