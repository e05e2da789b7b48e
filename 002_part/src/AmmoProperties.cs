using UnityEngine;

/// <summary>
/// The simulated weapon's ammunition settings (SimWeaponManager.ammoProperties); no field is read
/// yet.
/// </summary>
[System.Serializable]
public class AmmoProperties {
}
