using UnityEngine;

/// <summary>
/// A camouflage skin bought per weapon; camo 0 is the factory finish every weapon has.
/// </summary>
[System.Serializable]
public class Camouflage : StoreItem {
	public int camoNumber;

	/// <summary>
	/// Parameterless constructor kept for serialization.
	/// </summary>
	public Camouflage() {}
	public Camouflage (string nameOfItem, string shortNameOfItem, string descriptionOfItem, int priceOfItem, int coinPriceOfItem, int camoNumber)
		: base(nameOfItem, shortNameOfItem, descriptionOfItem, priceOfItem, coinPriceOfItem, TypeOfItem.Camouflage, CurrencyType.PrizeMoney) {
		this.camoNumber = camoNumber;
	}
}
