using UnityEngine;

/// <summary>
/// A weapon of the store. weaponID is its index in GlobalControl.WEAPONS and in every per-weapon
/// table; an alternate is a variant of sourceWeapon and loads that weapon's simulator prefab.
/// </summary>
[System.Serializable]
public class Weapon : StoreItem {
	public int weaponID;
	public WeaponType weaponType;
	public WeaponPack weaponPack;
	public string packPath;
	public bool isAlternate;
	public Weapon sourceWeapon;
	public bool itemPurchased;
	public bool onSale;
	public WeaponCharacteristics characteristics;
	public EjectionProperty ejectionProperty;

	/// <summary>
	/// Parameterless constructor kept for serialization.
	/// </summary>
	public Weapon() {}
	public Weapon (string nameOfItem, string shortNameOfItem, string descriptionOfItem, int priceOfItem, int coinPriceOfItem, int weaponID,
		WeaponType weaponType, WeaponPack weaponPack, string packPath, WeaponCharacteristics characteristics, EjectionProperty ejectionProperty)
		: base(nameOfItem, shortNameOfItem, descriptionOfItem, priceOfItem, coinPriceOfItem, TypeOfItem.Weapon, CurrencyType.PrizeMoney) {
		this.weaponID = weaponID;

		this.weaponType = weaponType;

		this.weaponPack = weaponPack;

		this.packPath = packPath;

		this.characteristics = characteristics;

		this.ejectionProperty = ejectionProperty;
	}

	/// <summary>
	/// An alternate takes its source's ID-independent build: pack, path, type and characteristics.
	/// </summary>
	public Weapon (string nameOfItem, string shortNameOfItem, string descriptionOfItem, int priceOfItem, int coinPriceOfItem, int weaponID, Weapon sourceWeapon)
		: this(nameOfItem, shortNameOfItem, descriptionOfItem, priceOfItem, coinPriceOfItem, weaponID, sourceWeapon.weaponType, sourceWeapon.weaponPack,
			sourceWeapon.packPath, sourceWeapon.characteristics, sourceWeapon.ejectionProperty) {
		this.isAlternate = true;

		this.sourceWeapon = sourceWeapon;
	}
}
