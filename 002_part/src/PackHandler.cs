/*
 * Holds per-pack lookup tables and helpers that turn a pack number into scene prefabs, target
 * prefab paths, weapons, music, competition characters and rival dialogue. The pack number is 0, 1
 * or 2, usually the active ladder's ladderPack. Most tables have three entries, one per pack, and
 * packs 0 and 1 mostly share the same default data while pack 2 has its own. Callers either pass
 * the pack explicitly or let a method read GlobalControl.CURRENTACTIVELADDER, so the active ladder
 * must be set before those methods run. Competitors are named by texture-style strings, which
 * GetCharacterIndex turns into an index for the name and description getters.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PackHandler : MonoBehaviour
{
	[NonSerialized]
	public static MapViewLadderButton[] alley_LadderButtons;

	[NonSerialized]
	public static MapViewLadderButton[] default_LadderButtons;

	[NonSerialized]
	public static MapViewLadderButton[] allied_LadderButtons;

	[NonSerialized]
	private static MenuSceneHandler sceneHandler;

	/// <summary>
	/// Indexed by pack; entries 0 and 1 are the same field.
	/// </summary>
	[NonSerialized]
	public static MapViewLadderButton[][] ladderButtons = new MapViewLadderButton[3][]
	{
		default_LadderButtons,
		default_LadderButtons,
		allied_LadderButtons
	};

	/// <summary>
	/// Read by NightController.CheckNightMode: 0 arms a target-count trigger and 1 turns the torch
	/// on at event start.
	/// </summary>
	[NonSerialized]
	public static int[] nightModeType = new int[3] { 0, 0, 1 };

	/// <summary>
	/// The same strings that SpawnScene writes to GlobalControl.ACTIVEPACK for each pack.
	/// </summary>
	[NonSerialized]
	public static string[] rangeLevels = new string[3] { "00_ShootingAlley", "01_Default", "02_Allied" };

	[NonSerialized]
	public static WeaponPack[] weaponPacks = new WeaponPack[3]
	{
		WeaponPack.Standard,
		WeaponPack.Standard,
		WeaponPack.Allied
	};

	/// <summary>
	/// Folder and file prefix for pack-specific assets, used to build target prefab paths and music
	/// paths.
	/// </summary>
	[NonSerialized]
	public static string[] rangePrefix = new string[3] { "ShootingAlley", "Default", "Allied" };

	[NonSerialized]
	public static string[] rangeNames = new string[3] { "Shooting Alley", "Warehouse", "Allied" };

	[NonSerialized]
	public static string[] targetNames = new string[3] { "Clamp", "Terry", "Nigel" };

	/// <summary>
	/// Five entries, not one per pack like the tables around it.
	/// </summary>
	[NonSerialized]
	public static DestructibleType[] destructionTargetTypes = new DestructibleType[5]
	{
		DestructibleType.Apple,
		DestructibleType.Pumpkin,
		DestructibleType.Watermelon,
		DestructibleType.Pineapple,
		DestructibleType.BeerBottle
	};

	[NonSerialized]
	public static int[] rangeMaterials = new int[3] { 1, 1, 2 };

	/// <summary>
	/// Indexed by pack together with bossType, competitionTaunts and the reply pools.
	/// </summary>
	[NonSerialized]
	private static string[] bossNames = new string[3] { string.Empty, "Cody Barker", "Cpt. Leonard York" };

	[NonSerialized]
	private static string[] bossType = new string[3] { "Alley", "Marksman", "AlliedGuy" };

	/// <summary>
	/// The eight entries line up by index with competitionCharacterName and
	/// competitionCharacterDesc, and GetCharacterIndex searches this array.
	/// </summary>
	[NonSerialized]
	private static string[] competitionTextureNames = new string[8] { "Target", "Blonde", "ExMarine", "Gunslinger", "Pimp", "Redneck", "Marksman", "AlliedGuy" };

	[NonSerialized]
	private static string[] competitionCharacterName = new string[8] { "Qualifier", "Lily Gray", "Chet Owens", "Buck Dawson", "Eddie Hart", "Booker Muskrat", "Cody Barker", "Cpt.Leonard York" };

	[NonSerialized]
	private static string[] competitionCharacterDesc = new string[8] { "A challenging qualifier to take out those unworthy of facing the stronger tournament opponents.", "A sharpshooter beyond compare, she is beautiful and deadly, like an oleander flower, or a shark, assuming you're into sharks. Either way, she's out of your league in more ways than one.", "Ex-Marine and decorated Veteran. He survived two tours of Iraq, one tour of Afghanistan, and one tour of the Coors brewery in Milwaukee. It doesn't get much tougher than this.", "They call him the fastest hand in the West. Unfortunately that's because of his abysmal poker skills. But what he lacks at the table he makes up for on the draw.", "Raised on the streets, he's a gradutate from the school of hard knocks (also Caltech but he likes to keep that quiet), and he's ready to teach you a thing or two about shooting.", "He may smell like a hog in heat, but don't let that fool you. This good ol' boy knows his way around a shooting range.", "Master of the range, with an attitude to match. Be careful and keep your wits about you when facing this tough talker.", "A WWII veteran with more decorations than a Christmas tree. He likes baseball, scotch, and a good old tussle, but not necessarily in that order." };

	[NonSerialized]
	private static string[] competitionTaunts = new string[3]
	{
		string.Empty,
		"Hey Buttercup, when they're through holding your hand you should come back and join us in the competition. There are some real pros here who could do with a laugh.\n\nI'd offer to teach you a few things myself, but lets face it, the odds of you ever getting good enough to compete with me are smaller than a two-shot derringer.",
		"You think you've got what it takes to fight for the Allies? Enter the competition and show me what you're made of."
	};

	/// <summary>
	/// One of five six-competitor lineups for the default data; every name matches an entry in
	/// competitionTextureNames.
	/// </summary>
	[NonSerialized]
	private static string[] competition_Default_Assault_Character = new string[6] { "Target", "Gunslinger", "Pimp", "Redneck", "ExMarine", "Marksman" };

	[NonSerialized]
	private static string[] competition_Default_Shotgun_Character = new string[6] { "Target", "Blonde", "Gunslinger", "ExMarine", "Redneck", "Marksman" };

	[NonSerialized]
	private static string[] competition_Default_Pistol_Character = new string[6] { "Target", "ExMarine", "Blonde", "Pimp", "Gunslinger", "Marksman" };

	[NonSerialized]
	private static string[] competition_Default_Rifle_Character = new string[6] { "Target", "Pimp", "Redneck", "ExMarine", "Blonde", "Marksman" };

	[NonSerialized]
	private static string[] competition_Default_SMG_Character = new string[6] { "Target", "Redneck", "ExMarine", "Blonde", "Pimp", "Marksman" };

	/// <summary>
	/// The five lineups are kept in the order Assault, Shotgun, Pistol, Rifle, SMG.
	/// </summary>
	[NonSerialized]
	public static string[][] competition_Default_Characters = new string[5][]
	{
		competition_Default_Assault_Character,
		competition_Default_Shotgun_Character,
		competition_Default_Pistol_Character,
		competition_Default_Rifle_Character,
		competition_Default_SMG_Character
	};

	[NonSerialized]
	private static string[] competition_Allied_Assault_Character = new string[6] { "Target", "Gunslinger", "Pimp", "Marksman", "ExMarine", "AlliedGuy" };

	[NonSerialized]
	private static string[] competition_Allied_Shotgun_Character = new string[6] { "Target", "Blonde", "Gunslinger", "ExMarine", "Redneck", "AlliedGuy" };

	[NonSerialized]
	private static string[] competition_Allied_Pistol_Character = new string[6] { "Target", "ExMarine", "Marksman", "Pimp", "Gunslinger", "AlliedGuy" };

	[NonSerialized]
	private static string[] competition_Allied_Rifle_Character = new string[6] { "Target", "Pimp", "Redneck", "ExMarine", "Marksman", "AlliedGuy" };

	[NonSerialized]
	private static string[] competition_Allied_SMG_Character = new string[6] { "Target", "Redneck", "ExMarine", "Blonde", "Pimp", "AlliedGuy" };

	[NonSerialized]
	public static string[][] competition_Allied_Characters = new string[5][]
	{
		competition_Allied_Assault_Character,
		competition_Allied_Shotgun_Character,
		competition_Allied_Pistol_Character,
		competition_Allied_Rifle_Character,
		competition_Allied_SMG_Character
	};

	/// <summary>
	/// Indexed by pack, then lineup, then position: competition_Characters[2][1][5] is the last
	/// entry of the Allied shotgun lineup.
	/// </summary>
	[NonSerialized]
	public static string[][][] competition_Characters = new string[3][][]
	{
		competition_Default_Characters,
		competition_Default_Characters,
		competition_Allied_Characters
	};

	[NonSerialized]
	private static int[] competition_Default_Results = new int[6] { 0, 1, 1, 2, 2, 2 };

	[NonSerialized]
	private static int[] competition_Allied_Results = new int[6] { 0, 1, 1, 2, 2, 2 };

	/// <summary>
	/// Six values per pack, one for each lineup position; packs 0 and 1 share the same array.
	/// </summary>
	[NonSerialized]
	public static int[][] competitionResults = new int[3][]
	{
		competition_Default_Results,
		competition_Default_Results,
		competition_Allied_Results
	};

	[NonSerialized]
	private static string[] rivalReplies_Pass = new string[9] { "Please, my grandma could pass that range.", "Huh, I didn't realize it was possible to bribe a target into taking a dive.", "I admit, I didn't like you at first, but now you're growing on me. Like a fungus.", "Congratulations, yet another participation ribbon for your trophy shelf.", "Hrmph. Whatever. We'll see how you go next time.", "Just curious, how much did you have to practice for that victory?", "Nice shooting. I'd go to war with you, provided you were standing in front of me the whole time.", "I suppose even a rookie like you had to get lucky eventually.", "Nice shooting, Fluke Skywalker. I mean, Fluke Perry. Wait, hold on, I can come up with a better one." };

	[NonSerialized]
	private static string[] rivalReplies_Fail = new string[9] { "Has anyone ever told you you'd make an excellent stormtrooper.", "You've made Ghandi proud today, bro.", "I don't know quite how to tell you this, but you suck. Oh hey look, turns out I did know how to tell you.", "Don't feel too bad, you were only outwitted by slow moving cardboard cut-outs.", "There's no shame in giving up, bro. Except, y'know, for all the shame.", "Here's a tip: try pointing the noisy end of the gun at the targets next time.", "Maybe you should try your luck in knife club. The targets are a lot closer.", "I didn't know you could use nerf guns in here.", "Don't quit your day job. Or do, and find a simpler one. Like a dishwasher for a hotdog vendor." };

	[NonSerialized]
	private static string[] alliedGuyReplies_Pass = new string[3] { "Smoother than a barbershop quartet. I'm impressed.", "You can fight for Uncle Sam any time!", "Excellent shooting!" };

	[NonSerialized]
	private static string[] alliedGuyReplies_Fail = new string[3] { "If Patton saw that he'd have a fit.", "Maybe you can get a job in the mess tent.", "With shooting like that we'd better start practicing our German." };

	/// <summary>
	/// Pass and fail pools per pack. GetRivalTaunt draws one entry at random, so the pools can
	/// differ in length: nine for packs 0 and 1, three for pack 2.
	/// </summary>
	[NonSerialized]
	private static string[][] replies_Pass = new string[3][]
	{
		rivalReplies_Pass,
		rivalReplies_Pass,
		alliedGuyReplies_Pass
	};

	[NonSerialized]
	private static string[][] replies_Fail = new string[3][]
	{
		rivalReplies_Fail,
		rivalReplies_Fail,
		alliedGuyReplies_Fail
	};

	[NonSerialized]
	private static int[] default_ActionSequence = new int[4] { 5, 10, 15, 20 };

	[NonSerialized]
	private static int[] allied_ActionSequence = new int[4] { 9, 14, 17, 20 };

	/// <summary>
	/// Four ascending step values per pack, for example 5, 10, 15, 20 for packs 0 and 1.
	/// </summary>
	[NonSerialized]
	public static int[][] actionSequenceSteps = new int[3][]
	{
		default_ActionSequence,
		default_ActionSequence,
		allied_ActionSequence
	};

	/// <summary>
	/// x,y form the pair returned for bound 1, and z,w the pair returned for any other bound.
	/// </summary>
	[NonSerialized]
	private static Vector4 defaultMarksmanBounds = new Vector4(-10f, 8.25f, -5.5f, 2f);

	[NonSerialized]
	private static Vector4 alliedMarksmanBounds = new Vector4(-12f, 12.25f, -10.5f, 8f);

	/// <summary>
	/// Static initializers run in declaration order, so the two Vector4 fields above are already
	/// set when they are copied in here.
	/// </summary>
	[NonSerialized]
	private static Vector4[] packMarksmanBounds = new Vector4[3]
	{
		defaultMarksmanBounds,
		defaultMarksmanBounds,
		alliedMarksmanBounds
	};

	/// <summary>
	/// Reads the pack from the active ladder rather than from range, sets GlobalControl.ACTIVEPACK,
	/// and asks the handler to spawn that pack's range prefab with the event's rangeMode. The
	/// parameter hides the static sceneHandler field, so the handler that is passed in is used. An
	/// unknown pack spawns nothing and logs only when debugDisplay is on.
	/// </summary>
	public static void SpawnScene(LadderEvent range, MenuSceneHandler sceneHandler)
	{
		int ladderPack = GlobalControl.CURRENTACTIVELADDER.ladderPack;
		switch (ladderPack)
		{
		case 0:
			GlobalControl.ACTIVEPACK = "00_ShootingAlley";
			sceneHandler.SpawnSceneDelay("Prefab_ShootingAlley", range.rangeMode);
			break;
		case 1:
			GlobalControl.ACTIVEPACK = "01_Default";
			sceneHandler.SpawnSceneDelay("Prefab_DefaultRange", range.rangeMode);
			break;
		case 2:
			GlobalControl.ACTIVEPACK = "02_Allied";
			sceneHandler.SpawnSceneDelay("Prefab_AlliedRange", range.rangeMode);
			break;
		default:
			if (GlobalControl.debugDisplay)
			{
				Debug.Log("No pack is associated with this ladder! Add one or call a different event.");
			}
			break;
		}
	}

	/// <summary>
	/// Builds a Resources path for the target type, with pack-specific types using rangePrefix
	/// twice: pack 2 Civilian gives "RangeTargets/Allied/Target_Allied_Civilian". Default and
	/// Terrorist share one path that ends in targetNames[pack], and any type not listed returns
	/// null.
	/// </summary>
	public static string GetPrefabToSpawn(int pack, TargetType targetType)
	{
		string result = null;
		switch (targetType)
		{
		case TargetType.Default:
		case TargetType.Terrorist:
			result = "RangeTargets/" + rangePrefix[pack] + "/Target_" + rangePrefix[pack] + "_" + targetNames[pack];
			break;
		case TargetType.Precision:
			result = "RangeTargets/Target_Precision";
			break;
		case TargetType.Nominated:
			result = "RangeTargets/Target_Nominated";
			break;
		case TargetType.Zombie1:
			result = "RangeTargets/" + rangePrefix[pack] + "/Target_" + rangePrefix[pack] + "_Zombie_1";
			break;
		case TargetType.Zombie2:
			result = "RangeTargets/" + rangePrefix[pack] + "/Target_" + rangePrefix[pack] + "_Zombie_2";
			break;
		case TargetType.Zombie3:
			result = "RangeTargets/" + rangePrefix[pack] + "/Target_" + rangePrefix[pack] + "_Zombie_3";
			break;
		case TargetType.Random:
			result = "RangeTargets/Target_Random";
			break;
		case TargetType.Civilian:
			result = "RangeTargets/" + rangePrefix[pack] + "/Target_" + rangePrefix[pack] + "_Civilian";
			break;
		case TargetType.Clamp:
			result = "RangeTargets/Target_Clamp";
			break;
		case TargetType.Clamp2:
			result = "RangeTargets/Target_Clamp2";
			break;
		}
		return result;
	}

	/// <summary>
	/// Builds the same path as the Civilian case of GetPrefabToSpawn.
	/// </summary>
	public static string GetCivilianPrefab(int pack)
	{
		return "RangeTargets/" + rangePrefix[pack] + "/Target_" + rangePrefix[pack] + "_Civilian";
	}

	/// <summary>
	/// Linear, case-sensitive search: "Pimp" gives 4. A name that is not found also gives 0, which
	/// is the same as "Target".
	/// </summary>
	public static int GetCharacterIndex(string competitor)
	{
		int result = default(int);
		for (int i = 0; i < competitionTextureNames.Length; i++)
		{
			if (competitor == competitionTextureNames[i])
			{
				result = i;
				break;
			}
		}
		return result;
	}

	public static string GetCharacterName(int characterIndex)
	{
		return competitionCharacterName[characterIndex];
	}

	public static string GetCharacterDesc(int characterIndex)
	{
		return competitionCharacterDesc[characterIndex];
	}

	public static GameObject GetCharacterObject(string competitor)
	{
		return (GameObject)Resources.Load("UI-Prefabs/Tournament/CCharacter_" + competitor);
	}

	/// <summary>
	/// Shows the pack's competition invitation from its boss, passing bossType[pack] as the
	/// character to display.
	/// </summary>
	public static void ShowCompetitionNotification(int pack)
	{
		MenuInterface.selfReference.ShowDialoguePopup(bossNames[pack], competitionTaunts[pack], "COMPETITION", string.Empty, false, "I'LL BE THERE", string.Empty, string.Empty, string.Empty, bossType[pack]);
	}

	public static Texture2D GetCharacterTexture(string characterToLoad)
	{
		Texture2D result = null;
		// Both capitalisations of Marksman map to the marksman texture, and any other unmatched
		// name falls back to the training master texture.
		if (!(characterToLoad == "Marksman") && !(characterToLoad == "marksman"))
		{
			if (characterToLoad == "shopgirl")
			{
				result = Resources.Load("Characters/Character_Shopgirl") as Texture2D;
			}
			else if (characterToLoad == "shopgirlallied")
			{
				result = Resources.Load("Characters/Character_ShopgirlAllied") as Texture2D;
			}
			else if (characterToLoad == "mechanic")
			{
				result = Resources.Load("Characters/Character_Mechanic") as Texture2D;
			}
			else if (characterToLoad == "training")
			{
				result = Resources.Load("Characters/Character_Trainingmaster") as Texture2D;
			}
			else if (characterToLoad == "pilot")
			{
				// Loading the pilot also un-hides the dpwPlane sprite on the menu interface as a
				// side effect.
				result = Resources.Load("Characters/Character_Pilot") as Texture2D;
				((AutoSpriteControlBase)MenuInterface.selfReference.dpwPlane).Hide(false);
			}
			else if (characterToLoad == "AlliedGuy")
			{
				result = Resources.Load("Characters/Character_AlliedGuy") as Texture2D;
			}
			else
			{
				result = Resources.Load("Characters/Character_Trainingmaster") as Texture2D;
			}
		}
		else
		{
			result = Resources.Load("Characters/Character_Marksman") as Texture2D;
		}
		return result;
	}

	public static AudioClip GetCharacterSound(string characterToLoad)
	{
		AudioClip result = null;
		// Uses the same name checks as GetCharacterTexture, but shopgirlallied has no case here
		// and gets the default Whoosh clip. Marksman and AlliedGuy share the sniper clip.
		if (!(characterToLoad == "Marksman") && !(characterToLoad == "marksman"))
		{
			if (characterToLoad == "shopgirl")
			{
				result = Resources.Load("RangeAudio/Whoosh") as AudioClip;
			}
			else if (characterToLoad == "mechanic")
			{
				result = Resources.Load("Audio/Character_Mechanic") as AudioClip;
			}
			else if (characterToLoad == "training")
			{
				result = Resources.Load("Audio/Character_Instructor") as AudioClip;
			}
			else if (characterToLoad == "pilot")
			{
				result = Resources.Load("Audio/Character_Helicopter") as AudioClip;
			}
			else if (characterToLoad == "AlliedGuy")
			{
				result = Resources.Load("Audio/Character_Sniper") as AudioClip;
			}
			else
			{
				result = Resources.Load("RangeAudio/Whoosh") as AudioClip;
			}
		}
		else
		{
			result = Resources.Load("Audio/Character_Sniper") as AudioClip;
		}
		return result;
	}

	public static void GetRivalTaunt(bool didPass)
	{
		int ladderPack = GlobalControl.CURRENTACTIVELADDER.ladderPack;
		// Random.Range with ints excludes its upper bound, so the index always fits the chosen
		// pool: 0 to 8 for nine replies.
		int replyIndex = ((!didPass) ? UnityEngine.Random.Range(0, replies_Fail[ladderPack].Length) : UnityEngine.Random.Range(0, replies_Pass[ladderPack].Length));
		string speech = (didPass ? replies_Pass[ladderPack][replyIndex] : replies_Fail[ladderPack][replyIndex]);
		// The boss name and type come from the same pack index, and EndTournamentTaunt is passed
		// as the bubble's callback.
		MenuInterface.selfReference.CreateSpeechBubble(speech, bossNames[ladderPack], bossType[ladderPack], new CompilerGenerated.ActionCallable(MenuInterface.selfReference.EndTournamentTaunt));
	}

	public static Vector2 GetMarksmanCameraBounds(int bound, int pack)
	{
		Vector2 result = default(Vector2);
		// Bound 1 returns x,y and any other value returns z,w: pack 2 gives (-12, 12.25) for bound
		// 1 and (-10.5, 8) for bound 0.
		if (bound == 1)
		{
			result.x = packMarksmanBounds[pack].x;
			result.y = packMarksmanBounds[pack].y;
		}
		else
		{
			result.x = packMarksmanBounds[pack].z;
			result.y = packMarksmanBounds[pack].w;
		}
		return result;
	}

	/// <summary>
	/// Pack 2 returns (-1, 0, -2.5), and every other pack returns the zero vector.
	/// </summary>
	public static Vector3 GetMechPosition()
	{
		Vector3 result = default(Vector3);
		int ladderPack = GlobalControl.CURRENTACTIVELADDER.ladderPack;
		if (ladderPack == 0)
		{
			result = Vector3.zero;
		}
		else if (ladderPack == 1)
		{
			result = Vector3.zero;
		}
		else if (ladderPack == 2)
		{
			result = new Vector3(-1f, 0f, -2.5f);
		}
		return result;
	}

	public static Quaternion GetMechRotation()
	{
		Quaternion result = default(Quaternion);
		int ladderPack = GlobalControl.CURRENTACTIVELADDER.ladderPack;
		if (ladderPack == 0)
		{
			result = new Quaternion(0f, 0f, 0f, 0f);
		}
		else if (ladderPack == 1)
		{
			result = new Quaternion(0f, 0f, 0f, 0f);
		}
		else if (ladderPack == 2)
		{
			// Components are the sine and cosine of 45 degrees, a -90 degree turn about the Y
			// axis.
			result = new Quaternion(0f, -0.7071068f, 0f, 0.7071068f);
		}
		return result;
	}

	public static Weapon[] GetPackWeapons()
	{
		return GetPackWeapons(GlobalControl.CURRENTACTIVELADDER.ladderPack);
	}

	/// <summary>
	/// Standard maps to pack 0 and Allied to pack 2; any other type keeps the default value 0.
	/// </summary>
	public static Weapon[] GetPackWeapons(WeaponType type)
	{
		int packId = default(int);
		switch (type)
		{
		case WeaponType.Standard:
			packId = 0;
			break;
		case WeaponType.Allied:
			packId = 2;
			break;
		}
		return GetPackWeapons(packId);
	}

	/// <summary>
	/// Packs 0 and 1 share the standard weapon list, and any other id returns null.
	/// </summary>
	public static Weapon[] GetPackWeapons(int packId)
	{
		Weapon[] result = null;
		switch (packId)
		{
		case 0:
		case 1:
			result = GlobalControl.WEAPONS_STANDARD;
			break;
		case 2:
			result = GlobalControl.WEAPONS_ALLIED;
			break;
		}
		return result;
	}

	/// <summary>
	/// Packs 0 and 1 share DefaultBGM, and other packs build the name from rangePrefix, so pack 2
	/// loads "Audio/AlliedBGM".
	/// </summary>
	public static AudioClip GetPackMusic()
	{
		object clip = null;
		int ladderPack = GlobalControl.CURRENTACTIVELADDER.ladderPack;
		if (ladderPack == 0 || ladderPack == 1)
		{
			clip = (AudioClip)Resources.Load("Audio/DefaultBGM", typeof(AudioClip));
		}
		else
		{
			clip = (AudioClip)Resources.Load("Audio/" + rangePrefix[GlobalControl.CURRENTACTIVELADDER.ladderPack] + "BGM", typeof(AudioClip));
		}
		object coerced = clip;
		// Boo coercion runs only when the loaded object is not already an AudioClip.
		if (!(clip is AudioClip))
		{
			coerced = RuntimeServices.Coerce(coerced, typeof(AudioClip));
		}
		return (AudioClip)coerced;
	}

	/// <summary>
	/// Only packs other than 0 and 1 load a clip, such as "Audio/AlliedIRM" for pack 2. For packs 0
	/// and 1 the clip stays null going into the coercion step.
	/// </summary>
	public static AudioClip GetRangeMusic()
	{
		object clip = null;
		int ladderPack = GlobalControl.CURRENTACTIVELADDER.ladderPack;
		if (ladderPack != 0 && ladderPack != 1)
		{
			clip = (AudioClip)Resources.Load("Audio/" + rangePrefix[GlobalControl.CURRENTACTIVELADDER.ladderPack] + "IRM", typeof(AudioClip));
		}
		object coerced = clip;
		if (!(clip is AudioClip))
		{
			coerced = RuntimeServices.Coerce(coerced, typeof(AudioClip));
		}
		return (AudioClip)coerced;
	}

	/// <summary>
	/// Works like GetPackMusic but with the RRM suffix, and uses DefaultRRM for packs 0 and 1.
	/// </summary>
	public static AudioClip GetRangeResultMusic()
	{
		object clip = null;
		int ladderPack = GlobalControl.CURRENTACTIVELADDER.ladderPack;
		if (ladderPack == 0 || ladderPack == 1)
		{
			clip = (AudioClip)Resources.Load("Audio/DefaultRRM", typeof(AudioClip));
		}
		else
		{
			clip = (AudioClip)Resources.Load("Audio/" + rangePrefix[GlobalControl.CURRENTACTIVELADDER.ladderPack] + "RRM", typeof(AudioClip));
		}
		object coerced = clip;
		if (!(clip is AudioClip))
		{
			coerced = RuntimeServices.Coerce(coerced, typeof(AudioClip));
		}
		return (AudioClip)coerced;
	}
}
