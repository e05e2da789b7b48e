/*
 * Licence store item that adds a purchased flag to the inherited item fields.
 */
using UnityEngine;

[System.Serializable]
public class Licence : StoreItem {
    public bool itemPurchased;

	public Licence() {}
	public Licence (string nameOfItem, int priceOfItem, int coinPriceOfItem, string descriptionOfItem, string shortNameOfItem, bool itemPurchased, int productId) {
		this.nameOfItem = nameOfItem;
		
		this.priceOfItem = priceOfItem;

		this.coinPriceOfItem = coinPriceOfItem;
		
		this.descriptionOfItem = descriptionOfItem;
		
		this.shortNameOfItem = shortNameOfItem;

		this.itemPurchased = itemPurchased;

		productID = productId;
		// Every licence built by this constructor is typed Licence and priced in coins, whatever
		// prices are passed.
		typeOfItem = TypeOfItem.Licence;
		transactionCurrency = CurrencyType.Coins;
	}
}
