using UnityEngine;

/// <summary>
/// The levels of one attribute upgrade in order; indexReference is the bundle's slot in a weapon's
/// ownership array.
/// </summary>
[System.Serializable]
public class UpgradeBundle {
	public int indexReference;
	public AttributeUpgrade[] upgrades;

	public UpgradeBundle (int indexReference, AttributeUpgrade[] upgrades) {
		this.indexReference = indexReference;

		this.upgrades = upgrades;
	}
}
