using UnityEngine;

/// <summary>
/// An item of the store. itemPurchaseStatus holds one entry per weapon (indexed by weaponID) for
/// items bought per weapon: above 0 owned, 0 not owned, -1 not available for that weapon.
/// </summary>
[System.Serializable]
public class StoreItem {
	public string nameOfItem;
	public string shortNameOfItem;
	public string descriptionOfItem;
	public int priceOfItem;
	public int coinPriceOfItem;
	public int productID;
	public TypeOfItem typeOfItem;
	public CurrencyType transactionCurrency;
	public int[] itemPurchaseStatus;

	/// <summary>
	/// Parameterless constructor kept for serialization.
	/// </summary>
	public StoreItem() {}
	public StoreItem (string nameOfItem, string shortNameOfItem, string descriptionOfItem, int priceOfItem, int coinPriceOfItem, TypeOfItem typeOfItem, CurrencyType transactionCurrency) {
		this.nameOfItem = nameOfItem;

		this.shortNameOfItem = shortNameOfItem;

		this.descriptionOfItem = descriptionOfItem;

		this.priceOfItem = priceOfItem;

		this.coinPriceOfItem = coinPriceOfItem;

		this.typeOfItem = typeOfItem;

		this.transactionCurrency = transactionCurrency;
	}
}
