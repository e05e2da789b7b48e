using UnityEngine;

/// <summary>
/// One level of an upgrade bundle. A weapon owns it when its level in the bundle
/// (GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[weaponID][bundleID]) reaches upgradeLevel.
/// </summary>
[System.Serializable]
public class AttributeUpgrade : StoreItem {
	public int bundleID;
	public int upgradeLevel;
	public UpgradeType upgradeType;

	/// <summary>
	/// Parameterless constructor kept for serialization.
	/// </summary>
	public AttributeUpgrade() {}
	public AttributeUpgrade (string nameOfItem, string shortNameOfItem, string descriptionOfItem, int priceOfItem, int coinPriceOfItem,
		int bundleID, int upgradeLevel, UpgradeType upgradeType)
		: base(nameOfItem, shortNameOfItem, descriptionOfItem, priceOfItem, coinPriceOfItem, TypeOfItem.AttributeUpgrade, CurrencyType.PrizeMoney) {
		this.bundleID = bundleID;

		this.upgradeLevel = upgradeLevel;

		this.upgradeType = upgradeType;
	}
}
