using UnityEngine;

/// <summary>
/// The simulated weapon's reload settings (SimWeaponManager.reloadProperties); no field is read
/// yet.
/// </summary>
[System.Serializable]
public class ReloadProperties {
}
