/*
 * Defines a fixed catalog of LadderEvent values as static fields and groups them into static
 * arrays that set event orders per weapon type, game mode, daily tier and competition round, with
 * an "allied" set beside most "default" ones. Each event is built once, and the arrays only refer
 * to those fields, so one event can appear in many arrays and several times in one. The arrays
 * rely on C# running static initializers in textual order: each sits below the events it names,
 * and each nested array sits below the arrays it holds. GenerateEventArray builds a seeded
 * sequence of two halves, each drawn from a pool without repeats.
 */
using UnityEngine;
using UnityEditor;
using System;
using System.Linq;


/// <summary>
/// Unity's serializer works on instance fields, and every field here is static, so the attribute
/// puts none of these tables into serialized data; their contents come only from the static
/// initializers below.
/// </summary>
[System.Serializable]
public class LadderEvents {

	
	public static bool generateEventArrays = false;
	
	/// <summary>
	/// Every event takes the same five constructor arguments: a display name, a string (here a
	/// short suffix such as "_01"), a GameMode, a float and a Vector2 given as a symmetric pair.
	/// This alley entry uses ±30 where most others use ±90.
	/// </summary>
	public static LadderEvent event_Alley_01 = new LadderEvent("Shooting Alley", "_01", GameMode.ShootingAlley, 0f, new Vector2 (-30f, 30f));

	/// <summary>
	/// The single MultiTargetRange event; defaultEvents_Practice lists it twice.
	/// </summary>
	public static LadderEvent event_Practice_01 = new LadderEvent("Tutorial", "_MultiTarget_1", GameMode.MultiTargetRange, 0f, new Vector2 (-90f, 90f));
	
