/*
 * Builds every ladder once, during static initialization, and reaches each one three ways: its own
 * named field, its pack's array, and the nested ladders array that selects a pack array by index.
 * C# runs these static initializers in the order written, so the two night arrays must stay above
 * the ladders that use them, and each ladder field must stay above the pack array that lists it;
 * moved lower, they would still be null when read. Nothing here is reassigned after
 * initialization, and all event data comes from LadderEvents.
 */
using UnityEngine;

/// <summary>
/// The static catalogue of ladders, built from the event lists of LadderEvents. The ladders of a
/// pack are listed in GlobalControl.LADDERS in ladderNumber order. The code tells ladders apart by
/// their names: "Action", "Daily", "Marksman" and each weapon type's "<type> Competition".
/// </summary>
[System.Serializable]
public class Ladders {

	// Every tenth event of a weapon ladder is shot at night.
	public static int[] weaponNight = {9, 19, 29, 39};

	/// <summary>
	/// One empty array shared by every ladder without night events: the alley, practice, events,
	/// daily, marksman, zombie and action ladders, and all the competition ladders.
	/// </summary>
	public static int[] noNight = {};

	/// <summary>
	/// In every ladder the third and fourth numbers equal its pack's index in ladders (0 alley, 1
	/// default, 2 allied) and its position in that pack's array; the alley ladder is pack 0,
	/// position 0, the only entry of ladders_Alley.
	/// </summary>
	public static Ladder ladder_Alley = new Ladder("Shooting Alley", "Alley", 0, 0, WeaponType.Any, LadderEvents.defaultEvents_Alley, noNight);

	public static Ladder ladder_Default_Practice = new Ladder("Practice", "Practice", 1, 0, WeaponType.Any, LadderEvents.defaultEvents_Practice, noNight);

	public static Ladder ladder_Default_Events = new Ladder("Events", "Events", 1, 1, WeaponType.Any, LadderEvents.defaultEvents, noNight);

	/// <summary>
	/// Only the five weapon ladders of each pack (SMG, Assault, Shotgun, Pistol, Rifle) get
	/// weaponNight, and all ten of them share that one array.
	/// </summary>
	public static Ladder ladder_Default_SMG = new Ladder("SMG Ladder", "SMG", 1, 2, WeaponType.SMG, LadderEvents.defaultEvents_SMG, weaponNight);

	public static Ladder ladder_Default_Assault = new Ladder("Assault Ladder", "Assault", 1, 3, WeaponType.Assault, LadderEvents.defaultEvents_Assault, weaponNight);

	public static Ladder ladder_Default_Shotgun = new Ladder("Shotgun Ladder", "Shotgun", 1, 4, WeaponType.Shotgun, LadderEvents.defaultEvents_Shotgun, weaponNight);

	public static Ladder ladder_Default_Pistol = new Ladder("Pistol Ladder", "Pistol", 1, 5, WeaponType.Pistol, LadderEvents.defaultEvents_Pistol, weaponNight);

	public static Ladder ladder_Default_Daily = new Ladder("Daily", "Daily", 1, 6, WeaponType.Any, LadderEvents.defaultEvents_Daily_Easy, noNight);

	public static Ladder ladder_Default_Rifle = new Ladder("Rifle Ladder", "Rifle", 1, 7, WeaponType.Rifle, LadderEvents.defaultEvents_Rifle, weaponNight);

	/// <summary>
	/// Marksman has the same weapon type as the Rifle ladder, so weapon type alone cannot single it
	/// out; its name does.
	/// </summary>
	public static Ladder ladder_Default_Marksman = new Ladder("Marksman", "Marksman", 1, 8, WeaponType.Rifle, LadderEvents.defaultEvents_Marksman, noNight);

	/// <summary>
	/// All five competitions share the short name Competition and take noNight; display name and
	/// weapon type tell them apart, and competition N in each pack uses competition event list N.
	/// </summary>
	public static Ladder ladder_Default_Competition_1 = new Ladder("SMG Competition", "Competition", 1, 9, WeaponType.SMG, LadderEvents.default_CompetitionEvents_01, noNight);

	public static Ladder ladder_Default_Competition_2 = new Ladder("Assault Competition", "Competition", 1, 10, WeaponType.Assault, LadderEvents.default_CompetitionEvents_02, noNight);

	public static Ladder ladder_Default_Competition_3 = new Ladder("Shotgun Competition", "Competition", 1, 11, WeaponType.Shotgun, LadderEvents.default_CompetitionEvents_03, noNight);

	public static Ladder ladder_Default_Competition_4 = new Ladder("Pistol Competition", "Competition", 1, 12, WeaponType.Pistol, LadderEvents.default_CompetitionEvents_04, noNight);

	public static Ladder ladder_Default_Competition_5 = new Ladder("Rifle Competition", "Competition", 1, 13, WeaponType.Rifle, LadderEvents.default_CompetitionEvents_05, noNight);

	public static Ladder ladder_Default_Zombie = new Ladder("Zombie Ladder", "Zombie", 1, 14, WeaponType.Any, LadderEvents.defaultEvents_Zombie, noNight);

