/*
 * Answers whether the player owns a store item, a kind of attachment, an ammunition type, a weapon
 * for a ladder's pack, or a ladder's licence, judging per-weapon items against the active weapon.
 * SetRequiredAttachmentArrays must run first: it sorts GlobalControl's attachments and ammunition
 * into static lists that the lookups read, and those lists are null until it has run. The
 * attachment-kind and ammunition checks also remember the item they found, which GetAttachmentItem
 * and GetAmmoItem return.
 */
using UnityEngine;
using System.Collections.Generic;

//This script stores all item ownership

[System.Serializable]
public class ItemOwnership
{
	//Store the required attachments
	[System.NonSerialized]
	private static AttributeUpgrade[] requiredAmmo;
	[System.NonSerialized]
	private static Attachment[] requiredScopes;
	[System.NonSerialized]
	private static Attachment[] requiredLaunchers;
	[System.NonSerialized]
	private static Attachment[] requiredFlashlight;
	
	[System.NonSerialized]
	private static Attachment requiredItem_Attachment;
	[System.NonSerialized]
	private static AttributeUpgrade requiredItem_Ammo;
				
	//Check ownership via product ID
	public static bool CheckOwnership(int productID)
	{
		// productID indexes productList, so an ID outside it throws.
		return CheckOwnership(GlobalControl.productList[productID]);
	}

	
	public static bool CheckOwnership(StoreItem storeItem)
	{
		// Every item except a weapon is judged for the active weapon, so an active weapon must be
		// set.
		int itemID = 0;
		
		if(storeItem.typeOfItem != TypeOfItem.Weapon)
			itemID = GlobalControl.GetActiveWeaponID();
		
		bool ownershipBool = false;
		
		switch(storeItem.typeOfItem)
		{
			case TypeOfItem.Weapon:
				var weapon = storeItem as Weapon;
				ownershipBool = weapon.itemPurchased;
				break;
			case TypeOfItem.Attachment:
			case TypeOfItem.Camouflage:
				// Native attachments and camouflage 0 are always owned. Otherwise an item counts
				// as owned if its slot for the active weapon is above 0, or if the active weapon
				// is an alternate, which owns every attachment and camouflage.
				if((storeItem.typeOfItem == TypeOfItem.Attachment) && ((storeItem as Attachment).attachmentType == AttachmentType.Native))
				{
					ownershipBool = true;
				}
				
				else if((storeItem.typeOfItem == TypeOfItem.Camouflage) && ((storeItem as Camouflage).camoNumber == 0))
				{
					ownershipBool = true;	
				}

				else if((storeItem.itemPurchaseStatus[itemID] > 0) || (GlobalControl.ACTIVEWEAPON.isAlternate))
				{
					ownershipBool = true;
				}	
				
				break;
			case TypeOfItem.UpgradeAttachment:
				if((storeItem.itemPurchaseStatus[itemID] > 0) || (GlobalControl.ACTIVEWEAPON.isAlternate))
				{
					ownershipBool = true;
				}
				break;
			case TypeOfItem.AttributeUpgrade:
				var att = storeItem as AttributeUpgrade;
				var tempOwnership = GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[itemID];
				// Owned when the weapon's level in the bundle reaches this upgrade's level, so
				// holding level 2 owns levels 1 and 2. Types with no case here, such as licences,
				// come back false.
				var upgradeLevel = tempOwnership[att.bundleID];
				if(upgradeLevel >= att.upgradeLevel)
				{
					ownershipBool = true;
				}
				break;
		}
		return ownershipBool;
	}
	
