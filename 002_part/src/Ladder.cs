using UnityEngine;

/// <summary>
/// A ladder of events in a pack. ladderNumber is its index in GlobalControl.LADDERS[ladderPack];
/// the first word of ladderName names the weapon category it is shot with.
/// </summary>
[System.Serializable]
public class Ladder {
	public string ladderName;
	public string ladderNameShort;
	public int ladderPack;
	public int ladderNumber;
	public WeaponType weaponType;
	public LadderEvent[] ladderEvents;
	/// <summary>
	/// The event list indices that are played at night.
	/// </summary>
	public int[] ladderNightEvents;
	//How hard the ladder's ranges get from its first event to its last: targets of the
	//multi-target ranges, and the zombies' count, speed, spawn time, runners and path count
	public float ladderMinTargets = 4f;
	public float ladderMaxTargets = 8f;
	public float ladderMinZCount = 10f;
	public float ladderMaxZCount = 20f;
	public float ladderMinZSpeed = 1f;
	public float ladderMaxZSpeed = 2f;
	public float ladderMinZSpawnTime = 3f;
	public float ladderMaxZSpawnTime = 1.5f;
	public float ladderMinMixed = 0f;
	public float ladderMaxMixed = 3f;
	public float ladderMinZLength = 2f;

	public Ladder(string ladderName, string ladderNameShort, int ladderPack, int ladderNumber, WeaponType weaponType, LadderEvent[] ladderEvents, int[] ladderNightEvents) {
		this.ladderName = ladderName;
		this.ladderNameShort = ladderNameShort;
		this.ladderPack = ladderPack;
		this.ladderNumber = ladderNumber;
		this.weaponType = weaponType;
		this.ladderEvents = ladderEvents;
		this.ladderNightEvents = ladderNightEvents;
	}
}
