using UnityEngine;

/// <summary>
/// Tracks the store items awaiting delivery. A delivery in progress is kept in the player's
/// extraData under TimegateKey, with the time it is due.
/// </summary>
[System.Serializable]
public class TimegateController : MonoBehaviour
{
	public bool isRunning;

	public static string TimegateKey(StoreItem item, int weaponID)
	{
		return "timegate_" + item.productID + "_" + weaponID;
	}

	//True while the item is on its way, so it can't be offered or bought again
	public virtual bool CheckUnlockAvailability(StoreItem item, int weaponID)
	{
		return Player.Instance.extraData.ContainsKey(TimegateKey(item, weaponID));
	}

	public virtual void StartCheck()
	{
		throw new System.NotImplementedException("store");
	}

	public virtual void CancelCheck()
	{
		throw new System.NotImplementedException("store");
	}
}
