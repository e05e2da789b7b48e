using UnityEngine;

/// <summary>
/// The answer of GunSimReceiverLogic.CheckIfWeaponCanFire.
/// </summary>
[System.Serializable]

public enum FireReturn {
	Fired = 0,
	DidNotFire = 1
}
