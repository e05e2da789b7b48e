using UnityEngine;

/// <summary>
/// A mount or mod point bought per weapon.
/// </summary>
[System.Serializable]
public class UpgradeAttachment : StoreItem {
	/// <summary>
	/// Parameterless constructor kept for serialization.
	/// </summary>
	public UpgradeAttachment() {}
	public UpgradeAttachment (string nameOfItem, string shortNameOfItem, string descriptionOfItem, int priceOfItem, int coinPriceOfItem)
		: base(nameOfItem, shortNameOfItem, descriptionOfItem, priceOfItem, coinPriceOfItem, TypeOfItem.UpgradeAttachment, CurrencyType.PrizeMoney) {
	}
}
