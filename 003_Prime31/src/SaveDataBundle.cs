/*
 * Bundles the player and the weapon configurations into one serializable object and converts it to
 * and from bytes with BinaryFormatter. RegenerateSaveData refills both fields from live game state
 * before ToByteArray is called.
 */
using System;
using System.IO; //to access MemoryStream
using System.Runtime.Serialization.Formatters.Binary; //to access BinaryFormatter
using UnityEngine;

[Serializable()]
public class SaveDataBundle
{
	public Player player;
	public StorageManager.WeaponConfig[] weaponConfigurations;
	
	public  SaveDataBundle()
	{}

	public  SaveDataBundle(Player thisPlayer, StorageManager.WeaponConfig[] theseWeaponConfigurations )
	{
		player = thisPlayer;
		weaponConfigurations = theseWeaponConfigurations;
	}
	
	/// <summary>
	/// Returns null on null or empty input and on any deserialization error, logging either case,
	/// so callers must check for null.
	/// </summary>
	public static SaveDataBundle FromByteArray(byte[] array)
	{		
		//From our byte array
		if (array == null || array.Length == 0) {
			Debug.LogWarning("Serialization of zero sized array!");
			return null;
		}
		
		using (MemoryStream memStream = new MemoryStream(array)) {
			try {
				var binForm = new BinaryFormatter();
				var config = (SaveDataBundle)binForm.Deserialize(memStream);
				
				return config;
			} catch (System.Exception e) {
				Debug.LogError("Error when reading stream: " + e.Message);
			}
		}
		
		//Ending in failure, return null
		return null;
	}
	
	public void RegenerateSaveData()
	{
		// Found by name; if it is absent, weaponConfigurations keeps its old value while player is
		// still refreshed.
		GameObject globalControl  = GameObject.Find("_GlobalControl");
		if(globalControl)
		{
			weaponConfigurations = ((GlobalControl)globalControl.GetComponent(typeof(GlobalControl))).CollectWeaponConfigs();
		}
		
		player = Player.Instance;
	}
	
	public static byte[] ToByteArray(SaveDataBundle bundle)
	{
		BinaryFormatter bf = new BinaryFormatter();
		
		using (MemoryStream ms = new MemoryStream())
		{
			// Unlike FromByteArray, serialization errors are not caught here and reach the caller.
			bf.Serialize(ms, bundle);
			return ms.ToArray();
		}
	}
}