	//Split the tree structure into easier to access arrays
	public static void SetRequiredAttachmentArrays()
	{
		//Store the array of required ammo
		var requiredAmmoList = new List<AttributeUpgrade>();	
		var requiredScopeList = new List<Attachment>();	
		var requiredLauncherList = new List<Attachment>();	
		var requiredFlashlightList = new List<Attachment>();	

		for(var i = 0; i < GlobalControl.ATTACHMENTS.Length; ++i)
		{
			if(GlobalControl.ATTACHMENTS[i] != null)
			{
				switch(GlobalControl.ATTACHMENTS[i].attachmentType)
				{
					case AttachmentType.Scope:
						// Only scopes with a magnification of 5 or more are kept.
						if(GlobalControl.ATTACHMENTS[i].magnification >= 5)
						{
							requiredScopeList.Add(GlobalControl.ATTACHMENTS[i]);
						}
						break;
					case AttachmentType.Launcher:
						requiredLauncherList.Add(GlobalControl.ATTACHMENTS[i]);
						break;  
					case AttachmentType.Grip:
						// A grip counts as a flashlight when its extra types include Flashlight,
						// and it is added once for each such entry.
						for(var j = 0; j < GlobalControl.ATTACHMENTS[i].additionalTypes.Length; ++j)
						{
							if(GlobalControl.ATTACHMENTS[i].additionalTypes[j] == AttachmentType.Flashlight)
								requiredFlashlightList.Add(GlobalControl.ATTACHMENTS[i]);
					
						}
						break;
					case AttachmentType.Flashlight:
						requiredFlashlightList.Add(GlobalControl.ATTACHMENTS[i]);
						break;    
				}
			}	
		}
		
		//Ok, we may have multiple ammo types for weapons
		for(int k = 0; k < GlobalControl.upgradeGroup_Ammunition.Length; ++k)
		{
			// Matches ammunition upgrades to MapView's names by short name. The list keeps the
			// upgrade group's order, and a name listed twice adds its upgrade twice.
			for(int l = 0; l < MapView.requiredItem_ammoTypes.Length; ++l)
			{
				if(GlobalControl.upgradeGroup_Ammunition[k].shortNameOfItem == MapView.requiredItem_ammoTypes[l])
				{
					requiredAmmoList.Add(GlobalControl.upgradeGroup_Ammunition[k]);
				}
			}
		}
		
		// Each call replaces all four lists, so running it again after the catalogue changes picks
		// up the change.
		ItemOwnership.requiredAmmo = requiredAmmoList.ToArray();	
		ItemOwnership.requiredScopes = requiredScopeList.ToArray();	
		ItemOwnership.requiredLaunchers = requiredLauncherList.ToArray();	
		ItemOwnership.requiredFlashlight = requiredFlashlightList.ToArray();	
	}
	
	public static Attachment[] GetRequiredAttachments(AttachmentType attachmentType)
	{
		Attachment[] attachmentArray = null;
		
		// Any other type returns null.
		switch(attachmentType)
		{
			case AttachmentType.Scope:
				attachmentArray = requiredScopes;
				break;
			case AttachmentType.Launcher:
				attachmentArray = requiredLaunchers;
				break;
			case AttachmentType.Flashlight:
				 attachmentArray = requiredFlashlight;
				break;    
		}
		
		return attachmentArray;
	}
	
	public static AttributeUpgrade[] GetRequiredAmmo()
	{
		return requiredAmmo;	
	}
	
	//Return true if we own any of the tested attachment
	public static bool GetAttachmentTypeOwnership(AttachmentType attachmentType)
	{
		bool ownershipBool = false;
		Attachment[] attachmentArray = null;
		
		switch(attachmentType)
		{
			case AttachmentType.Scope:
				attachmentArray = requiredScopes;
				break;
			case AttachmentType.Launcher:
				attachmentArray = requiredLaunchers;
				break;
			case AttachmentType.Flashlight:
				 attachmentArray = requiredFlashlight;
				break;    
		}
		
		// Only Scope, Launcher and Flashlight are looked up. The first owned item in list order is
		// remembered for GetAttachmentItem; when none is owned, the remembered item keeps its
		// earlier value, so read it only after a true answer.
		for(int i = 0; i < attachmentArray.Length; ++i)
		{
			if(CheckOwnership(attachmentArray[i]))
			{
				requiredItem_Attachment = attachmentArray[i];
				ownershipBool = true;
				break;	
			}
			
		}
		return ownershipBool;
	}
	
	public static bool GetPackWeaponOwnership()
	{
	 	return GetPackWeaponOwnership(GlobalControl.CURRENTACTIVELADDER);    
	}

