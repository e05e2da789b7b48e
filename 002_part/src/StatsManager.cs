/*
 * Looks up five StatisticDiffer bars and an optional SpriteText label under this object's
 * transform when Start runs. UpdateStatsDisplay scales a weapon's base stats and its GlobalControl
 * table entries by each stat's maximum, then passes both values and the maximum to the matching
 * bar. Start must run before UpdateStatsDisplay, because the bar fields stay null until it does.
 */
using System;
using UnityEngine;


[Serializable]
public class StatsManager : MonoBehaviour 
{
	
	private StatisticDiffer statAcc;
	private StatisticDiffer statCap;
	private StatisticDiffer statDPS;
	private StatisticDiffer statRec;
	private StatisticDiffer statSpe;
	
	private SpriteText weaponName;
	
	public void Start () 
	{
        Transform canvas = gameObject.transform;
		// Each of the five child paths must exist, because unlike the name label they are not
		// checked before GetComponent is called.
		statAcc = (StatisticDiffer) canvas.Find("STATS_Acc_Slider_Holder/DUIStatisticDiffer").GetComponent(typeof(StatisticDiffer));
        statCap = (StatisticDiffer) canvas.Find("STATS_Cap_Slider_Holder/DUIStatisticDiffer").GetComponent(typeof(StatisticDiffer));
        statDPS = (StatisticDiffer) canvas.Find("STATS_Dps_Slider_Holder/DUIStatisticDiffer").GetComponent(typeof(StatisticDiffer));
        statRec = (StatisticDiffer) canvas.Find("STATS_Rec_Slider_Holder/DUIStatisticDiffer").GetComponent(typeof(StatisticDiffer));
        statSpe = (StatisticDiffer) canvas.Find("STATS_Spe_Slider_Holder/DUIStatisticDiffer").GetComponent(typeof(StatisticDiffer));
		// The name label is optional, so weaponName stays null when it is missing and
		// UpdateStatsDisplay checks it before writing.
		if(canvas.Find("STATS_Weapon_Name")) weaponName = (SpriteText) canvas.Find("STATS_Weapon_Name").GetComponent(typeof(SpriteText));
	}
	
	public void UpdateStatsDisplay(Weapon thisWeapon){
        BaseWeaponStats statPreview = CalculateBaseWeaponStats(thisWeapon.characteristics.baseWeaponStats);
        // The weapon's weaponID must be a valid index into each of the five GlobalControl stat
        // arrays.
        float weaponAccuracy = GlobalControl.ACCURACY[ thisWeapon.weaponID] * GlobalControl.MAXACCURACY;
        float weaponCapacity = GlobalControl.CAPACITY[ thisWeapon.weaponID] * GlobalControl.MAXCAPACITY;
        float weaponDamage = GlobalControl.DAMAGE[ thisWeapon.weaponID] * GlobalControl.MAXDAMAGE;
        float weaponStability = GlobalControl.STABILITY[ thisWeapon.weaponID] * GlobalControl.MAXSTABILITY;
        float weaponOperationSpeed = GlobalControl.OPERATIONSPEED[ thisWeapon.weaponID] * GlobalControl.MAXOPERATIONSPEED;
		
        // Both values passed to each bar are in the same scaled units, so the bar can compare them
        // against the same maximum.
        statAcc.UpdateBar ("Accuracy", statPreview.accuracy, weaponAccuracy, GlobalControl.MAXACCURACY);
        statCap.UpdateBar ("Capacity", statPreview.capacity, weaponCapacity, GlobalControl.MAXCAPACITY);
        statDPS.UpdateBar ("Damage", statPreview.damage, weaponDamage, GlobalControl.MAXDAMAGE);
        statRec.UpdateBar ("Stability", statPreview.stability, weaponStability, GlobalControl.MAXSTABILITY);
        statSpe.UpdateBar ("Speed", statPreview.operationSpeed, weaponOperationSpeed, GlobalControl.MAXOPERATIONSPEED);	
		if(weaponName) weaponName.Text = thisWeapon.nameOfItem.ToUpper();
	}
	
    /// <summary>
    /// Returns a new object and leaves the input unchanged. For example, a base accuracy of 0.5
    /// with a MAXACCURACY of 80 gives 40.
    /// </summary>
    public BaseWeaponStats CalculateBaseWeaponStats (BaseWeaponStats baseWeaponStats) {
        BaseWeaponStats recalcStats = new BaseWeaponStats();
        recalcStats.accuracy = baseWeaponStats.accuracy * GlobalControl.MAXACCURACY;
        recalcStats.capacity = baseWeaponStats.capacity * GlobalControl.MAXCAPACITY;
        recalcStats.damage = baseWeaponStats.damage * GlobalControl.MAXDAMAGE;
        recalcStats.stability = baseWeaponStats.stability * GlobalControl.MAXSTABILITY;
        recalcStats.operationSpeed = baseWeaponStats.operationSpeed * GlobalControl.MAXOPERATIONSPEED;
        return recalcStats;
    }
}
