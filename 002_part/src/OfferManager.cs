/*
 * Chooses which weapon goes on offer and writes it into the shared GlobalControl.SALEWEAPON field.
 * Validate sends the call to the ladder-progress check when progressionConfirmed is set, and to
 * the prize-money check otherwise. Both checks can fall through to the upgrade-offer counter. All
 * state is static, so Start must run once on a scene instance to fill the timegateController that
 * the weapon filter reads. The number of prize-money offers made is kept in the player's extraData
 * under "offerIndex" and saved each time it changes.
 */
using UnityEngine;
using System;

[System.Serializable]
public class OfferManager : MonoBehaviour
{
	[System.NonSerialized]
	public static int offerIndex;
	[System.NonSerialized]
	public static bool offerNow;
	[System.NonSerialized]
	public static bool ladderCompleted;
	[System.NonSerialized]
	public static int eventsSinceLastUpgrade;
	[System.NonSerialized]
	public static bool upgradeOfferPending;
	[System.NonSerialized]
	public static bool progressionConfirmed;
	
	public GlobalControl globalControl;
	public MenuInterface menuInterface;

	[System.NonSerialized]
	public static TimegateController timegateController;
	[System.NonSerialized]
	public static OfferManager selfReference;
	/// <summary>
	/// Prize-money thresholds for the first six earnings offers, indexed by offerIndex; after
	/// these, thresholds step by repeatingIncrement.
	/// </summary>
	[System.NonSerialized]
	public static int[] PrizeMoneyOfferIncrements = new int[] {3500, 8500, 15000, 23000, 32000, 40000};
	[System.NonSerialized]
	public static int repeatingIncrement = 10000;
	[System.NonSerialized]
	public static int eventsBeforeUpgradeOffer = 7;
	[System.NonSerialized]
	public static bool showUpgradeOffers = true;
	
    public virtual void Start ()
    {
		// Finds the controllers by scene object name; GetIDArray needs the static
		// timegateController set here before any offer can be chosen.
		selfReference = this;
		globalControl = (GlobalControl)GameObject.Find("_GlobalControl").GetComponent(typeof(GlobalControl));
		menuInterface = (MenuInterface)GameObject.Find("UI-Master").GetComponent(typeof(MenuInterface));
		timegateController = (TimegateController)GameObject.Find("TimeGateController").GetComponent(typeof(TimegateController));
    }
	
	public static void Validate ()
	{
		if(progressionConfirmed)
			CheckForProgressOffer();
		else
			CheckForEarningsOffer();
		// One confirmation yields one progress check; the next Validate falls back to earnings
		// unless the flag is set again.
		progressionConfirmed = false;
	}
	
	
	public static void CheckForProgressOffer ()
	{
		int currentLadder = GlobalControl.CURRENTACTIVELADDER.ladderNumber;
		int ladderPack = GlobalControl.CURRENTACTIVELADDER.ladderPack;
		if(offerNow)
		{
			if(GlobalControl.debugDisplay)
				Debug.Log(" Offer Now Shortcut");
			return;
		}
		if(ladderPack == 1 && currentLadder == 6)
		{
			if(GlobalControl.debugDisplay)
				Debug.Log(" no offer for the daily Range");
			return;
		}
		
		// Pack 1, ladder 2 makes a fixed offer at 16 completed events: the MP5A3 if unowned,
		// otherwise a random standard weapon.
		if(currentLadder == 2 && ladderPack == 1)
		{
			if(Player.LadderProgress[ladderPack][currentLadder] == GlobalControl.LADDERS[ladderPack][currentLadder].ladderEvents.Length)
			{
				FinishLadder(ladderPack,currentLadder);
			}
			else if(Player.LadderProgress[ladderPack][currentLadder] == 16)
			{
				if(!GlobalControl.weapon_MP5A3.itemPurchased)
					LogWeaponOffer(GlobalControl.weapon_MP5A3);
				else
					LogWeaponOffer(OfferItem.Standard);
			}
			else
				CheckForEarningsOffer();
		}
		else if(currentLadder >= 9 && currentLadder <= 13)
		{
			// Ladders 9 to 13, in any pack, offer an alternate weapon at 4 events and otherwise
			// make no earnings check.
			if(Player.LadderProgress[ladderPack][currentLadder] == GlobalControl.LADDERS[ladderPack][currentLadder].ladderEvents.Length)
			{
				FinishLadder(ladderPack,currentLadder);
			}
			else if(Player.LadderProgress[ladderPack][currentLadder] == 4)
			{
				LogWeaponOffer(OfferItem.Unique);
			}
		}
		else if(Player.LadderProgress[ladderPack][currentLadder] == GlobalControl.LADDERS[ladderPack][currentLadder].ladderEvents.Length)
		{
			// On any other ladder, completion only sets ladderCompleted and skips the earnings
			// check; 18 events brings a standard-weapon offer.
			FinishLadder(ladderPack,currentLadder);
		}
		else if(Player.LadderProgress[ladderPack][currentLadder] == 18)
		{
			LogWeaponOffer(OfferItem.Standard);
		}
		else
			CheckForEarningsOffer();
	}
	
