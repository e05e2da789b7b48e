using UnityEngine;

/// <summary>
/// The fire clip SimWeaponManager.PlayFireAnimation plays: a shot, a dry fire, or the last shot.
/// </summary>
[System.Serializable]

public enum FireAnimation {
	Fire = 0,
	DryFire = 1,
	EmptyFire = 2
}
