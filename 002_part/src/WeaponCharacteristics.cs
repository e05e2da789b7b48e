/*
 * Serializable weapon data: reload and receiver kinds as enums, a WeaponCharacteristics record of
 * physical, ammunition and handling values, and a BaseWeaponStats block of summary numbers. The
 * full constructor copies each argument into its field, while baseWeaponStats is left for other
 * code to assign.
 */
using UnityEngine;

public enum ReloadStyle { Magazine, Manual, Tube, Single, Drum };
// The members after Pump are the simulator's receiver kinds (ReceiverProperties.receiverType).
public enum ReceiverType { SemiAuto, ManualAction, BoltAction, Repeater, RevolverSA, RevolverDA, RevolverRepeater, FullAuto, Pump,
	FG42, OpenBolt, ClosedBolt, Pistol, Revolver, BoltActionRifle, SingleShot };

[System.Serializable]
public class WeaponCharacteristics {
	public float barrelLength;
	public Ammunition ammunition;
	public int rpm;
	public float weight;
	public float muzzleVelocity;
	public float capacity;
	public float reloadTime;
	public ReloadStyle reloadStyle;
	public StabilizeMethod stabilizeMethod;
	public ReceiverType action;
	public AttributeUpgrade ammunitionUpgrade;
	public float sightingTime; //0-5.0
	public float actionTime; //0.0-2.0 
	public float effectiveRange; //yards, 0-100yds
	public BaseWeaponStats baseWeaponStats;

    public WeaponCharacteristics() { }
	/// <summary>
	/// rpm arrives as a float but is stored as an int, and this constructor takes no
	/// BaseWeaponStats argument.
	/// </summary>
	public WeaponCharacteristics (float barrelLength, Ammunition ammunition, float rpm, float weight, float muzzleVelocity,
		float capacity, float reloadTime, ReloadStyle reloadStyle, StabilizeMethod stabilizeMethod, ReceiverType action,
		AttributeUpgrade ammunitionUpgrade, float sightingTime, float actionTime, float effectiveRange) {
		
		this.barrelLength = barrelLength;

		this.ammunition = ammunition;

		// The cast drops the fraction, so 599.9 rpm is stored as 599.
		this.rpm = (int)rpm;

		this.weight = weight;

		this.muzzleVelocity = muzzleVelocity;

		this.capacity = capacity;

		this.reloadTime = reloadTime;

		this.reloadStyle = reloadStyle;

		this.stabilizeMethod = stabilizeMethod;

		this.action = action;

		this.ammunitionUpgrade = ammunitionUpgrade;

		this.sightingTime = sightingTime;

		this.actionTime = actionTime;

		this.effectiveRange = effectiveRange;
	}
}

/// <summary>
/// Plain container of summary weapon numbers; its capacity field is separate from
/// WeaponCharacteristics.capacity, and nothing here keeps the two equal.
/// </summary>
[System.Serializable]
public class BaseWeaponStats {
	public float damage;     
	public float stability;  
	public float accuracy;   
	public float capacity;
	public float operationSpeed;
	public float damagePerSecond;    
}
