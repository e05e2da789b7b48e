using UnityEngine;

// The calibre members after magnum are the ones Attachment_SubstituteMesh tests.
public enum AmmoTypes { rifle, shotgun, pistol, magnum, Ammo_338LM, Ammo_30_06, Ammo_762x54 };

[System.Serializable]
public class Ammunition {
	public AmmoTypes ammoType;
	public float pressure;  // PSI
	public float projectileWeight;  //Grains
	/// <summary>
	/// Same units as diameter, so .458 calibre stores as 0.458.
	/// </summary>
	public float diameter; // In Inches, .458 == 0.458
	public float chargeMass; //Gunpowder charge, CM
	public float cost;  //cost per bullet in dollars

    public Ammunition() { }

	/// <summary>
	/// pressure is taken as an int and widened to the float field, so whole PSI values only come
	/// through this path.
	/// </summary>
	public Ammunition(AmmoTypes ammoType, int pressure, float projectileWeight, float diameter, float chargeMass, float cost) {
		this.ammoType = ammoType;
		this.pressure = pressure;
		this.projectileWeight = projectileWeight;
		this.diameter = diameter;
		this.chargeMass = chargeMass;
		this.cost = cost;
	}
}
