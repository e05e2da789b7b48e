/*
 * Gives a fixed list of seven weapon types; each call builds a new array, so callers may change
 * theirs.
 */
using JsonFx.Json;
using P31RestKit;
using UnityEngine;

[System.Serializable]
public class Enums : MonoBehaviour 
{
	#region [Enums]
	
	public static WeaponType[] GetCurrentlyUsedWeaponTypes()
	{
		WeaponType[] types = {WeaponType.Standard, WeaponType.Allied, WeaponType.SMG, 
			WeaponType.Pistol, WeaponType.Shotgun, WeaponType.Assault, WeaponType.Rifle};
		return types;
	}
	
	
	#endregion
}
