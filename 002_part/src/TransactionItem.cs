using UnityEngine;

/// <summary>
/// What one store purchase (or a support ticket naming it) gives: coins and prize money.
/// </summary>
[System.Serializable]
public class TransactionItem {
	public string productIdentifier;
	public int coins;
	public int prizeMoney;

	public TransactionItem (string productIdentifier, int coins, int prizeMoney) {
		this.productIdentifier = productIdentifier;
		this.coins = coins;
		this.prizeMoney = prizeMoney;
	}
}
