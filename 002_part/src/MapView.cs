using UnityEngine;

/// <summary>
/// The map of ladders and events (UI-Prefabs/MapView/MapViewPrefab). Its state is static: the
/// other screens read the selected event's requirements and the challenge ladder's state from it.
/// </summary>
[System.Serializable]
public class MapView : MonoBehaviour
{
	/// <summary>
	/// True while the selected event is a competition range.
	/// </summary>
	public static bool isCompetitionRange;
	/// <summary>
	/// Lets every daily event be played when GlobalControl.UNLOCKALL is on.
	/// </summary>
	public static bool unlockAllDailyEvents;
	/// <summary>
	/// Short names of the ammunition upgrades the selected event asks for.
	/// </summary>
	public static string[] requiredItem_ammoTypes;

	// Character names of the competition events, in event order
	public static string[] GetAllCompetitionCharacters()
	{
		throw new System.NotImplementedException("menu");
	}

	// Ammo boxes the selected event costs to start: two for a competition, one for any other
	public static int GetAmmoRequirement()
	{
		if(GlobalControl.CURRENTACTIVELADDER != null && GlobalControl.CURRENTACTIVELADDER.ladderNameShort == "Competition")
			return 2;
		return 1;
	}

	public static bool GetChallengeLadderState()
	{
		throw new System.NotImplementedException("menu");
	}

	public static void SetChallengeServerState(bool state)
	{
		throw new System.NotImplementedException("menu");
	}

	// The item the selected event asks for
	public static StoreItem GetRequiredItem()
	{
		throw new System.NotImplementedException("menu");
	}

	public static GameMode SetPreviousGameMode(LadderEvent ladderEvent, GameMode gameMode)
	{
		throw new System.NotImplementedException("menu");
	}
}