	public static bool GetPackWeaponOwnership(Ladder ladder)
	{
		bool ownershipBool = false;
		// The type comes from the first word of the ladder's name, and Any accepts every weapon in
		// the pack.
		WeaponType weaponType = GetWeaponType(ladder);
		
		//Get all the weapons associated with the ladders respective pack
		Weapon[] packWeapons = new Weapon[0];
		packWeapons = PackHandler.GetPackWeapons(ladder.ladderPack);
		
		for(int i = 0; i < packWeapons.Length; ++i)
		{
			if((weaponType == WeaponType.Any) ||(packWeapons[i].weaponType == weaponType))
			{
				if(packWeapons[i].itemPurchased)
				{
					ownershipBool = true;
					break;	
				}
			
			}
		}
		return ownershipBool;	
	}
	
	
	//Work out the category type of the weapon
	public static WeaponType GetWeaponType(Ladder ladder)
	{
		// Splits on the space character, and the first word decides, matched case-sensitively.
		// Example: a ladder named SMG Bronze gives SMG, while a name starting with any other word
		// gives Any.
		string[] splitString = (ladder.ladderName).Split(" "[0]);
		WeaponType typeOfWeapon;
		
		switch(splitString[0])
		{
			case "Pistol":
				typeOfWeapon = WeaponType.Pistol;
				break;	
			case "SMG":
				typeOfWeapon = WeaponType.SMG;
				break;	
			case "Assault":
				typeOfWeapon = WeaponType.Assault;
				break;	
			case "Rifle":
				typeOfWeapon = WeaponType.Rifle;
				break;	
			case "Shotgun":
				typeOfWeapon = WeaponType.Shotgun;
				break;	
			default:
				typeOfWeapon = WeaponType.Any;
				break;			
		}
		
		return typeOfWeapon;
	}
	
	
	public static Attachment GetAttachmentItem()
	{
		return requiredItem_Attachment; 
	}

	public static bool GetAmmoTypeOwnership(string ammoName)
	{
		bool ownershipBool = false;
	
		//Get ammo list that is stored in ItemOwnership
		var myAmmo = requiredAmmo;
		
		foreach(AttributeUpgrade ammo in myAmmo)
		{
			// Stops at the first upgrade with this name, owned or not, so a later one with the
			// same name is never checked. An unknown name returns false and leaves GetAmmoItem's
			// item unchanged.
			if(ammoName != ammo.shortNameOfItem) continue;
			
			if(CheckOwnership(ammo))
			{
				requiredItem_Ammo = ammo;
				ownershipBool = true;	
			}
			break;
		}
		return ownershipBool;
	}
	
	public static AttributeUpgrade GetAmmoItem()
	{
		return requiredItem_Ammo; 
	}
	
	
	
	public static Licence GetRequiredLicence(Ladder ladder)
	{
		
		// Ladders open to any type use the licence for the active weapon's type; other ladders use
		// their own type.
		if(ladder.weaponType == WeaponType.Any)
		{
			return GetRequiredLicence(ladder, GlobalControl.ACTIVEWEAPON);
		}
		return GetRequiredLicence(ladder, null);
    }
		
	//Get the licence of the target ladder
	public static Licence GetRequiredLicence(Ladder ladder, Weapon weapon)
	{
		//We have to get the type of licence we need too...the ladder should have the weapon type we need though
		if(ladder.ladderPack < 2) return null;
		
		Licence ladderLicence = null;
		
		WeaponType weaponType;
		
		if(weapon != null)
			weaponType = weapon.weaponType;
		else
			weaponType = ladder.weaponType;
			
		// Types with no case below, Any and PDW among them, keep index 0, the pistol licence.
		int licenceIndex = 0;
		
		switch(weaponType)
		{
			case WeaponType.Pistol:
				 licenceIndex = 0;
				 break;
			 case WeaponType.SMG:
				 licenceIndex = 1;
				 break;
			 case WeaponType.Shotgun:
				 licenceIndex = 2;
				 break;
			 case WeaponType.Assault:
				 licenceIndex = 3;
				 break;
			 case WeaponType.Rifle:
				 licenceIndex = 4;
				 break;
		}
		
		// Pack 2 reads row 0 of GlobalControl.LICENCES. Example: an SMG ladder in pack 2 needs
		// LICENCES[0][1].
		ladderLicence = GlobalControl.LICENCES[ladder.ladderPack - 2][licenceIndex];		
		
		return (ladderLicence == null) ? null : ladderLicence;
	}
	
	//Check licence of target ladder
	public static bool CheckLicence(Ladder ladder)
	{
		//Load the licence for the targeted ladder
		Licence myLicence = GetRequiredLicence(ladder);
		
		//Ok, we have a required licence
		if(myLicence != null)
		{
			// The licence's own purchased flag decides; a ladder that needs no licence passes
			// below.
			return myLicence.itemPurchased;
		}
		
		Debug.Log("No Licence specified, proceed");
		return true;	
	}
}
