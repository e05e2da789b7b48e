using UnityEngine;

/// <summary>
/// The attachment selection ribbon of the upgrade screens: opens a part category when a rail or
/// mod point on the weapon is touched, and highlights the rail button.
/// </summary>
[System.Serializable]
public class UpgradeModeManager : MonoBehaviour {
	// partType: "Barrel", "Stocks", "Magazines", "Scopes", "Accessories", "Warsaw", "Modpoint", null
	public virtual void TouchCategorySelected (string partType) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void HighlightRailButton () {
		throw new System.NotImplementedException("simulator");
	}
}