	public static void CheckForEarningsOffer ()
	{
		// A missing key means no offer has been made yet, so the index starts at 0 and is saved at
		// once.
		if(Player.Instance.extraData.ContainsKey("offerIndex"))
			offerIndex = (int)Player.Instance.extraData["offerIndex"];
		else
		{
			if(GlobalControl.debugDisplay)
				Debug.Log(" Initialising The offerIndex, no offers made as yet, index = 0");
			OfferManager.offerIndex = 0;
			Player.Instance.extraData["offerIndex"] = OfferManager.offerIndex;
			Player.Save();
		}
		// For example, offerIndex 0 needs 3500 earned and offerIndex 5 needs 40000; from
		// offerIndex 6 the threshold is (offerIndex-1)*10000, so 50000, then 60000 at index 7.
		if(offerIndex <= PrizeMoneyOfferIncrements.Length-1)
		{
			if(Player.Instance.prizeMoneyEarned >= PrizeMoneyOfferIncrements[offerIndex])
				LogPrizeMoneyOffer();
			else
				CheckForUpgradeOffer();
		}
		else
		{
			if(Player.Instance.prizeMoneyEarned >= ((offerIndex-1)*repeatingIncrement))
				LogPrizeMoneyOffer();
			else
				CheckForUpgradeOffer();
		}
	}
	
	/// <summary>
	/// Sets upgradeOfferPending and resets the counter only after eventsBeforeUpgradeOffer events;
	/// the range counts each event played (SpawnedRangeHandler.UpdateStats).
	/// </summary>
	public static void CheckForUpgradeOffer ()
	{
		if(showUpgradeOffers)
		{
			if(eventsSinceLastUpgrade >= eventsBeforeUpgradeOffer)
			{
				// Resetting the counter means the next pending flag needs another full run of
				// events; this method never clears upgradeOfferPending.
				eventsSinceLastUpgrade = 0;
				upgradeOfferPending = true;
			}
		}
	}
	
	public static void LogPrizeMoneyOffer ()
	{
		if(GlobalControl.debugDisplay)
			Debug.Log(" Logging PrizeMOney Offer ");
		// Offers at index 0 to 5 draw only non-alternate weapons; later ones draw from every
		// weapon.
		if(offerIndex > 5)
			LogWeaponOffer(OfferItem.All);
		else
			LogWeaponOffer(OfferItem.Standard);
		
		// The index advances and is saved even when no unowned weapon was found, so the next
		// threshold applies either way.
		offerIndex ++;
		Player.Instance.extraData["offerIndex"] = OfferManager.offerIndex;
		Player.Save();
	}
	
	public static Weapon GetUnownedWeapon ( OfferItem items )
	{
		int[] weaponArray = GetIDArray(items);
		
		if(weaponArray.Length > 0)
		{
			// Integer Random.Range excludes its upper bound, so each ID in the array is equally
			// likely to be picked.
			int weaponIndex = UnityEngine.Random.Range(0, weaponArray.Length);
			return GlobalControl.WEAPONS[weaponArray[weaponIndex]];
		}
		else
		{
			if(GlobalControl.debugDisplay)
				Debug.Log("Apprently owns everything?!?");
			return null;
		}
	}
	
	public static int[] GetIDArray (OfferItem items)
	{
		UnityScript.Lang.Array weaponArray = new UnityScript.Lang.Array();
		bool allowed;
		foreach (Weapon indexWeapon in GlobalControl.AVAILABLEWEAPONS)
		{
			// A weapon qualifies only if it is unowned, not on sale, and
			// CheckUnlockAvailability(weapon, 0) returns false for it.
			if(!indexWeapon.itemPurchased && !indexWeapon.onSale && !timegateController.CheckUnlockAvailability(indexWeapon, 0))//dont offer eworthless items
			{
				allowed = true;
				for(int i =0; i < GlobalControl.RESTRICTEDWEAPONS.Length; i++)
				{
					if(GlobalControl.RESTRICTEDWEAPONS[i] == indexWeapon)
					{
						allowed = false;
						if(GlobalControl.debugDisplay)
							Debug.Log(indexWeapon.nameOfItem + ", PLATFORM RESTRICTED");
						break;
					}
				}
				if(GlobalControl.UNLOCKEXCLUSIVE)
					allowed = true;
				if(allowed)
				{
					// Standard keeps only weapons whose isAlternate is false, Unique keeps only
					// those where it is true, and All keeps both.
					switch(items)
					{
					case OfferItem.All:
						weaponArray.Add(indexWeapon.weaponID);
						break;
					case OfferItem.Standard:
						if(indexWeapon.isAlternate == false)
							weaponArray.Add(indexWeapon.weaponID);
						break;
					case OfferItem.Unique:
						if(indexWeapon.isAlternate == true)
							weaponArray.Add(indexWeapon.weaponID);
						break;
					}
				}
			}
		}
		return (int[]) weaponArray.ToBuiltin(typeof(int));
	}
	
	//Override functions	
	public static void LogWeaponOffer ()
	{
		LogWeaponOffer(OfferItem.All);
	}
	
	public static void LogWeaponOffer (OfferItem items)
	{
		Weapon offerWeapon = GetUnownedWeapon(items);
		// When nothing qualifies, SALEWEAPON keeps whatever value it already had.
		if(offerWeapon != null)
		{
			if(GlobalControl.debugDisplay)
				Debug.Log(" Logging an offer of the : "+ offerWeapon.shortNameOfItem);
			GlobalControl.SALEWEAPON = offerWeapon;
		}
		else
		{
			if(GlobalControl.debugDisplay)
				Debug.Log(" Cant offer anything, no unowned weapons");
		}
	}
	
	/// <summary>
	/// Sets the offer directly, skipping the ownership and restriction filters that the other
	/// overloads apply.
	/// </summary>
	public static void LogWeaponOffer (Weapon weaponToShow)
	{
		GlobalControl.SALEWEAPON = weaponToShow;
	}
	
	public static void IntroduceWeapon(Weapon weaponToShow)
	{
	}
	
	public static void FinishLadder ( int packIndex, int ladderIndex)
	{
		Debug.Log(" Setting Ladder COmplete to True, from : "+ ladderCompleted);
		ladderCompleted = true;
	}

	public virtual void Main ()
	{
	}
}
