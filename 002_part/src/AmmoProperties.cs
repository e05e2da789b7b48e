using UnityEngine;

/// <summary>
/// The simulated weapon's ammunition settings (SimWeaponManager.ammoProperties): the game reads
/// none of them, so the class holds no field.
/// </summary>
[System.Serializable]
public class AmmoProperties {
}
