using UnityEngine;
using System.Collections;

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

	//Checks the deliveries every second while the menu shows
	public virtual void StartCheck()
	{
		isRunning = true;
		StartCoroutine(CheckDeliveries());
	}

	public virtual void CancelCheck()
	{
		StopAllCoroutines();
		isRunning = false;
	}

	//A delivery that is due arrives: the item is the player's and is saved
	public virtual IEnumerator CheckDeliveries()
	{
		while(true)
		{
			foreach(StoreItem item in GlobalControl.productList)
				for(int weaponID = 0; weaponID < GlobalControl.WEAPONS.Length; weaponID++)
				{
					string key = TimegateKey(item, weaponID);
					if(Player.Instance.extraData.ContainsKey(key) && (System.DateTime)Player.Instance.extraData[key] <= System.DateTime.UtcNow)
					{
						Player.Instance.extraData.Remove(key);
						GlobalControl.GiveItem(item, weaponID);
						Player.Save();
					}
				}
			yield return new WaitForSeconds(1f);
		}
	}
}