	/// <summary>
	/// event_01 to event_24 share GameMode.SimpleRange, a float of 0 and ±90, and differ only in
	/// name and suffix. defaultEvents lists 01 to 21 in order, so defaultEvents[n] is event_(n+1),
	/// the same numbering GenerateEventArray writes to its log. event_22 to event_24 are not in
	/// defaultEvents but are used by other lists below.
	/// </summary>
	public static LadderEvent event_01 = new LadderEvent("Event 1", "_01", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_02 = new LadderEvent("Event 2", "_02", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_03 = new LadderEvent("Event 3", "_03", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_04 = new LadderEvent("Event 4", "_04", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_05 = new LadderEvent("Event 5", "_05", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_06 = new LadderEvent("Event 6", "_06", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_07 = new LadderEvent("Event 7", "_07", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_08 = new LadderEvent("Event 8", "_08", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_09 = new LadderEvent("Event 9", "_09", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_10 = new LadderEvent("Event 10", "_10", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_11 = new LadderEvent("Event 11", "_11", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_12 = new LadderEvent("Event 12", "_12", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_13 = new LadderEvent("Event 13", "_13", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_14 = new LadderEvent("Event 14", "_14", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_15 = new LadderEvent("Event 15", "_15", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_16 = new LadderEvent("Event 16", "_16", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_17 = new LadderEvent("Event 17", "_17", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_18 = new LadderEvent("Event 18", "_18", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_19 = new LadderEvent("Event 19", "_19", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_20 = new LadderEvent("Event 20", "_20", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_21 = new LadderEvent("Event 21", "_21", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_22 = new LadderEvent("Event 22", "_22", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_23 = new LadderEvent("Event 23", "_23", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_24 = new LadderEvent("Event 24", "_24", GameMode.SimpleRange, 0f, new Vector2 (-90f, 90f));
	
	/// <summary>
	/// event_25 is the only MarksmanRange event and has the narrowest pair, ±20; it fills both
	/// Marksman lists and is mixed into defaultEvents_Rifle.
	/// </summary>
	public static LadderEvent event_25 = new LadderEvent("Marksman Training", "_Marksman_1", GameMode.MarksmanRange, 0f, new Vector2 (-20f, 20f));
	
	/// <summary>
	/// The Destruction Range events reuse the suffixes "_01" to "_08" that the SimpleRange and
	/// Zombie events also use, so the suffix alone does not identify an event; it has to be read
	/// together with the GameMode.
	/// </summary>
	public static LadderEvent event_Destruction_01 = new LadderEvent("Destruction Range 1", "_01", GameMode.Destruction, 0f, new Vector2 (-90f, 90f));

	public static LadderEvent event_Destruction_02 = new LadderEvent("Destruction Range 2", "_02", GameMode.Destruction, 0f, new Vector2 (-90f, 90f));

	public static LadderEvent event_Destruction_03 = new LadderEvent("Destruction Range 3", "_03", GameMode.Destruction, 0f, new Vector2 (-90f, 90f));

	public static LadderEvent event_Destruction_04 = new LadderEvent("Destruction Range 4", "_04", GameMode.Destruction, 0f, new Vector2 (-90f, 90f));
	
	/// <summary>
	/// Unlike the other seven in this run, this entry passes GameMode.FlyingFruitRange rather than
	/// Destruction, while keeping the Destruction Range name and the "_05" suffix.
	/// </summary>
	public static LadderEvent event_Destruction_05 = new LadderEvent("Destruction Range 5", "_05", GameMode.FlyingFruitRange, 0f, new Vector2 (-90f, 90f));

	public static LadderEvent event_Destruction_06 = new LadderEvent("Destruction Range 6", "_06", GameMode.Destruction, 0f, new Vector2 (-90f, 90f));

	public static LadderEvent event_Destruction_07 = new LadderEvent("Destruction Range 7", "_07", GameMode.Destruction, 0f, new Vector2 (-90f, 90f));

	public static LadderEvent event_Destruction_08 = new LadderEvent("Destruction Range 8", "_08", GameMode.Destruction, 0f, new Vector2 (-90f, 90f));

	

	/// <summary>
	/// The nominated-target and wave events pass a zero Vector2 instead of a symmetric pair, and
	/// each pair of them shares one display name, told apart only by the suffix string.
	/// </summary>
	public static LadderEvent event_Nom_01 = new LadderEvent("Target Training", "_NomTarget_1", GameMode.NominatedTarget, 0f, new Vector2 (0f, 0f));
	
	public static LadderEvent event_Nom_02 = new LadderEvent("Target Training", "_NomTarget_2", GameMode.NominatedTarget, 0f, new Vector2 (0f, 0f));
	
	public static LadderEvent event_Wave_01 = new LadderEvent("Sustained Training", "_Wave_1", GameMode.WaveMode, 0f, new Vector2 (0f, 0f));
	
	public static LadderEvent event_Wave_02 = new LadderEvent("Sustained Training", "_Wave_2", GameMode.WaveMode, 0f, new Vector2 (0f, 0f));

	/// <summary>
	/// The three zombie events use the widest pair in the class, ±120.
	/// </summary>
	public static LadderEvent event_Zombie_01 = new LadderEvent("Zombies 1", "_01", GameMode.Zombie, 0f, new Vector2 (-120f, 120f));
	public static LadderEvent event_Zombie_02 = new LadderEvent("Zombies 2", "_02", GameMode.Zombie, 0f, new Vector2 (-120f, 120f));
	public static LadderEvent event_Zombie_03 = new LadderEvent("Zombies 3", "_03", GameMode.Zombie, 0f, new Vector2 (-120f, 120f));


	/// <summary>
	/// Sideshow events pass a full identifier such as "SideshowRange_A1_1" as the second argument
	/// rather than a short suffix, and a non-zero float: 40 for the A1, A2, A3_1, A3_2, C, D, E, F
	/// and G entries, 50 for A3_4, and 70 to 100 for the B entries. Each sideshow event defined
	/// here sits in exactly one tier of the daily lists.
	/// </summary>
	public static LadderEvent event_ArmorySideshow_A1_1 = new LadderEvent("Sideshow A1-1", "SideshowRange_A1_1", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A1_2 = new LadderEvent("Sideshow A1-2", "SideshowRange_A1_2", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A1_3 = new LadderEvent("Sideshow A1-3", "SideshowRange_A1_3", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A1_4 = new LadderEvent("Sideshow A1-4", "SideshowRange_A1_4", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A1_5 = new LadderEvent("Sideshow A1-5", "SideshowRange_A1_5", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A1_6 = new LadderEvent("Sideshow A1-6", "SideshowRange_A1_6", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));



	public static LadderEvent event_ArmorySideshow_A2_1 = new LadderEvent("Sideshow A2-1", "SideshowRange_A2_1", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A2_2 = new LadderEvent("Sideshow A2-2", "SideshowRange_A2_2", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A2_3 = new LadderEvent("Sideshow A2-3", "SideshowRange_A2_3", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A2_4 = new LadderEvent("Sideshow A2-4", "SideshowRange_A2_4", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A2_5 = new LadderEvent("Sideshow A2-5", "SideshowRange_A2_5", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A2_6 = new LadderEvent("Sideshow A2-6", "SideshowRange_A2_6", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));



	public static LadderEvent event_ArmorySideshow_A3_1 = new LadderEvent("Sideshow A3-1", "SideshowRange_A3_1", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A3_2 = new LadderEvent("Sideshow A3-2", "SideshowRange_A3_2", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_A3_4 = new LadderEvent("Sideshow A3-4", "SideshowRange_A3_4", GameMode.SideshowRange, 50f, new Vector2 (-90f, 90f));
	

	
	public static LadderEvent event_ArmorySideshow_B1_3 = new LadderEvent("Sideshow B1-3", "SideshowRange_B1_3", GameMode.SideshowRange, 70f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B1_4 = new LadderEvent("Sideshow B1-4", "SideshowRange_B1_4", GameMode.SideshowRange, 70f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B1_5 = new LadderEvent("Sideshow B1-5", "SideshowRange_B1_5", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B1_6 = new LadderEvent("Sideshow B1-6", "SideshowRange_B1_6", GameMode.SideshowRange, 80f, new Vector2 (-90f, 90f));
	
	
	
	public static LadderEvent event_ArmorySideshow_B2_2 = new LadderEvent("Sideshow B2-2", "SideshowRange_B2_2", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B2_3 = new LadderEvent("Sideshow B2-3", "SideshowRange_B2_3", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B2_4 = new LadderEvent("Sideshow B2-4", "SideshowRange_B2_4", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B2_5 = new LadderEvent("Sideshow B2-5", "SideshowRange_B2_5", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B2_6 = new LadderEvent("Sideshow B2-6", "SideshowRange_B2_6", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	
	
	public static LadderEvent event_ArmorySideshow_B3_1 = new LadderEvent("Sideshow B3-1", "SideshowRange_B3_1", GameMode.SideshowRange, 80f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B3_2 = new LadderEvent("Sideshow B3-2", "SideshowRange_B3_2", GameMode.SideshowRange, 80f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B3_3 = new LadderEvent("Sideshow B3-3", "SideshowRange_B3_3", GameMode.SideshowRange, 90f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B3_4 = new LadderEvent("Sideshow B3-4", "SideshowRange_B3_4", GameMode.SideshowRange, 80f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B3_5 = new LadderEvent("Sideshow B3-5", "SideshowRange_B3_5", GameMode.SideshowRange, 80f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B3_6 = new LadderEvent("Sideshow B3-6", "SideshowRange_B3_6", GameMode.SideshowRange, 80f, new Vector2 (-90f, 90f));

	

	public static LadderEvent event_ArmorySideshow_B4_1 = new LadderEvent("Sideshow B4-1", "SideshowRange_B4_1", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B4_2 = new LadderEvent("Sideshow B4-2", "SideshowRange_B4_2", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B4_3 = new LadderEvent("Sideshow B4-3", "SideshowRange_B4_3", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));
	
	public static LadderEvent event_ArmorySideshow_B4_5 = new LadderEvent("Sideshow B4-5", "SideshowRange_B4_5", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_B4_6 = new LadderEvent("Sideshow B4-6", "SideshowRange_B4_6", GameMode.SideshowRange, 100f, new Vector2 (-90f, 90f));



	public static LadderEvent event_ArmorySideshow_C1_1 = new LadderEvent("Sideshow C1-1", "SideshowRange_C1_1", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C1_3 = new LadderEvent("Sideshow C1-3", "SideshowRange_C1_3", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C1_4 = new LadderEvent("Sideshow C1-4", "SideshowRange_C1_4", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C1_5 = new LadderEvent("Sideshow C1-5", "SideshowRange_C1_5", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C1_6 = new LadderEvent("Sideshow C1-6", "SideshowRange_C1_6", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	

	public static LadderEvent event_ArmorySideshow_C2_1 = new LadderEvent("Sideshow C2-1", "SideshowRange_C2_1", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C2_2 = new LadderEvent("Sideshow C2-2", "SideshowRange_C2_2", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C2_3 = new LadderEvent("Sideshow C2-3", "SideshowRange_C2_3", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C2_4 = new LadderEvent("Sideshow C2-4", "SideshowRange_C2_4", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C2_5 = new LadderEvent("Sideshow C2-5", "SideshowRange_C2_5", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_C2_6 = new LadderEvent("Sideshow C2-6", "SideshowRange_C2_6", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));



	public static LadderEvent event_ArmorySideshow_D1_1 = new LadderEvent("Sideshow D1-1", "SideshowRange_D1_1", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));

	public static LadderEvent event_ArmorySideshow_D3_3 = new LadderEvent("Sideshow D3-3", "SideshowRange_D3_3", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));



	public static LadderEvent event_ArmorySideshow_E1_3 = new LadderEvent("Sideshow E1-3", "SideshowRange_E1_3", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));



	public static LadderEvent event_ArmorySideshow_F2_1 = new LadderEvent("Sideshow F2-1", "SideshowRange_F2_1", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));



	public static LadderEvent event_ArmorySideshow_G1_1 = new LadderEvent("Sideshow G1-1", "SideshowRange_G1_1", GameMode.SideshowRange, 40f, new Vector2 (-90f, 90f));





	/// <summary>
	/// A one-entry list holding the shooting-alley event.
	/// </summary>
	public static LadderEvent[] defaultEvents_Alley = { 
														event_Alley_01}; 
	
	/// <summary>
	/// Five entries, with event_Practice_01 at positions 0 and 2 and the SimpleRange events 02, 03
	/// and 05 around it.
	/// </summary>
	public static LadderEvent[] defaultEvents_Practice = { 
															event_Practice_01,
															event_02,
															event_Practice_01, 
															event_03,
															event_05};

	/// <summary>
	/// Lists event_01 to event_21 once each, in order. When this array is passed as the pool to
	/// GenerateEventArray, the names that method logs match the real fields.
	/// </summary>
	public static LadderEvent[] defaultEvents = { 
												event_01, 
												event_02, 
												event_03,
												event_04,
												event_05, 
												event_06, 
												event_07,  
												event_08, 
												event_09,
												event_10,
												event_11,
												event_12,
												event_13,
												event_14,
												event_15,
												event_16,
												event_17,
												event_18,
												event_19,
												event_20,
												event_21 };

	/// <summary>
	/// The five default per-weapon lists (Assault, Shotgun, Pistol, Rifle, SMG) hold 40 entries
	/// each, all SimpleRange events except for event_25 in Rifle. Entries repeat, for instance
	/// event_15 four times here, so an index is a position in the order and not an event id.
	/// </summary>
	public static LadderEvent[] defaultEvents_Assault = { 
		event_23,
		event_02,
		event_17,
		event_15,
		event_10,
		event_09,
		event_11,
		event_08,
		event_14,
		event_20,
		event_21,
		event_12,
		event_13,
		event_01,
		event_15,
		event_16,
		event_01,
		event_14,
		event_19,
		event_20,
		event_12,
		event_20,
		event_01,
		event_15,
		event_17,
		event_09,
		event_21,
		event_23,
		event_11,
		event_13,
		event_12,
		event_22,
		event_06,
		event_05,
		event_15,
		event_16,
		event_09,
		event_18,
		event_22,
		event_24};

	/// <summary>
	/// Repeats can also be adjacent: event_06 fills two neighbouring slots in the middle of this
	/// list.
	/// </summary>
	public static LadderEvent[] defaultEvents_Shotgun = { 
		event_11,
		event_02,
		event_03,
		event_19,
		event_05,
		event_06,
		event_07,
		event_08,
		event_21,
		event_10,
		event_14,
		event_16,
		event_24,
		event_14,
		event_18,
		event_16,
		event_17,
		event_18,
		event_19,
		event_04,
		event_16,
		event_15,
		event_24,
		event_20,
		event_06,
		event_06,
		event_04,
		event_08,
		event_09,
		event_10,
		event_22,
		event_12,
		event_13,
		event_14,
		event_17,
		event_16,
		event_06,
		event_02,
		event_03,
		event_01 };

	/// <summary>
	/// event_01 appears four times here, and the list ends with the run 01, 05, 06, 07.
	/// </summary>
	public static LadderEvent[] defaultEvents_Pistol = { 
		event_01,
		event_03,
		event_07,
		event_01,
		event_20,
		event_06,
		event_07,
		event_09,
		event_08,
		event_15,
		event_17,
		event_12,
		event_13,
		event_19,
		event_05,
		event_16,
		event_14,
		event_18,
		event_22,
		event_20,
		event_10,
		event_16,
		event_13,
		event_02,
		event_08,
		event_04,
		event_01,
		event_08,
		event_09,
		event_10,
		event_04,
		event_03,
		event_13,
		event_22,
		event_15,
		event_18,
		event_01,
		event_05,
		event_06,
		event_07 };

	/// <summary>
	/// The only per-weapon list that includes event_25, which sits at every fifth position from the
	/// 5th to the 35th (1-based); the final five slots are all SimpleRange events.
	/// </summary>
	public static LadderEvent[] defaultEvents_Rifle = { 
		event_17,
		event_10,
		event_04,
		event_05,
		event_25,
		event_18,
		event_20,
		event_19,
		event_09,
		event_25,
		event_23,
		event_12,
		event_13,
		event_14,
		event_25,
		event_11,
		event_17,
		event_04,
		event_24,
		event_25,
		event_06,
		event_16,
		event_18,
		event_23,
		event_25,
		event_06,
		event_11,
		event_07,
		event_15,
		event_25,
		event_22,
		event_12,
		event_03,
		event_14,
		event_25,
		event_08,
		event_05,
		event_17,
		event_23,
		event_21 };
	
	/// <summary>
	/// event_17 appears four times, and event_02 fills two consecutive slots, the 21st and 22nd.
	/// </summary>
	public static LadderEvent[] defaultEvents_SMG = { 
												event_04,
												event_16,
												event_17,
												event_18,
												event_03,
												event_12,
												event_07,
												event_23,
												event_21,
												event_20,
												event_09,
												event_12,
												event_05,
												event_24,
												event_10,
												event_14,
												event_17,
												event_18,
												event_07,
												event_22,
												event_02,
												event_02,
												event_21,
												event_23,
												event_06,
												event_01,
												event_07,
												event_03,
												event_18,
												event_11,
												event_15,
												event_12,
												event_17,
												event_20,
												event_15,
												event_10,
												event_17,
												event_08,
												event_09,
												event_11 };

	/// <summary>
	/// Daily lists are split by tier. The float argument does not rise steadily across tiers: Easy
	/// is all 40, Medium mixes 40 to 80, and Hard puts B entries at 80 to 100 beside C1 and F2
	/// entries at 40. This Easy tier has 17 entries.
	/// </summary>
	public static LadderEvent[] defaultEvents_Daily_Easy = {event_ArmorySideshow_A1_1, event_ArmorySideshow_A1_2, event_ArmorySideshow_A1_3, event_ArmorySideshow_A1_4, event_ArmorySideshow_A1_5,
		event_ArmorySideshow_A1_6, event_ArmorySideshow_A2_1, event_ArmorySideshow_A2_2, event_ArmorySideshow_A2_3, event_ArmorySideshow_A2_4,
		event_ArmorySideshow_A2_5, event_ArmorySideshow_A2_6, event_ArmorySideshow_A3_1, event_ArmorySideshow_A3_2, event_ArmorySideshow_D1_1, event_ArmorySideshow_D3_3, event_ArmorySideshow_G1_1};
	

	/// <summary>
	/// The Medium tier has 11 entries.
	/// </summary>
	public static LadderEvent[] defaultEvents_Daily_Medium = {event_ArmorySideshow_A3_4, event_ArmorySideshow_B1_3, event_ArmorySideshow_B1_4,
		event_ArmorySideshow_B1_6, event_ArmorySideshow_C2_1, event_ArmorySideshow_C2_2, event_ArmorySideshow_C2_3, event_ArmorySideshow_C2_4,
		event_ArmorySideshow_C2_5, event_ArmorySideshow_C2_6, event_ArmorySideshow_E1_3};
	

	/// <summary>
	/// The Hard tier has 23 entries, the largest of the three.
	/// </summary>
	public static LadderEvent[] defaultEvents_Daily_Hard = {event_ArmorySideshow_B1_5, event_ArmorySideshow_B2_2, event_ArmorySideshow_B2_3, event_ArmorySideshow_B2_4,
		event_ArmorySideshow_B2_5, event_ArmorySideshow_B2_6, event_ArmorySideshow_B3_1, event_ArmorySideshow_B3_2, event_ArmorySideshow_B3_3,
		event_ArmorySideshow_B3_4, event_ArmorySideshow_B3_5, event_ArmorySideshow_B3_6, event_ArmorySideshow_B4_1, event_ArmorySideshow_B4_2,
		event_ArmorySideshow_B4_3, event_ArmorySideshow_B4_5, event_ArmorySideshow_B4_6, event_ArmorySideshow_C1_1, event_ArmorySideshow_C1_3, event_ArmorySideshow_C1_4,
		event_ArmorySideshow_C1_5, event_ArmorySideshow_C1_6, event_ArmorySideshow_F2_1};
	
	/// <summary>
	/// Index 0 is Easy, 1 is Medium and 2 is Hard. The inner arrays differ in length (17, 11, 23),
	/// so code that indexes into a tier must use that tier's own Length.
	/// </summary>
	public static LadderEvent[][] defaultEvents_Daily = {defaultEvents_Daily_Easy, defaultEvents_Daily_Medium, defaultEvents_Daily_Hard};

	/// <summary>
	/// Fifteen copies of event_25, so every index gives the same event.
	/// </summary>
	public static LadderEvent[] defaultEvents_Marksman = { 
												event_25, 
												event_25, 
												event_25, 
												event_25, 
												event_25, 
												event_25,
												event_25, 
												event_25,
												event_25,
												event_25,
												event_25,
												event_25,
												event_25,
												event_25,
												event_25 };
	
	
	/// <summary>
	/// Five rounds of Zombie 01, 02 and 03, so index i holds event_Zombie_0(i % 3 + 1): for
	/// example, index 7 holds event_Zombie_02.
	/// </summary>
	public static LadderEvent[] defaultEvents_Zombie = { 
														event_Zombie_01,
														event_Zombie_02,
														event_Zombie_03,
														event_Zombie_01,
														event_Zombie_02,
														event_Zombie_03,
														event_Zombie_01,
														event_Zombie_02,
														event_Zombie_03,
														event_Zombie_01,
														event_Zombie_02,
														event_Zombie_03,
														event_Zombie_01,
														event_Zombie_02,
														event_Zombie_03 };
	
	/// <summary>
	/// Each of the five default competition lists holds six distinct SimpleRange events with no
	/// repeat inside the list. The lists do share events with one another; event_09, for instance,
	/// is in rounds 02, 03 and 04.
	/// </summary>
	public static LadderEvent[] default_CompetitionEvents_01 = { 																						
																event_18,
																event_19,
																event_11,
																event_14,
																event_01,
																event_03 };
	
	public static LadderEvent[] default_CompetitionEvents_02 = { 																						
																event_02,
																event_04,
																event_11,
																event_13,
																event_14,
																event_09};
	
	public static LadderEvent[] default_CompetitionEvents_03 = { 																						
																event_07,
																event_16,
																event_01,
																event_12,
																event_09,
																event_15};
	
	public static LadderEvent[] default_CompetitionEvents_04 = { 																						
																event_18,
																event_19,
																event_08,
																event_11,
																event_09,
																event_15};
	
	public static LadderEvent[] default_CompetitionEvents_05 = { 																						
		event_20,
		event_06,
		event_17,
		event_04,
		event_14,
		event_10};

	/// <summary>
	/// Twenty entries, with event_01 twice in a row near the start and event_11 three times. It is
	/// a separate array from defaultAction, so an edit to one does not change the other.
	/// </summary>
	public static LadderEvent[] defaultEvents_Action = { 
		event_08,
		event_17,
		event_01,
		event_01,
		event_20,
		event_06,
		event_19,
		event_11,
		event_16,
		event_02,
		event_11,
		event_17,
		event_20,
		event_04,
		event_11,
		event_18,
		event_19,
		event_02,
		event_20,
		event_16 };

	/// <summary>
	/// Seventy entries, the longest list in the class, drawing only on event_01 to event_20.
	/// actionSequence below uses this one array for both of its first two slots.
	/// </summary>
	public static LadderEvent[] defaultAction = { 

		event_08,
		event_11,
		event_17,
		event_04,
		event_01,
		event_03,
		event_01,
		event_12,
		event_20,
		event_06,
		event_06,
		event_17,
		event_04,
		event_19,
		event_11,
		event_14,
		event_11,
		event_09,
		event_15,
		event_16,
		event_01,
		event_12,
		event_02,
		event_04,
		event_11,
		event_11,
		event_13,
		event_14,
		event_09,
		event_17,
		event_04,
		event_14,
		event_10,
		event_20,
		event_06,
		event_17,
		event_04,
		event_04,
		event_11,
		event_13,
		event_14,
		event_11,
		event_14,
		event_01,
		event_03,
		event_18,
		event_19,
		event_11,
		event_14,
		event_01,
		event_19,
		event_08,
		event_11,
		event_09,
		event_15,
		event_02,
		event_04,
		event_11,
		event_13,
		event_14,
		event_20,
		event_06,
		event_17,
		event_04,
		event_14,
		event_16,
		event_01,
		event_12,
		event_09,
		event_15 };

	/// <summary>
	/// The allied per-weapon lists also have 40 entries each but use only event_01 to event_21;
	/// none of event_22 to event_25 appears in them.
	/// </summary>
	public static LadderEvent[] alliedEvents_Assault = { 
		event_05,
		event_12,
		event_04,
		event_10,
		event_14,
		event_03,
		event_07,
		event_18,
		event_09,
		event_21,
		event_02,
		event_17,
		event_13,
		event_01,
		event_15,
		event_16,
		event_06,
		event_08,
		event_19,
		event_20,
		event_01,
		event_04,
		event_16,
		event_05,
		event_11,
		event_19,
		event_10,
		event_08,
		event_07,
		event_10,
		event_11,
		event_06,
		event_14,
		event_14,
		event_09,
		event_16,
		event_17,
		event_18,
		event_20,
		event_20 };

	public static LadderEvent[] alliedEvents_Shotgun = { 
		event_17,
		event_19,
		event_16,
		event_11,
		event_08,
		event_21,
		event_14,
		event_10,
		event_13,
		event_15,
		event_05,
		event_18,
		event_13,
		event_02,
		event_15,
		event_16,
		event_17,
		event_06,
		event_12,
		event_20,
		event_06,
		event_13,
		event_03,
		event_20,
		event_04,
		event_10,
		event_17,
		event_08,
		event_09,
		event_15,
		event_11,
		event_18,
		event_21,
		event_02,
		event_01,
		event_16,
		event_17,
		event_18,
		event_19,
		event_20 };

	public static LadderEvent[] alliedEvents_Pistol = { 
		event_19,
		event_04,
		event_02,
		event_18,
		event_09,
		event_06,
		event_03,
		event_05,
		event_09,
		event_08,
		event_11,
		event_12,
		event_14,
		event_13,
		event_16,
		event_16,
		event_17,
		event_18,
		event_07,
		event_20,
		event_05,
		event_14,
		event_06,
		event_11,
		event_03,
		event_01,
		event_17,
		event_09,
		event_09,
		event_10,
		event_12,
		event_12,
		event_13,
		event_14,
		event_21,
		event_19,
		event_20,
		event_18,
		event_19,
		event_20 };

	public static LadderEvent[] alliedEvents_Rifle = { 
		event_14,
		event_10,
		event_09,
		event_18,
		event_07,
		event_19,
		event_07,
		event_08,
		event_02,
		event_12,
		event_11,
		event_12,
		event_04,
		event_20,
		event_06,
		event_15,
		event_17,
		event_21,
		event_19,
		event_20,
		event_13,
		event_10,
		event_05,
		event_06,
		event_04,
		event_21,
		event_08,
		event_08,
		event_02,
		event_07,
		event_11,
		event_12,
		event_13,
		event_01,
		event_15,
		event_17,
		event_20,
		event_16,
		event_19,
		event_20 };

	public static LadderEvent[] alliedEvents_SMG = { 
		event_20,
		event_01,
		event_04,
		event_07,
		event_17,
		event_14,
		event_16,
		event_12,
		event_13,
		event_03,
		event_11,
		event_12,
		event_13,
		event_14,
		event_02,
		event_08,
		event_17,
		event_18,
		event_21,
		event_20,
		event_05,
		event_01,
		event_07,
		event_11,
		event_14,
		event_08,
		event_20,
		event_15,
		event_03,
		event_04,
		event_17,
		event_18,
		event_09,
		event_06,
		event_19,
		event_16,
		event_17,
		event_18,
		event_19,
		event_02 };

	/// <summary>
	/// Holds the same events in the same order as defaultEvents_Daily_Easy, but as a separate
	/// array, so editing this one leaves the default list unchanged. The same holds for the Medium
	/// and Hard allied tiers.
	/// </summary>
	public static LadderEvent[] alliedEvents_Daily_Easy = {event_ArmorySideshow_A1_1, event_ArmorySideshow_A1_2, event_ArmorySideshow_A1_3, event_ArmorySideshow_A1_4, event_ArmorySideshow_A1_5,
		event_ArmorySideshow_A1_6, event_ArmorySideshow_A2_1, event_ArmorySideshow_A2_2, event_ArmorySideshow_A2_3, event_ArmorySideshow_A2_4,
		event_ArmorySideshow_A2_5, event_ArmorySideshow_A2_6, event_ArmorySideshow_A3_1, event_ArmorySideshow_A3_2, event_ArmorySideshow_D1_1, event_ArmorySideshow_D3_3, event_ArmorySideshow_G1_1};
	

	public static LadderEvent[] alliedEvents_Daily_Medium = {event_ArmorySideshow_A3_4, event_ArmorySideshow_B1_3, event_ArmorySideshow_B1_4,
		event_ArmorySideshow_B1_6, event_ArmorySideshow_C2_1, event_ArmorySideshow_C2_2, event_ArmorySideshow_C2_3, event_ArmorySideshow_C2_4,
		event_ArmorySideshow_C2_5, event_ArmorySideshow_C2_6, event_ArmorySideshow_E1_3};
	

	public static LadderEvent[] alliedEvents_Daily_Hard = {event_ArmorySideshow_B1_5, event_ArmorySideshow_B2_2, event_ArmorySideshow_B2_3, event_ArmorySideshow_B2_4,
		event_ArmorySideshow_B2_5, event_ArmorySideshow_B2_6, event_ArmorySideshow_B3_1, event_ArmorySideshow_B3_2, event_ArmorySideshow_B3_3,
		event_ArmorySideshow_B3_4, event_ArmorySideshow_B3_5, event_ArmorySideshow_B3_6, event_ArmorySideshow_B4_1, event_ArmorySideshow_B4_2,
		event_ArmorySideshow_B4_3, event_ArmorySideshow_B4_5, event_ArmorySideshow_B4_6, event_ArmorySideshow_C1_1, event_ArmorySideshow_C1_3, event_ArmorySideshow_C1_4,
		event_ArmorySideshow_C1_5, event_ArmorySideshow_C1_6, event_ArmorySideshow_F2_1};
	
	/// <summary>
	/// Built the same way as defaultEvents_Daily: index 0 is Easy, 1 is Medium and 2 is Hard, with
	/// lengths 17, 11 and 23.
	/// </summary>
	public static LadderEvent[][] alliedEvents_Daily = {alliedEvents_Daily_Easy, alliedEvents_Daily_Medium, alliedEvents_Daily_Hard};

	/// <summary>
	/// Same content as defaultEvents_Marksman: fifteen copies of event_25.
	/// </summary>
	public static LadderEvent[] alliedEvents_Marksman = { 
		event_25, 
		event_25, 
		event_25, 
		event_25, 
		event_25, 
		event_25,
		event_25, 
		event_25,
		event_25,
		event_25,
		event_25,
		event_25,
		event_25,
		event_25,
		event_25 };


	/// <summary>
	/// Same five rounds of Zombie 01, 02 and 03 as defaultEvents_Zombie.
	/// </summary>
	public static LadderEvent[] alliedEvents_Zombie = { 
		event_Zombie_01,
		event_Zombie_02,
		event_Zombie_03,
		event_Zombie_01,
		event_Zombie_02,
		event_Zombie_03,
		event_Zombie_01,
		event_Zombie_02,
		event_Zombie_03,
		event_Zombie_01,
		event_Zombie_02,
		event_Zombie_03,
		event_Zombie_01,
		event_Zombie_02,
		event_Zombie_03 };
	/// <summary>
	/// Each allied competition list is a run of six taken from the repeating cycle 17, 01, 06, 02,
	/// 04, 15, 16, 18, 22. This one starts at 15 and wraps around to 17 and 01. Round 05 is the
	/// first six of the cycle, and rounds 04, 02 and 03 start one, two and four places later.
	/// </summary>
	public static LadderEvent[] allied_CompetitionEvents_01 = { 																						
		event_15,
		event_16,
		event_18,
		event_22,
		event_17,
		event_01};

	public static LadderEvent[] allied_CompetitionEvents_02 = { 																						
		event_06,
		event_02,
		event_04,
		event_15,
		event_16,
		event_18};

	public static LadderEvent[] allied_CompetitionEvents_03 = { 																						
		event_04,
		event_15,
		event_16,
		event_18,
		event_22,
		event_17};

	public static LadderEvent[] allied_CompetitionEvents_04 = { 																						
		event_01,
		event_06,
		event_02,
		event_04,
		event_15,
		event_16};

	public static LadderEvent[] allied_CompetitionEvents_05 = { 																						
		event_17,
		event_01,
		event_06,
		event_02,
		event_04,
		event_15};

	/// <summary>
	/// Twenty entries. The first ten walk the nine-event cycle used by the allied competition lists
	/// (17, 01, 06, 02, 04, 15, 16, 18, 22) and return to 17; the last ten reuse events from that
	/// same set in another order.
	/// </summary>
	public static LadderEvent[] alliedEvents_Action = { 
		event_17,
		event_01,
		event_06,
		event_02,
		event_04,
		event_15,
		event_16,
		event_18,
		event_22,
		event_17,

		event_06,
		event_04,
		event_16,
		event_18,
		event_01,
		event_02,
		event_15,
		event_17,
		event_06,
		event_04 };




	/// <summary>
	/// Sixty entries drawn only from the nine events 01, 02, 04, 06, 15, 16, 17, 18 and 22. The
	/// first twenty walk that cycle with most events doubled back to back.
	/// </summary>
	public static LadderEvent[] alliedAction = { 
		event_17,
		event_01,
		event_01,
		event_06,
		event_06,
		event_02,
		event_02,
		event_04,
		event_04,
		event_15,
		event_15,
		event_16,
		event_16,
		event_18,
		event_18,
		event_22,
		event_22,
		event_17,
		event_17,
		event_01,

		event_06,
		event_06,
		event_02,
		event_04,
		event_04,
		event_15,
		event_16,
		event_16,
		event_18,
		event_22,
		event_18,
		event_22,
		event_17,
		event_01,

		event_06,
		event_02,
		event_04,
		event_02,
		event_04,
		event_15,
		event_16,
		event_15,
		event_16,
		event_18,
		event_22,
		event_17,
		event_01,
		event_06,
		event_02,
		event_04,
		event_06,
		event_02,
		event_04,
		event_15,
		event_16,
		event_04,
		event_15,
		event_16,
		event_18,
		event_22 };

	/// <summary>
	/// Slots 0 and 1 hold the same defaultAction array object, not two copies. Writing through
	/// actionSequence[0][k] therefore also changes actionSequence[1][k] and defaultAction itself.
	/// Slot 2 holds alliedAction.
	/// </summary>
	public static LadderEvent[][] actionSequence = {defaultAction, defaultAction, alliedAction};





	
	/// <summary>
	/// Returns a new array of 2 × (length / 2) entries, built in two passes over the pool. Each
	/// pass fills one half with events drawn without repeats within that half, and the halves are
	/// joined first then second. The same event can appear once in each half but never twice within
	/// one. For example, length 40 with the 21-entry defaultEvents gives 40 entries, with 20
	/// distinct ones in each half. A null pool throws at the first events.Length access, and a
	/// length of -2 or less throws when the half buffer is allocated.
	/// </summary>
	public static LadderEvent[] GenerateEventArray(int length, LadderEvent[] events, int randomSeed) {
		int i; 
		int x;
		
		string s = string.Empty;
		
		
		// Integer division, so an odd length loses one slot: length 41 gives 20 per half and 40 in
		// total.
		int half_length = length / 2; 
		
		// Starts empty so that the first Concat yields just the first half.
		LadderEvent[] returnArray = new LadderEvent[0]; 
		// One buffer serves both passes, and the second pass overwrites it in place. Slots the
		// loop never reaches keep their default value.
		LadderEvent[] randomEvents = new LadderEvent[length / 2];
		
		// Setting Unity's global seed makes the draws repeat for the same randomSeed, pool and
		// length. It is set once before both passes, so the second half continues the same random
		// stream instead of replaying the first half's draws. Because the seed is global, later
		// random calls elsewhere in Unity also follow from it.
		UnityEngine.Random.seed = randomSeed;
		
		
		
		Debug.Log("events.length = " + events.Length);
		
		
		// One pass per half of the result.
		for(int q = 0; q < 2; q++) {
			
			
			// A fresh array for each pass, marking pool indexes already taken in this half (1
			// means taken). This is why repeats are blocked within a half but not across halves.
			// Duplicate events inside the pool still count as separate indexes, so they can both
			// be chosen.
			int[] is_used = new int[events.Length];
			
			Debug.Log("is_used.length = " + is_used.Length);
			
			x = 0; 
			
			
			// x and i both start at 0 and advance together, so they stay equal, and the loop runs
			// min(events.Length, half_length) times. With a 21-event pool and length 60,
			// half_length is 30, but only 21 slots are filled per pass; slots 21 to 29 keep their
			// default in both halves. An empty pool fills nothing.
			for(i=0; (i < events.Length) && (x < half_length); x++, i++) {
				
				
				// The int overload of Random.Range excludes its maximum, so rn is always a valid
				// pool index, from 0 to events.Length - 1.
				int rn = UnityEngine.Random.Range(0, events.Length); 
				
				Debug.Log("rn = " + rn);
				

				
				
				// When the random index was already taken in this pass, the pick falls back to the
				// pool entry at the loop position i, or the first one after it not yet taken,
				// instead of drawing again. That keeps the loop to one draw per slot and makes it
				// deterministic for a given seed.
				if(is_used[rn] == 1) {
					// Only x indexes are taken so far, x equals i, and i is below events.Length,
					// so at least one free index remains and the probe below always stops. Example
					// with a 5-event pool: {0, 3} are taken, i = 2 and the draw is 0, so rn
					// becomes 2, which is free. On the next step, {0, 2, 3} are taken, i = 3 and
					// the draw is 2, so rn becomes 3, which is taken, and the probe moves on to 4.
					rn = i;
				}
				while(is_used[rn] == 1) rn = (rn + 1) % events.Length;
				
				// The chosen event goes into slot x of the half buffer. The modulo in the probe
				// above lets the search wrap from the end of the pool back to index 0.
				randomEvents[x] = events[rn];
				
				// Marking the index after the copy keeps every later draw in this pass off it.
				is_used[rn] = 1;
				
				
				// Logs the pool position as a 1-based field name, padded to two digits below 10:
				// rn = 4 adds "event_05, " and rn = 11 adds "event_12, ". The name is built from
				// the index, not read from the event, so it matches a real field only for a pool
				// laid out like defaultEvents.
				if((rn + 1) < 10) {
					s = s + "event_0" + (rn + 1) + ", ";
				}
				else {
					s = s + "event_" + (rn + 1) + ", ";
				}
			}
			
			
			// Concat is lazy, but ToArray copies the buffer's current elements into a new array at
			// once, so the next pass can overwrite randomEvents without altering this half. After
			// both passes, returnArray holds the first half followed by the second.
			returnArray = returnArray.Concat(randomEvents).ToArray();
		}
		
		
		// s is never reset between passes, so this single log line lists every pick of both halves
		// in order, comma-separated like the array initializers above.
		Debug.Log(s);
		
		// The result is a fresh array on every call; the method only reads the pool and writes
		// local arrays, so none of the static lists is modified.
		return returnArray;
		
	}
	
}
