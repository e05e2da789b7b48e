using UnityEngine;

/// <summary>
/// The currency a store item is bought with; SALE_PrizeMoney is prize money at the sale price.
/// </summary>
[System.Serializable]

public enum CurrencyType {
	Coins = 0,
	PrizeMoney = 1,
	SALE_PrizeMoney = 2
}
