/*
 * Describes one gun pack as a plain value: its names, the weapons, ranges, attachments and other
 * store items it holds, its price, whether it has been bought, its description, a path and a list
 * index.
 */
using UnityEngine;

//This class is a container for storing info on gun packs
[System.Serializable]
public struct GunPack
{
	public string nameOfItem;
	public string shortNameOfItem;

	public Weapon[] containedWeapons;
	public ShootingRange[] containedRanges;
	public Attachment[] containedAttachments;
	public StoreItem[] containedStoreItems;
	
	public int priceOfItem;
	public bool itemPurchased;
	public string descriptionOfItem;
	public string packPath;
	public int listIndex;
		
	/// <summary>
	/// Chaining to this() zeroes every field first, so a null array argument simply leaves its
	/// field null. A GunPack is a struct and is copied on assignment, so setting itemPurchased on a
	/// copy leaves the original unchanged.
	/// </summary>
	public GunPack(string nameOfItem, string shortNameOfItem, Weapon[] containedWeapons, ShootingRange[] containedRanges, Attachment[] containedAttachments, StoreItem[] containedStoreItems, int priceOfItem, bool itemPurchased, string descriptionOfItem, string packPath, int listIndex) : this()
	{
		this.nameOfItem = nameOfItem;
		this.shortNameOfItem = shortNameOfItem;
		
		if(containedWeapons != null)
			this.containedWeapons = containedWeapons;
				
		if(containedRanges != null)
			this.containedRanges = containedRanges;
		
		if(containedAttachments != null)
			this.containedAttachments = containedAttachments;
		
		if(containedStoreItems != null)
			this.containedStoreItems = containedStoreItems;
	
		this.priceOfItem = priceOfItem;
		this.itemPurchased = itemPurchased;
		this.descriptionOfItem = descriptionOfItem;
		this.packPath = packPath;	
		this.listIndex = listIndex;
	}
	
}
