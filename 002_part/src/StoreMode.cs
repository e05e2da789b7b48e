/*
 * Names seven store modes, numbered 0 to 6 in declaration order.
 */
using UnityEngine;

[System.Serializable]

public enum StoreMode {
	CategoryView = 0,
	CurrencyDecision = 1,
	GlobalStore = 2,
	PrizeMoneyPurchase = 3,
	CoinPurchase = 4,
	NoStore = 5,
	PurchaseConfirmation = 6
}