	public static Ladder ladder_Default_Action = new Ladder("Action", "Action", 1, 15, WeaponType.Any, LadderEvents.defaultEvents_Action, noNight);

	/// <summary>
	/// The allied pack has no Practice or Events ladder and a different order, so one position can
	/// name different ladders in the two packs: position 5 is Pistol in the default pack but Zombie
	/// here, while Marksman is at 8 in both.
	/// </summary>
	public static Ladder ladder_Allied_SMG = new Ladder("SMG Ladder", "SMG", 2, 0, WeaponType.SMG, LadderEvents.alliedEvents_SMG, weaponNight);

	public static Ladder ladder_Allied_Assault = new Ladder("Assault Ladder", "Assault", 2, 1, WeaponType.Assault, LadderEvents.alliedEvents_Assault, weaponNight);

	public static Ladder ladder_Allied_Shotgun = new Ladder("Shotgun Ladder", "Shotgun", 2, 2, WeaponType.Shotgun, LadderEvents.alliedEvents_Shotgun, weaponNight);

	public static Ladder ladder_Allied_Pistol = new Ladder("Pistol Ladder", "Pistol", 2, 3, WeaponType.Pistol, LadderEvents.alliedEvents_Pistol, weaponNight);

	public static Ladder ladder_Allied_Rifle = new Ladder("Rifle Ladder", "Rifle", 2, 4, WeaponType.Rifle, LadderEvents.alliedEvents_Rifle, weaponNight);

	public static Ladder ladder_Allied_Zombie = new Ladder("Zombie Ladder", "Zombie", 2, 5, WeaponType.Any, LadderEvents.alliedEvents_Zombie, noNight);

	public static Ladder ladder_Allied_Daily = new Ladder("Daily", "Daily", 2, 6, WeaponType.Any, LadderEvents.alliedEvents_Daily_Easy, noNight);

	public static Ladder ladder_Allied_Action = new Ladder("Action", "Action", 2, 7, WeaponType.Any, LadderEvents.alliedEvents_Action, noNight);

	public static Ladder ladder_Allied_Marksman = new Ladder("Marksman", "Marksman", 2, 8, WeaponType.Rifle, LadderEvents.alliedEvents_Marksman, noNight);

	public static Ladder ladder_Allied_Competition_1 = new Ladder("SMG Competition", "Competition", 2, 9, WeaponType.SMG, LadderEvents.allied_CompetitionEvents_01, noNight);

	public static Ladder ladder_Allied_Competition_2 = new Ladder("Assault Competition", "Competition", 2, 10, WeaponType.Assault, LadderEvents.allied_CompetitionEvents_02, noNight);

	public static Ladder ladder_Allied_Competition_3 = new Ladder("Shotgun Competition", "Competition", 2, 11, WeaponType.Shotgun, LadderEvents.allied_CompetitionEvents_03, noNight);

	public static Ladder ladder_Allied_Competition_4 = new Ladder("Pistol Competition", "Competition", 2, 12, WeaponType.Pistol, LadderEvents.allied_CompetitionEvents_04, noNight);

	public static Ladder ladder_Allied_Competition_5 = new Ladder("Rifle Competition", "Competition", 2, 13, WeaponType.Rifle, LadderEvents.allied_CompetitionEvents_05, noNight);

	public static Ladder[] ladders_Alley = {ladder_Alley};

	/// <summary>
	/// Entry i must be the ladder built with position i; for example, entry 8 is Marksman, built
	/// with 1, 8, and entry 15 is Action.
	/// </summary>
	public static Ladder[] ladders_Default = {ladder_Default_Practice, ladder_Default_Events, ladder_Default_SMG, ladder_Default_Assault, ladder_Default_Shotgun, ladder_Default_Pistol, ladder_Default_Daily, ladder_Default_Rifle, ladder_Default_Marksman, ladder_Default_Competition_1, ladder_Default_Competition_2, ladder_Default_Competition_3, ladder_Default_Competition_4, ladder_Default_Competition_5, ladder_Default_Zombie, ladder_Default_Action};

	/// <summary>
	/// Fourteen entries, positions 0 to 13, against sixteen in the default pack; entry i again
	/// holds the ladder built with 2, i.
	/// </summary>
	public static Ladder[] ladders_Allied = {ladder_Allied_SMG, ladder_Allied_Assault, ladder_Allied_Shotgun, ladder_Allied_Pistol, ladder_Allied_Rifle, ladder_Allied_Zombie, ladder_Allied_Daily, ladder_Allied_Action, ladder_Allied_Marksman, ladder_Allied_Competition_1, ladder_Allied_Competition_2, ladder_Allied_Competition_3, ladder_Allied_Competition_4, ladder_Allied_Competition_5};

	/// <summary>
	/// Indexed by pack: 0 alley, 1 default, 2 allied.
	/// </summary>
	public static Ladder[][] ladders = {ladders_Alley, ladders_Default, ladders_Allied};
}
