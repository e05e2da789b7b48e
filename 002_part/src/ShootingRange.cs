using UnityEngine;

/// <summary>
/// A shooting range of a gun pack.
/// </summary>
[System.Serializable]
public class ShootingRange : StoreItem {
	/// <summary>
	/// Parameterless constructor kept for serialization.
	/// </summary>
	public ShootingRange() {}
}
