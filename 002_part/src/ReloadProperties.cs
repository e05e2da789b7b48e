using UnityEngine;

/// <summary>
/// The simulated weapon's reload settings (SimWeaponManager.reloadProperties): the game reads
/// none of them, so the class holds no field.
/// </summary>
[System.Serializable]
public class ReloadProperties {
}
