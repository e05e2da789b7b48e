/*
 * Holds the game's shared state in static fields on one persistent component: the catalogue of
 * weapons, attachments, upgrades, camouflages, licences and currency bundles, the per-weapon stat
 * and ownership tables, the settings and the session's flags. The static tables build on one
 * another while the class initialises, in the order written, ending with productList numbering
 * every item and basePrices recording its prices. Awake loads settings and the player, Start finds
 * the menu, and backend pushes become coroutines that wait for a free menu. Purchases, grants and
 * price discounts change the shared item objects, so every screen sees them.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class GlobalControl : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; GetInstance fills it by a scene search while it is still unset, which
	/// ResetGlobalControl relies on to reach InitNewGameState from static code.
	/// </summary>
	public static GlobalControl SELFREFERENCE;
	public MenuInterface menuInterface;

	public static bool debugDisplay = true;
	public static string VERSIONREFERENCE = "1.0";

	//Character names used by the dialogue popups
	public static string SHOPGIRLNAME = "Sally";
	public static string MECHANICNAME = "Mac";
	public static string TRAINERNAME = "Sarge";
	public static string CERTIFICATETUTORIALTEXT = "";

	//The game state
	public static GameMode CURRENTGAMEMODE = GameMode.Menu;
	public static ShowcaseMode SHOWCASEMODE;
	public static StoreMode STOREMODE = StoreMode.NoStore;
	public static ControlType CURRENTCONTROLTYPE = ControlType.Thumbstick;
	/// <summary>
	/// Has no initializer, so it stays null until EquipWeapon or InitNewGameState sets it;
	/// GetActiveWeaponID and ItemOwnership.CheckOwnership read it and throw NullReferenceException
	/// while it is null.
	/// </summary>
	public static Weapon ACTIVEWEAPON;
	public static Weapon PREVIOUSWEAPON;
	public static Weapon SALEWEAPON;
	public static Weapon FREEWEAPON;
	public static Attachment ACTIVESCOPE;
	public static StoreItem SIMFOLLOWUPPURCHASE;
	public static string ACTIVEPACK;
	public static Ladder CURRENTACTIVELADDER;
	public static LadderEvent CURRENTACTIVEEVENT;
	public static int CURRENTGAMEID;
	public static StorageManager.RangeResult LASTRANGERESULT;
	public static SpawnedRangeHandler CURRENTRANGEHANDLER;
	public static RangeGunHandler CURRENTGUNHANDLER;
	public static GameObject CURRENTRANGEGUN;
	public static SimGUIFunctions CURRENTSIMGUIFUNCTIONS;
	public static int RANGETARGETSHIT;
	public static int RANGETARGETSDROPPED;
	public static int RANGEDESTRUCTIBLESHIT;
	public static int replaysViewed;
	public static int leaderBoardType;
	public static int LASTACTIVETAB;
	public static int cameraState;
	public static float swayTracker;
	public static float amplifyMultiplier = 1f;

	//Menu state
	public static bool popUpActive;
	public static bool loginInitialisation;
	public static bool LEVELUPPENDING;
	public static bool LOGREVIEWNAG;
	public static bool CHALLENGERANGERESULTPOPUPISUP;
	public static bool CHALLENGETUTORIALACCEPTED;
	public static bool RANGETOSHOWCASE;
	public static bool CONTROLSENABLED;
	public static bool CONTROLSLOCK;
	public static bool UICOVERON;
	public static bool ENDUICOVER;

	//Tutorial progress
	public static bool AIMINGTUTORIALON;
	public static bool SHOOTTUTORIALON;
	public static bool ACCURATUTORIAL;
	public static bool CAPATUTORIAL;
	public static bool UPGRADETUT;
	public static bool BEATABLETUT;
	public static bool UNBEATABLETUT;
	public static bool BUYINGTUTON;
	public static bool EXTRAWEAPONSTUT;
	public static bool FIRSTPAIDRANGETUT;
	public static bool MARKSMANCOMPTUT;
	public static bool PISTOLCOMPTUT;
	public static bool TUT_FAILCHECK;
	public static bool TUTCAPASPARKLE;
	public static bool TUTORIALENDING;
	public static bool TUTORIALSTARTREADY;
	public static int TUTPROGRESS_SIM = 4;
	public static int TUTPROGTRACK;

	//Settings; the options the player sets are kept in PlayerPrefs (SaveSettings)
	public static int RENDERQUALITY = 3;
	public static bool AUDIO_DISABLE_SFX;
	public static bool AUDIO_DISABLE_MUSIC;
	public static bool LEFTHANDED;
	public static bool INVERTYAXIS;
	public static bool SNIPESLIDER;
	public static float ACCEL_SENSITIVITY = 0.5f;
	public static float VOLUMESOUND = 1f;
	public static float JOYSTICK_SENSITIVITY = 0.5f;
	public static float EZGUI_WIDTH = 3f;
	public static float SCREEN_LEFT;
	public static float SCREEN_RIGHT;
	public static bool SIMULATOR_LIMITEDAMMO;
	public static bool OFFLINEAMMOREGEN;
	public static TimeSpan REQUIRED_TIMER_UPDATE = new TimeSpan(0, 8, 0);
	public static TimeSpan DIFF_TIMER_UPDATE;

	//Build and debug switches
	public static bool DEMOBUILD;
	public static bool UNLOCKALL;
	public static bool UNLOCKEXCLUSIVE;
	public static bool DEBUGRANK;
	public static int DEBUGRANKAMOUNT;
	public static bool DEBUGRATEAPP;

	//Ammunition of the catalogue's weapons
	public static Ammunition ammo_50AE = new Ammunition(AmmoTypes.magnum, 35000, 325f, 0.5f, 3.0f, 0.9f);
	public static Ammunition ammo_556 = new Ammunition(AmmoTypes.rifle, 55000, 62f, 0.223f, 1.6f, 0.5f);
	public static Ammunition ammo_9x19 = new Ammunition(AmmoTypes.pistol, 35000, 124f, 0.355f, 0.4f, 0.3f);
	public static Ammunition ammo_57x28 = new Ammunition(AmmoTypes.pistol, 50000, 31f, 0.224f, 0.6f, 0.4f);
	public static Ammunition ammo_12G = new Ammunition(AmmoTypes.shotgun, 11500, 437f, 0.729f, 2.0f, 0.8f);
	public static Ammunition ammo_338 = new Ammunition(AmmoTypes.Ammo_338LM, 60000, 250f, 0.338f, 6.5f, 4.0f);
	public static Ammunition ammo_9x39 = new Ammunition(AmmoTypes.rifle, 40000, 250f, 0.364f, 1.0f, 1.2f);
	public static Ammunition ammo_45ACP = new Ammunition(AmmoTypes.pistol, 21000, 230f, 0.452f, 0.5f, 0.4f);
	public static Ammunition ammo_762x54 = new Ammunition(AmmoTypes.Ammo_762x54, 57000, 150f, 0.312f, 3.1f, 0.9f);
	public static Ammunition ammo_762x25 = new Ammunition(AmmoTypes.pistol, 38000, 85f, 0.308f, 0.5f, 0.3f);
	public static Ammunition ammo_3006 = new Ammunition(AmmoTypes.Ammo_30_06, 60000, 150f, 0.308f, 3.3f, 1.0f);

	//How each kind of case leaves the weapon, and the shell prefab it uses
	public static EjectionProperty ejection_Pistol = new EjectionProperty { shellVelocity = new Vector3(1.5f, 1f, 0f), randomRotSpeed = new Vector3(5f, 10f, 5f), emptyShellDeviation = 0.2f, velocityDeviation = 0.3f };
	public static EjectionProperty ejection_Rifle = new EjectionProperty { shellVelocity = new Vector3(2.5f, 1.2f, 0f), randomRotSpeed = new Vector3(5f, 15f, 5f), emptyShellDeviation = 0.2f, velocityDeviation = 0.4f };
	public static EjectionProperty ejection_Shotgun = new EjectionProperty { shellVelocity = new Vector3(1.2f, 0.8f, 0f), randomRotSpeed = new Vector3(3f, 8f, 3f), emptyShellDeviation = 0.1f, velocityDeviation = 0.2f };

	//The weapons of the catalogue; each weaponID is the weapon's index in WEAPONS
	public static Weapon weapon_DESERTEAGLE = new Weapon("Desert Eagle", "DESERTEAGLE", "A heavy magnum pistol.", 0, 0, 0, WeaponType.Pistol, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(6.0f, ammo_50AE, 200, 2.0f, 470, 7, 2.0f, ReloadStyle.Magazine, StabilizeMethod.None, ReceiverType.SemiAuto, null, 0.8f, 0.4f, 50) { baseWeaponStats = BaseStats(0.55f, 0.2f, 0.8f, 0.3f, 0.5f) }, ejection_Pistol);
	public static Weapon weapon_G36K = new Weapon("G36K", "G36K", "A compact assault rifle.", 0, 0, 1, WeaponType.Assault, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(12.5f, ammo_556, 750, 3.3f, 850, 30, 2.5f, ReloadStyle.Magazine, StabilizeMethod.None, ReceiverType.FullAuto, null, 1.0f, 0.3f, 80) { baseWeaponStats = BaseStats(0.65f, 0.6f, 0.5f, 0.6f, 0.7f) }, ejection_Rifle);
	public static Weapon weapon_MP5A3 = new Weapon("MP5A3", "MP5A3", "A classic submachine gun.", 6000, 60, 2, WeaponType.SMG, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(8.9f, ammo_9x19, 800, 2.9f, 400, 30, 2.2f, ReloadStyle.Magazine, StabilizeMethod.None, ReceiverType.FullAuto, null, 0.9f, 0.3f, 50) { baseWeaponStats = BaseStats(0.6f, 0.6f, 0.4f, 0.7f, 0.8f) }, ejection_Pistol);
	public static Weapon weapon_TMP = new Weapon("TMP", "TMP", "A machine pistol.", 4500, 45, 3, WeaponType.SMG, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(5.1f, ammo_9x19, 900, 1.3f, 380, 30, 2.0f, ReloadStyle.Magazine, StabilizeMethod.None, ReceiverType.FullAuto, null, 0.7f, 0.3f, 40) { baseWeaponStats = BaseStats(0.45f, 0.6f, 0.35f, 0.4f, 0.9f) }, ejection_Pistol);
	public static Weapon weapon_P90 = new Weapon("P90", "P90", "A bullpup personal defence weapon.", 9000, 90, 4, WeaponType.PDW, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(10.4f, ammo_57x28, 900, 2.6f, 715, 50, 2.8f, ReloadStyle.Magazine, StabilizeMethod.None, ReceiverType.FullAuto, null, 0.9f, 0.3f, 60) { baseWeaponStats = BaseStats(0.6f, 0.9f, 0.45f, 0.7f, 0.8f) }, ejection_Pistol);
	public static Weapon weapon_M870 = new Weapon("M870", "M870", "A pump-action shotgun.", 5000, 50, 5, WeaponType.Shotgun, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(18.0f, ammo_12G, 60, 3.6f, 400, 7, 4.0f, ReloadStyle.Tube, StabilizeMethod.None, ReceiverType.Pump, null, 1.0f, 0.8f, 30) { baseWeaponStats = BaseStats(0.35f, 0.2f, 0.9f, 0.5f, 0.3f) }, ejection_Shotgun);
	public static Weapon weapon_Striker = new Weapon("Striker", "Striker", "A drum-fed combat shotgun.", 11000, 110, 6, WeaponType.Shotgun, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(12.0f, ammo_12G, 120, 4.2f, 400, 12, 6.0f, ReloadStyle.Drum, StabilizeMethod.None, ReceiverType.RevolverDA, null, 1.1f, 0.5f, 30) { baseWeaponStats = BaseStats(0.3f, 0.4f, 0.9f, 0.4f, 0.5f) }, ejection_Shotgun);
	public static Weapon weapon_AWSM = new Weapon("AWSM", "AWSM", "A bolt-action sniper rifle.", 15000, 150, 7, WeaponType.Rifle, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(27.0f, ammo_338, 40, 6.5f, 915, 5, 3.5f, ReloadStyle.Magazine, StabilizeMethod.Stock, ReceiverType.BoltAction, null, 1.6f, 1.2f, 100) { baseWeaponStats = BaseStats(0.95f, 0.15f, 0.95f, 0.8f, 0.2f) }, ejection_Rifle);
	public static Weapon weapon_Vintorez = new Weapon("Vintorez", "Vintorez", "A suppressed marksman rifle.", 13000, 130, 8, WeaponType.Rifle, WeaponPack.Standard, "00_Free",
		new WeaponCharacteristics(7.9f, ammo_9x39, 700, 2.6f, 290, 10, 2.6f, ReloadStyle.Magazine, StabilizeMethod.None, ReceiverType.SemiAuto, null, 1.2f, 0.4f, 70) { baseWeaponStats = BaseStats(0.8f, 0.3f, 0.6f, 0.7f, 0.5f) }, ejection_Rifle);
	public static Weapon weapon_M1911 = new Weapon("M1911", "M1911", "The standard sidearm of the Allies.", 0, 0, 9, WeaponType.Pistol, WeaponPack.Allied, "02_Allied",
		new WeaponCharacteristics(5.0f, ammo_45ACP, 85, 1.1f, 253, 7, 2.0f, ReloadStyle.Magazine, StabilizeMethod.None, ReceiverType.SemiAuto, null, 0.7f, 0.4f, 40) { baseWeaponStats = BaseStats(0.5f, 0.2f, 0.55f, 0.4f, 0.6f) }, ejection_Pistol);
	public static Weapon weapon_M1891 = new Weapon("M1891", "M1891", "A bolt-action infantry rifle.", 8000, 80, 10, WeaponType.Rifle, WeaponPack.Allied, "02_Allied",
		new WeaponCharacteristics(28.7f, ammo_762x54, 10, 4.0f, 865, 5, 4.0f, ReloadStyle.Manual, StabilizeMethod.None, ReceiverType.BoltAction, null, 1.5f, 1.2f, 100) { baseWeaponStats = BaseStats(0.9f, 0.15f, 0.85f, 0.6f, 0.2f) }, ejection_Rifle);
	public static Weapon weapon_M3 = new Weapon("M3", "M3", "The grease gun.", 5000, 50, 11, WeaponType.SMG, WeaponPack.Allied, "02_Allied",
		new WeaponCharacteristics(8.0f, ammo_45ACP, 450, 3.7f, 280, 30, 2.5f, ReloadStyle.Magazine, StabilizeMethod.None, ReceiverType.FullAuto, null, 0.9f, 0.3f, 50) { baseWeaponStats = BaseStats(0.5f, 0.6f, 0.5f, 0.6f, 0.6f) }, ejection_Pistol);
	public static Weapon weapon_PPSH41 = new Weapon("PPSh-41", "PPSH41", "A drum-fed submachine gun.", 7000, 70, 12, WeaponType.SMG, WeaponPack.Allied, "02_Allied",
		new WeaponCharacteristics(10.5f, ammo_762x25, 1000, 3.6f, 488, 71, 3.0f, ReloadStyle.Drum, StabilizeMethod.None, ReceiverType.FullAuto, null, 1.0f, 0.3f, 50) { baseWeaponStats = BaseStats(0.45f, 1.0f, 0.45f, 0.5f, 0.8f) }, ejection_Pistol);
	public static Weapon weapon_M1GARAND = new Weapon("M1 Garand", "M1GARAND", "A semi-automatic battle rifle.", 10000, 100, 13, WeaponType.Rifle, WeaponPack.Allied, "02_Allied",
		new WeaponCharacteristics(24.0f, ammo_3006, 45, 4.3f, 853, 8, 2.5f, ReloadStyle.Single, StabilizeMethod.None, ReceiverType.SemiAuto, null, 1.3f, 0.4f, 90) { baseWeaponStats = BaseStats(0.85f, 0.25f, 0.8f, 0.6f, 0.5f) }, ejection_Rifle);
	public static Weapon weapon_M1918A2 = new Weapon("M1918A2 BAR", "M1918A2", "A squad automatic rifle.", 14000, 140, 14, WeaponType.Assault, WeaponPack.Allied, "02_Allied",
		new WeaponCharacteristics(24.0f, ammo_3006, 550, 8.8f, 860, 20, 3.0f, ReloadStyle.Magazine, StabilizeMethod.Both, ReceiverType.FullAuto, null, 1.3f, 0.3f, 90) { baseWeaponStats = BaseStats(0.7f, 0.5f, 0.8f, 0.8f, 0.6f) }, ejection_Rifle);
	public static Weapon weapon_M1897 = new Weapon("M1897", "M1897", "A pump-action trench gun.", 6000, 60, 15, WeaponType.Shotgun, WeaponPack.Allied, "02_Allied",
		new WeaponCharacteristics(20.0f, ammo_12G, 60, 3.6f, 400, 5, 4.5f, ReloadStyle.Tube, StabilizeMethod.None, ReceiverType.Pump, null, 1.0f, 0.8f, 30) { baseWeaponStats = BaseStats(0.3f, 0.15f, 0.9f, 0.5f, 0.3f) }, ejection_Shotgun);

	//An alternate is a variant of another weapon and shares its build
	public static Weapon weapon_GOLDENEAGLE = new Weapon("Golden Eagle", "GoldenEagle", "A gold-plated Desert Eagle.", 25000, 250, 16, weapon_DESERTEAGLE);

	/// <summary>
	/// Appending keeps every existing weaponID and productID. Inserting shifts them, and with them
	/// every per-weapon row (stats, bonuses, upgrade ownership, itemPurchaseStatus), because all of
	/// these are built in this order and read by weaponID.
	/// </summary>
	public static Weapon[] WEAPONS = {weapon_DESERTEAGLE, weapon_G36K, weapon_MP5A3, weapon_TMP, weapon_P90, weapon_M870, weapon_Striker, weapon_AWSM, weapon_Vintorez,
		weapon_M1911, weapon_M1891, weapon_M3, weapon_PPSH41, weapon_M1GARAND, weapon_M1918A2, weapon_M1897, weapon_GOLDENEAGLE};
	/// <summary>
	/// Subsets of WEAPONS by pack; the alternate sits in the standard list beside the weapon it is
	/// built from.
	/// </summary>
	public static Weapon[] WEAPONS_STANDARD = {weapon_DESERTEAGLE, weapon_G36K, weapon_MP5A3, weapon_TMP, weapon_P90, weapon_M870, weapon_Striker, weapon_AWSM, weapon_Vintorez,
		weapon_GOLDENEAGLE};
	public static Weapon[] WEAPONS_ALLIED = {weapon_M1911, weapon_M1891, weapon_M3, weapon_PPSH41, weapon_M1GARAND, weapon_M1918A2, weapon_M1897};
	//Weapons the store and the offers may show, and those this platform may not offer
	public static Weapon[] AVAILABLEWEAPONS = WEAPONS;
	/// <summary>
	/// Empty, so no weapon is withheld.
	/// </summary>
	public static Weapon[] RESTRICTEDWEAPONS = {};

	//Each weapon's current stats as fractions of the MAX values; they start at the base stats
	public static float MAXACCURACY = 100f;
	public static float MAXCAPACITY = 100f;
	public static float MAXDAMAGE = 100f;
	public static float MAXSTABILITY = 100f;
	public static float MAXOPERATIONSPEED = 100f;
	/// <summary>
	/// Reads WEAPONS while the class initialises. Static initializers run in the order written, so
	/// these tables must stay below WEAPONS, or they would find a null array. Example: ACCURACY[7]
	/// starts at the 0.95 given to BaseStats for the weapon at index 7.
	/// </summary>
	public static float[] ACCURACY = BaseStatTable(0);
	public static float[] CAPACITY = BaseStatTable(1);
	public static float[] DAMAGE = BaseStatTable(2);
	public static float[] STABILITY = BaseStatTable(3);
	public static float[] OPERATIONSPEED = BaseStatTable(4);
	/// <summary>
	/// One slot per weaponID, all zero at the start.
	/// </summary>
	public static float[] BIPODSTABILITYBONUS = new float[WEAPONS.Length];
	public static float[] FLASHLIGHTACCURACYBONUS = new float[WEAPONS.Length];

	//Attachments; magazines named NativeMag<n> add n rounds to a weapon's own magazine
	public static Attachment attachment_IronSights = new Attachment("Iron Sights", "IronSights", "The weapon's own sights.", 0, 0, AttachmentType.Native, new AttachmentType[0], 1f);
	public static Attachment attachment_ACOG = new Attachment("ACOG Sight", "ACOG", "A 4x combat sight.", 2500, 25, AttachmentType.Scope, new AttachmentType[0], 4f);
	public static Attachment attachment_Holographic = new Attachment("Holographic Sight", "Holographic", "A red-dot holographic sight.", 2500, 25, AttachmentType.Scope, new AttachmentType[0], 1f);
	public static Attachment attachment_RifleScope = new Attachment("Rifle Scope", "PST_RifleScope", "An 8x precision scope.", 5000, 50, AttachmentType.Scope, new AttachmentType[0], 8f);
	public static Attachment attachment_Launcher = new Attachment("Grenade Launcher", "M203", "An under-barrel grenade launcher.", 8000, 80, AttachmentType.Launcher, new AttachmentType[0], 0f);
	public static Attachment attachment_Flashlight = new Attachment("Flashlight", "Flashlight", "A rail-mounted flashlight.", 1000, 10, AttachmentType.Flashlight, new AttachmentType[0], 0f);
	public static Attachment attachment_TacticalGrip = new Attachment("Tactical Grip", "TacticalGrip", "A foregrip with a built-in light.", 2000, 20, AttachmentType.Grip, new AttachmentType[] {AttachmentType.Flashlight}, 0f);
	public static Attachment attachment_SMGSuppressor = new Attachment("SMG Suppressor", "SMGSuppressor", "A suppressor for submachine guns.", 3000, 30, AttachmentType.Suppressor, new AttachmentType[0], 0f);
	public static Attachment[] ATTACHMENTS = {attachment_IronSights, attachment_ACOG, attachment_Holographic, attachment_RifleScope, attachment_Launcher, attachment_Flashlight, attachment_TacticalGrip, attachment_SMGSuppressor};
	/// <summary>
	/// The same array object as ATTACHMENTS, just as AVAILABLEWEAPONS is WEAPONS. Setting an
	/// element through either name changes both, while assigning a new array to one of them breaks
	/// the link.
	/// </summary>
	public static Attachment[] AVAILABLEATTACHMENTS = ATTACHMENTS;
	/// <summary>
	/// Each NativeMagazine call builds a new item, so the 10-round extensions here and in
	/// NATIVEMAGAZINES556 are separate products, each with its own productID and per-weapon
	/// ownership. These lists are not part of ATTACHMENTS and reach productList on their own.
	/// </summary>
	public static Attachment[] NATIVEMAGAZINES9X19 = {NativeMagazine(5), NativeMagazine(10)};
	public static Attachment[] NATIVEMAGAZINES556 = {NativeMagazine(10), NativeMagazine(20)};
	public static Attachment[] NATIVEMAGAZINESSLUG = {NativeMagazine(2), NativeMagazine(4)};
	//Stocks a weapon lists as compatible (SimGUIFunctions.compatibleStocks); at the end of the
	//product list, so saved ownership keeps its places; priced above the suppressor, as the
	//mechanic's stability list puts the stock last
	public static Attachment attachment_ARStock = new Attachment("Folding Stock", "ARStock", "A side-folding skeleton stock.", 3500, 35, AttachmentType.Stock, new AttachmentType[0], 0f);
	public static Attachment[] STOCKS = {attachment_ARStock};

	//Attribute upgrades come in bundles of levels; a weapon's level in each bundle is kept in
	//ATTRIBUTEUPGRADEOWNERSHIP[weaponID][bundle.indexReference]
	public static AttributeUpgrade attributeUpgrade_Accuracy1 = new AttributeUpgrade("Accuracy Training I", "Accuracy1", "Steadier aim.", 1000, 10, 0, 1, UpgradeType.Accuracy);
	public static AttributeUpgrade attributeUpgrade_Accuracy2 = new AttributeUpgrade("Accuracy Training II", "Accuracy2", "Steadier aim.", 2500, 25, 0, 2, UpgradeType.Accuracy);
	public static AttributeUpgrade attributeUpgrade_Reload1 = new AttributeUpgrade("Reload Training I", "Reload1", "Faster reloads.", 1000, 10, 1, 1, UpgradeType.ReloadSpeed);
	public static AttributeUpgrade attributeUpgrade_Reload2 = new AttributeUpgrade("Reload Training II", "Reload2", "Faster reloads.", 2500, 25, 1, 2, UpgradeType.ReloadSpeed);
	public static AttributeUpgrade attributeUpgrade_FMJ = new AttributeUpgrade("Full Metal Jacket", "FMJ", "Standard ball ammunition.", 1500, 15, 2, 1, UpgradeType.AmmunitionType);
	public static AttributeUpgrade attributeUpgrade_HollowPoint = new AttributeUpgrade("Hollow Point", "HollowPoint", "Expanding ammunition.", 3000, 30, 2, 2, UpgradeType.AmmunitionType);
	public static AttributeUpgrade attributeUpgrade_Mastery1 = new AttributeUpgrade("Weapon Mastery I", "Mastery1", "Mastery of the weapon.", 5000, 50, 3, 1, UpgradeType.Mastery);
	public static AttributeUpgrade attributeUpgrade_Mastery2 = new AttributeUpgrade("Weapon Mastery II", "Mastery2", "Mastery of the weapon.", 10000, 100, 3, 2, UpgradeType.Mastery);
	public static AttributeUpgrade[] upgradeGroup_Ammunition = {attributeUpgrade_FMJ, attributeUpgrade_HollowPoint};
	public static UpgradeBundle upgradeBundle_Accuracy = new UpgradeBundle(0, new AttributeUpgrade[] {attributeUpgrade_Accuracy1, attributeUpgrade_Accuracy2});
	public static UpgradeBundle upgradeBundle_Reload = new UpgradeBundle(1, new AttributeUpgrade[] {attributeUpgrade_Reload1, attributeUpgrade_Reload2});
	public static UpgradeBundle upgradeBundle_Ammuntion = new UpgradeBundle(2, upgradeGroup_Ammunition);
	public static UpgradeBundle upgradeBundle_Mastery = new UpgradeBundle(3, new AttributeUpgrade[] {attributeUpgrade_Mastery1, attributeUpgrade_Mastery2});
	/// <summary>
	/// Its length sets the number of columns in each ATTRIBUTEUPGRADEOWNERSHIP row, and it must
	/// stay above that table, which reads it while initialising.
	/// </summary>
	public static UpgradeBundle[] UPGRADEBUNDLES = {upgradeBundle_Accuracy, upgradeBundle_Reload, upgradeBundle_Ammuntion, upgradeBundle_Mastery};
	/// <summary>
	/// One row per weapon and one zeroed column per bundle, 17 by 4 here. A cell holds the highest
	/// level owned, 0 for none, because GiveItem keeps the maximum.
	/// </summary>
	public static int[][] ATTRIBUTEUPGRADEOWNERSHIP = NewOwnershipTable();

	//The simple upgrade paths of the mechanic's screen; its lists keep this order, so prices rise
	//along each path, and the scope path starts at the top accuracy level's price
	public static StoreItem[] SIMPLEUPGRADE_ESSENTIALPATH = {attributeUpgrade_Accuracy1, attributeUpgrade_Reload1, attributeUpgrade_FMJ};
	public static StoreItem[] SIMPLEUPGRADE_SCOPEPATH = {attachment_Holographic, attachment_ACOG, attachment_RifleScope};
	public static StoreItem[] SIMPLEUPGRADE_STABPATH = {attachment_TacticalGrip, attributeUpgrade_Accuracy2};

	//Camouflages; camo 0 is the factory finish
	public static Camouflage[] CAMOUFLAGESETTINGS = {new Camouflage("Factory Finish", "Camouflage_0", "The weapon as it left the factory.", 0, 0, 0),
		new Camouflage("Woodland", "Camouflage_1", "A woodland pattern.", 2000, 20, 1),
		new Camouflage("Digital", "Digital_Camouflage_1", "A digital pattern.", 3000, 30, 2)};

	//Licences of the packs from 2 up, per pack in the order Pistol, SMG, Shotgun, Assault, Rifle
	public static Licence[][] LICENCES = {
		new Licence[] {new Licence("Allied Pistol Licence", 0, 50, "Allows the Allied pistol ladders.", "AlliedPistolLicence", false, 0),
			new Licence("Allied SMG Licence", 0, 50, "Allows the Allied SMG ladders.", "AlliedSMGLicence", false, 0),
			new Licence("Allied Shotgun Licence", 0, 50, "Allows the Allied shotgun ladders.", "AlliedShotgunLicence", false, 0),
			new Licence("Allied Assault Licence", 0, 50, "Allows the Allied assault ladders.", "AlliedAssaultLicence", false, 0),
			new Licence("Allied Rifle Licence", 0, 50, "Allows the Allied rifle ladders.", "AlliedRifleLicence", false, 0)}
	};

	//Every store item, indexed by its productID (given in this order)
	public static StoreItem[] productList = BuildProductList();

	//The ladders of each pack, indexed by pack and then by ladderNumber
	public static Ladder[][] LADDERS = Ladders.ladders;

	//What each store product identifier gives, in the order of StoreListenerSpawner.skus
	public static TransactionItem[] TRANSACTIONITEMS = {
		new TransactionItem("coinration", 50, 0), new TransactionItem("coinmagazine", 120, 0), new TransactionItem("coincrate", 275, 0),
		new TransactionItem("coinapc", 600, 0), new TransactionItem("coinconvoy", 1400, 0), new TransactionItem("coindrop", 3200, 0),
		new TransactionItem("cashration", 0, 5000), new TransactionItem("cashmagazine", 0, 12000), new TransactionItem("cashcrate", 0, 27500),
		new TransactionItem("cashapc", 0, 60000), new TransactionItem("cashconvoy", 0, 140000), new TransactionItem("cashdrop", 0, 320000)};

	//Summed weapon experience needed to pass each rank (34 ranks), and their titles
	public static int[] RANKINCREMENTS = RankIncrements(34);
	public static RankTitle[] RANKTITLES = {new RankTitle("Recruit"), new RankTitle("Private"), new RankTitle("Private First Class"), new RankTitle("Lance Corporal"),
		new RankTitle("Corporal"), new RankTitle("Sergeant"), new RankTitle("Staff Sergeant"), new RankTitle("Gunnery Sergeant"), new RankTitle("Master Sergeant"),
		new RankTitle("First Sergeant"), new RankTitle("Sergeant Major"), new RankTitle("Warrant Officer"), new RankTitle("Second Lieutenant"),
		new RankTitle("First Lieutenant"), new RankTitle("Captain"), new RankTitle("Major"), new RankTitle("Lieutenant Colonel"), new RankTitle("Colonel"),
		new RankTitle("Brigadier General"), new RankTitle("Major General"), new RankTitle("Lieutenant General"), new RankTitle("General")};

	/// <summary>
	/// Fills the five stats in the order accuracy, capacity, damage, stability, operation speed.
	/// BaseStatTable numbers them 0 to 4 in the same order, and SaveExistingConfig stores them that
	/// way.
	/// </summary>
	private static BaseWeaponStats BaseStats(float accuracy, float capacity, float damage, float stability, float operationSpeed)
	{
		BaseWeaponStats stats = new BaseWeaponStats();
		stats.accuracy = accuracy;
		stats.capacity = capacity;
		stats.damage = damage;
		stats.stability = stability;
		stats.operationSpeed = operationSpeed;
		return stats;
	}

	//One stat of every weapon's base stats, in weaponID order: 0 accuracy, 1 capacity, 2 damage,
	//3 stability, 4 operation speed
	private static float[] BaseStatTable(int stat)
	{
		float[] table = new float[WEAPONS.Length];
		for(int i = 0; i < WEAPONS.Length; i++)
		{
			BaseWeaponStats stats = WEAPONS[i].characteristics.baseWeaponStats;
			// The array puts the five stats in their numbered order, so a stat outside 0 to 4
			// throws IndexOutOfRangeException.
			float[] values = {stats.accuracy, stats.capacity, stats.damage, stats.stability, stats.operationSpeed};
			table[i] = values[stat];
		}
		return table;
	}

	private static Attachment NativeMagazine(int extraRounds)
	{
		// Price and coin price grow with the rounds added. Example: NativeMagazine(10) is named
		// NativeMag10 and costs 500 * 10 = 5000, or 5 * 10 = 50 coins.
		return new Attachment(extraRounds + " Round Extension", "NativeMag" + extraRounds, "A longer magazine for the weapon.", 500 * extraRounds, 5 * extraRounds,
			AttachmentType.Magazine, new AttachmentType[] {AttachmentType.Native}, 0f);
	}

	private static int[][] NewOwnershipTable()
	{
		// Reads WEAPONS and UPGRADEBUNDLES, so it works only once both are initialised.
		// InitNewGameState calls it again to drop every owned level.
		int[][] table = new int[WEAPONS.Length][];
		for(int i = 0; i < table.Length; i++)
			table[i] = new int[UPGRADEBUNDLES.Length];
		return table;
	}

	//Numbers every item, gives the per-weapon items a purchase status for each weapon, and lists
	//them by productID
	private static StoreItem[] BuildProductList()
	{
		// productIDs follow this order: weapons 0 to 16, attachments 17 to 24, the three native
		// magazine pairs 25 to 30, the upgrades bundle by bundle 31 to 38, camouflages 39 to 41,
		// the licences 42 to 46 and the stock 47. Adding an item anywhere but the end shifts every
		// ID after it.
		System.Collections.Generic.List<StoreItem> items = new System.Collections.Generic.List<StoreItem>();
		items.AddRange(WEAPONS);
		items.AddRange(ATTACHMENTS);
		items.AddRange(NATIVEMAGAZINES9X19);
		items.AddRange(NATIVEMAGAZINES556);
		items.AddRange(NATIVEMAGAZINESSLUG);
		foreach(UpgradeBundle bundle in UPGRADEBUNDLES)
			items.AddRange(bundle.upgrades);
		items.AddRange(CAMOUFLAGESETTINGS);
		foreach(Licence[] packLicences in LICENCES)
			items.AddRange(packLicences);
		items.AddRange(STOCKS);
		for(int i = 0; i < items.Count; i++)
		{
			items[i].productID = i;
			// Weapons and licences are owned outright through itemPurchased. Every other item gets
			// one zeroed status slot per weaponID, because it is bought weapon by weapon.
			if(items[i].typeOfItem != TypeOfItem.Weapon && items[i].typeOfItem != TypeOfItem.Licence)
				items[i].itemPurchaseStatus = new int[WEAPONS.Length];
		}
		return items.ToArray();
	}

	//Each rank needs 500 more experience than the one before: 500, 1500, 3000, ...
	private static int[] RankIncrements(int ranks)
	{
		int[] increments = new int[ranks];
		for(int i = 0; i < ranks; i++)
			increments[i] = 250 * (i + 1) * (i + 2);
		return increments;
	}

	//Wait until the menu is free, then show the special offer
	public IEnumerator ShowSpecialOffer(CustomPushData pushData)
	{
		// The message is taken before the wait, so only the pushed text is used.
		string offerMessage = pushData.message;

		// Checks every 2.5 seconds. The game must be in the menu, with no popup open and no login
		// underway; while any of these fails the offer keeps waiting, with no time limit.
		while(!(CURRENTGAMEMODE == GameMode.Menu && !popUpActive && !loginInitialisation))
			yield return new WaitForSeconds(2.5f);

		// A short pause after the menu frees up, before the popup opens.
		yield return new WaitForSeconds(0.25f);

		menuInterface.ShowDialoguePopup(SHOPGIRLNAME, offerMessage, "SPECIAL OFFER", "Press Okay to Exit", false, "OKAY", "", "", "", "shopgirl");
	}

	//Wait until the menu is free, then issue the items of the support ticket once
	public IEnumerator ProcessSupportTicket(CustomPushData pushData)
	{
		if(debugDisplay) Debug.Log(" Support Ticket Received, waiting to issue");

		while(!(CURRENTGAMEMODE == GameMode.Menu && !popUpActive && !loginInitialisation))
			yield return new WaitForSeconds(2.5f);

		if(debugDisplay) Debug.Log(" Processing Suppor Ticket");

		// The ticket's name is a once-only marker. It goes into the player's extraData before
		// anything is paid, so a second push with the same name shows nothing and pays nothing.
		if(!Player.Instance.extraData.ContainsKey(pushData.name))
		{
			Player.Instance.extraData[pushData.name] = 1;
			menuInterface.ShowDialoguePopup(SHOPGIRLNAME, pushData.message, "SUPPORT TICKET PROCESSED", "Okay", false, "OKAY", "", "", "", "shopgirl");

			if(pushData.ids != null)
			{
				foreach(int ticketID in pushData.ids)
				{
					// IDs start at 1: ID 1 gives TRANSACTIONITEMS[0], and the largest valid ID is
					// the array's length, 12. IDs of 0, below 0 or above 12 are skipped silently,
					// and a repeated ID pays out again.
					if(ticketID <= TRANSACTIONITEMS.Length && ticketID >= 1)
					{
						int itemIndex = ticketID - 1;
						if(debugDisplay) Debug.Log(" Ticket processed for " + itemIndex);

						TransactionItem transactionItem = TRANSACTIONITEMS[itemIndex];
						if(transactionItem != null)
							RegisterTransactionItem(transactionItem);
					}
				}
				// Refreshes the tab bar once, after all payouts, and only when the ticket carried
				// IDs.
				menuInterface.UpdateTabBar();
			}
		}
	}

	//The configuration and stats a weapon had before a loan changed them, by weaponID
	private static System.Collections.Generic.Dictionary<int, StorageManager.WeaponConfig> cachedConfigs = new System.Collections.Generic.Dictionary<int, StorageManager.WeaponConfig>();
	/// <summary>
	/// Together with cachedConfigs, holds at most one snapshot per weaponID. A second
	/// SaveExistingConfig for the same weapon overwrites the first, and the entry is dropped once
	/// it is restored.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, float[]> cachedStats = new System.Collections.Generic.Dictionary<int, float[]>();
	//The catalogue's own prices, by productID: price and coin price
	private static int[][] basePrices = BasePrices();

	/// <summary>
	/// Settings load before the player. The object survives scene loads, so coroutines started on
	/// it keep running across scene changes.
	/// </summary>
	public virtual void Awake()
	{
		SELFREFERENCE = this;
		DontDestroyOnLoad(gameObject);
		LoadSettings();
		Player.Load();
	}

	/// <summary>
	/// Writes only the player's options; RENDERQUALITY, VOLUMESOUND and the other statics are not
	/// stored here.
	/// </summary>
	public static void SaveSettings()
	{
		PlayerPrefs.SetInt("Option_LeftHanded", LEFTHANDED ? 1 : 0);
		PlayerPrefs.SetInt("Option_InvertYAxis", INVERTYAXIS ? 1 : 0);
		// Sound options are stored inverted, so 1 means the sound is on: a true AUDIO_DISABLE_SFX
		// is saved as 0.
		PlayerPrefs.SetInt("Option_SFX", AUDIO_DISABLE_SFX ? 0 : 1);
		PlayerPrefs.SetInt("Option_Music", AUDIO_DISABLE_MUSIC ? 0 : 1);
		PlayerPrefs.SetInt("Option_ControlType", (int)CURRENTCONTROLTYPE);
		PlayerPrefs.SetInt("Option_SnipeSlider", SNIPESLIDER ? 1 : 0);
		PlayerPrefs.SetFloat("Option_AccelSensitivity", ACCEL_SENSITIVITY);
		PlayerPrefs.SetFloat("Option_JoystickSensitivity", JOYSTICK_SENSITIVITY);
		PlayerPrefs.SetInt("Option_SimLimitedAmmo", SIMULATOR_LIMITEDAMMO ? 1 : 0);
	}

	//Settings never saved keep their defaults
	public static void LoadSettings()
	{
		LEFTHANDED = PlayerPrefs.GetInt("Option_LeftHanded", LEFTHANDED ? 1 : 0) == 1;
		INVERTYAXIS = PlayerPrefs.GetInt("Option_InvertYAxis", INVERTYAXIS ? 1 : 0) == 1;
		// Reads the inverted value back, so a stored 1 gives false (sound on). When nothing is
		// stored, the default is built from the current flag, so the flag reads back unchanged.
		AUDIO_DISABLE_SFX = PlayerPrefs.GetInt("Option_SFX", AUDIO_DISABLE_SFX ? 0 : 1) == 0;
		AUDIO_DISABLE_MUSIC = PlayerPrefs.GetInt("Option_Music", AUDIO_DISABLE_MUSIC ? 0 : 1) == 0;
		// The stored int is cast without a check, so a number that names no ControlType member is
		// kept as it is.
		CURRENTCONTROLTYPE = (ControlType)PlayerPrefs.GetInt("Option_ControlType", (int)CURRENTCONTROLTYPE);
		SNIPESLIDER = PlayerPrefs.GetInt("Option_SnipeSlider", SNIPESLIDER ? 1 : 0) == 1;
		ACCEL_SENSITIVITY = PlayerPrefs.GetFloat("Option_AccelSensitivity", ACCEL_SENSITIVITY);
		JOYSTICK_SENSITIVITY = PlayerPrefs.GetFloat("Option_JoystickSensitivity", JOYSTICK_SENSITIVITY);
		SIMULATOR_LIMITEDAMMO = PlayerPrefs.GetInt("Option_SimLimitedAmmo", SIMULATOR_LIMITEDAMMO ? 1 : 0) == 1;
	}

	public virtual void Start()
	{
		// GameObject.Find returns null when no object is named UI-Master, and GetComponent then
		// throws. The popups shown by the push coroutines use the menuInterface set here.
		menuInterface = (MenuInterface)GameObject.Find("UI-Master").GetComponent(typeof(MenuInterface));
		Achievements.Load();
	}

	//A push from the backend (its JSON text): a special offer shows its dialogue and a support
	//ticket issues its items, each once the menu is free
	public virtual void PushNotificationReceived(string message)
	{
		// Expects JSON text with a title and a userdata object; the coroutines receive userdata.
		PushNotification push = JsonFx.Json.JsonReader.Deserialize<PushNotification>(message);
		if(debugDisplay) Debug.Log(" Push received: " + push.title);

		// Type names must match exactly, case included. A push of any other type is only logged.
		if(push.userdata.type == "SpecialOffer")
			StartCoroutine(ShowSpecialOffer(push.userdata));
		else if(push.userdata.type == "SupportTicket")
			StartCoroutine(ProcessSupportTicket(push.userdata));
	}

	public static GlobalControl GetInstance()
	{
		// Unity's object test is false both when the field is unset and when its object has been
		// destroyed, so either case starts a new search for the _GlobalControl object.
		if(!SELFREFERENCE)
			SELFREFERENCE = (GlobalControl)GameObject.Find("_GlobalControl").GetComponent(typeof(GlobalControl));
		return SELFREFERENCE;
	}

	public static void DebugShow(string message)
	{
		if(debugDisplay) Debug.Log(message);
	}

	/// <summary>
	/// Throws NullReferenceException while no weapon is active.
	/// </summary>
	public static int GetActiveWeaponID()
	{
		return ACTIVEWEAPON.weaponID;
	}

	public static void SetGameMode(GameMode gameMode)
	{
		DebugShow("Game mode " + CURRENTGAMEMODE + " -> " + gameMode);
		CURRENTGAMEMODE = gameMode;
	}

	public virtual void EquipWeapon(Weapon weapon)
	{
		//The weapon loaded in the showcase is left: its statistics are kept
		GameObject localControl = GameObject.FindWithTag("LocalControl");
		// UpdateWeaponStats runs only when a LocalControl object is in the scene. It runs before
		// ACTIVEWEAPON changes, so it still sees the outgoing weapon.
		if(localControl)
			((SimWeaponManager)localControl.GetComponent(typeof(SimWeaponManager))).UpdateWeaponStats();
		// PREVIOUSWEAPON takes the outgoing weapon, which is null on the first equip; the player's
		// activeWeaponID is kept in step.
		PREVIOUSWEAPON = ACTIVEWEAPON;
		ACTIVEWEAPON = weapon;
		Player.Instance.activeWeaponID = weapon.weaponID;
	}

	//A new player: nothing bought but the starting weapon, no upgrades or saved configurations
	public virtual void InitNewGameState()
	{
		// Weapons and licences lose their purchased flag. Every other item gets a fresh zeroed
		// status array, so no weapon owns any attachment, camouflage, magazine or stock.
		foreach(StoreItem item in productList)
		{
			if(item is Weapon)
				(item as Weapon).itemPurchased = false;
			else if(item is Licence)
				(item as Licence).itemPurchased = false;
			else
				item.itemPurchaseStatus = new int[WEAPONS.Length];
		}
		// The weapon at index 1 becomes the only item owned, and below it becomes the active
		// weapon, with no previous weapon.
		weapon_G36K.itemPurchased = true;
		// The upgrade table and the stored configurations restart as one empty row per weapon;
		// Player.Use then puts a new Player in place.
		ATTRIBUTEUPGRADEOWNERSHIP = NewOwnershipTable();
		StorageManager.weaponConfigs = new StorageManager.WeaponConfig[WEAPONS.Length];
		ACTIVEWEAPON = weapon_G36K;
		PREVIOUSWEAPON = null;
		Player.Use(new Player());
	}

	//After a logout: the session's state goes back to a fresh start and a new game begins
	public static void ResetGlobalControl()
	{
		// Clears the sale weapon, the free weapon, the ladder, the event, the last range result,
		// the pending level-up and the tutorial flags. Other statics, such as the settings and
		// TUTPROGRESS_SIM, keep their values.
		SALEWEAPON = null;
		FREEWEAPON = null;
		CURRENTACTIVELADDER = null;
		CURRENTACTIVEEVENT = null;
		LASTRANGERESULT = null;
		LEVELUPPENDING = false;
		AIMINGTUTORIALON = SHOOTTUTORIALON = ACCURATUTORIAL = CAPATUTORIAL = UPGRADETUT = false;
		BEATABLETUT = UNBEATABLETUT = BUYINGTUTON = EXTRAWEAPONSTUT = FIRSTPAIDRANGETUT = false;
		MARKSMANCOMPTUT = PISTOLCOMPTUT = TUTORIALENDING = false;
		// The loan snapshots are dropped first, so a later ResetLoanedWeaponStats cannot restore
		// the previous player's configuration into the new game.
		ResetCachedUpgrades();
		// Needs the scene instance, which it finds through GetInstance; the game mode is set to
		// Menu last.
		GetInstance().InitNewGameState();
		SetGameMode(GameMode.Menu);
	}

	//Keeps a weapon's configuration and stats so ResetLoanedWeaponStats can put them back
	public static void SaveExistingConfig(Weapon weapon)
	{
		int id = weapon.weaponID;
		// Call this before the loan changes anything. It records the weapon's stored configuration
		// and its five current stat values as they are at this moment.
		cachedConfigs[id] = StorageManager.weaponConfigs[id];
		cachedStats[id] = new float[] {ACCURACY[id], CAPACITY[id], DAMAGE[id], STABILITY[id], OPERATIONSPEED[id]};
	}

	public static void ResetLoanedWeaponStats(int weaponID)
	{
		// With no snapshot for this weapon the call changes nothing, so a second call, or a call
		// for a weapon that was never saved, has no effect.
		if(!cachedStats.ContainsKey(weaponID))
			return;
		StorageManager.weaponConfigs[weaponID] = cachedConfigs[weaponID];
		float[] stats = cachedStats[weaponID];
		ACCURACY[weaponID] = stats[0];
		CAPACITY[weaponID] = stats[1];
		DAMAGE[weaponID] = stats[2];
		STABILITY[weaponID] = stats[3];
		OPERATIONSPEED[weaponID] = stats[4];
		cachedConfigs.Remove(weaponID);
		cachedStats.Remove(weaponID);
	}

	public static void ResetCachedUpgrades()
	{
		cachedConfigs.Clear();
		cachedStats.Clear();
	}

	//The saved configuration of every weapon, for the save data
	public virtual StorageManager.WeaponConfig[] CollectWeaponConfigs()
	{
		return StorageManager.weaponConfigs;
	}

	//Buys the item for the weapon (a weapon or a licence for the player) in the currency: coins
	//at its coin price, prize money (or the sale's prize money) at its price. With too little of
	//that currency nothing changes and the answer is false; otherwise the price is taken, the
	//item is the player's and the player is saved
	public static bool PurchaseItem(StoreItem item, CurrencyType currency, int weaponID)
	{
		// The balance is checked before it is touched, so a refused purchase leaves both
		// currencies as they were. Example: with 30 coins and a coin price of 25, 5 coins remain;
		// a price of 0 always succeeds. Any currency other than Coins pays with prize money.
		if(currency == CurrencyType.Coins)
		{
			if(Player.CoinsOwned < item.coinPriceOfItem)
				return false;
			Player.CoinsOwned -= item.coinPriceOfItem;
		}
		else
		{
			if(Player.PrizeMoneyOwned < item.priceOfItem)
				return false;
			Player.PrizeMoneyOwned -= item.priceOfItem;
		}
		// weaponID matters only for per-weapon items; weapons and licences ignore it.
		GiveItem(item, weaponID);
		// Saves once per purchase, after the item has been granted.
		Player.Save();
		DebugShow("Bought " + item.shortNameOfItem + " with " + currency);
		return true;
	}

	//Makes the item the player's: a weapon or licence outright, an upgrade level for the weapon's
	//bundle, anything else for the weapon
	public static void GiveItem(StoreItem item, int weaponID)
	{
		// Charges nothing. Any item that is not a weapon, licence or attribute upgrade is marked 1
		// in its slot for weaponID, which needs the status array given by BuildProductList or
		// InitNewGameState.
		if(item is Weapon)
			(item as Weapon).itemPurchased = true;
		else if(item is Licence)
			(item as Licence).itemPurchased = true;
		else if(item is AttributeUpgrade)
		{
			AttributeUpgrade upgrade = item as AttributeUpgrade;
			// Keeps the higher level, so ownership never goes down: granting level 1 to a weapon
			// that holds level 2 of the bundle leaves 2. CheckOwnership then treats every level up
			// to the stored one as owned.
			ATTRIBUTEUPGRADEOWNERSHIP[weaponID][upgrade.bundleID] = Mathf.Max(ATTRIBUTEUPGRADEOWNERSHIP[weaponID][upgrade.bundleID], upgrade.upgradeLevel);
		}
		else
			item.itemPurchaseStatus[weaponID] = 1;
	}

	//A purchase or support ticket: its coins and prize money are paid out and saved
	public virtual void RegisterTransactionItem(TransactionItem transactionItem)
	{
		// Adds both amounts, either of which may be 0, and saves at once. Every call pays in full,
		// with no check against repeats.
		Player.CoinsOwned += transactionItem.coins;
		Player.PrizeMoneyOwned += transactionItem.prizeMoney;
		DebugShow("Registered " + transactionItem.productIdentifier + ": " + transactionItem.coins + " coins, " + transactionItem.prizeMoney + " prize money");
		Player.Save();
	}

	//Shotgun shells are the red ones; pistols eject short cases and everything else rifle brass
	public static string GetShellToUse(EjectionProperty ejectionProperty)
	{
		// Only the shared ejection_Shotgun and ejection_Pistol objects are matched; ejection_Rifle
		// and any other property get rifle cases.
		if(ejectionProperty == ejection_Shotgun)
			return "Shell_12G_RED";
		if(ejectionProperty == ejection_Pistol)
			return "Shell_Pistol";
		return "Shell_Rifle";
	}

	//Counts the frames of five seconds; a device that draws fewer than 20 a second drops a render
	//quality level, which the next QualityCheck applies
	public static IEnumerator MonitorFrameRate()
	{
		// Counts one frame per yield and measures real time, so a paused or slowed time scale does
		// not stretch the five-second window.
		int frames = 0;
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - start < 5f)
		{
			frames++;
			yield return null;
		}
		// Example: 80 frames over 5 seconds is 16 per second, below 20, so RENDERQUALITY falls
		// from 3 to 2. One run drops at most one level and never goes below 1.
		float frameRate = frames / (Time.realtimeSinceStartup - start);
		DebugShow("Frame rate " + frameRate);
		if(frameRate < 20f && RENDERQUALITY > 1)
			RENDERQUALITY--;
	}

	//Upgrade prices: an item costs the difference from the item of its group the weapon owns
	//already, and the Reset methods give back the catalogue's prices
	public virtual void ResetAmmoPrices()
	{
		ResetPrices(upgradeGroup_Ammunition);
	}

	public virtual void ResetNativeMagazinePrices()
	{
		ResetPrices(NATIVEMAGAZINES9X19);
		ResetPrices(NATIVEMAGAZINES556);
		ResetPrices(NATIVEMAGAZINESSLUG);
	}

	/// <summary>
	/// Covers every bundle except ammunition, whose prices ResetAmmoPrices restores.
	/// </summary>
	public virtual void ResetTrainingPrices()
	{
		foreach(UpgradeBundle bundle in UPGRADEBUNDLES)
			if(bundle != upgradeBundle_Ammuntion)
				ResetPrices(bundle.upgrades);
	}

	/// <summary>
	/// Takes the owned ammunition level directly, 0 for none. The discount is written to the shared
	/// upgrade objects, so the prices shown fit whichever weapon was recalculated last.
	/// </summary>
	public virtual void RecalculateAmmoPrices(int ownedAmmoLevel)
	{
		DiscountPrices(upgradeGroup_Ammunition, ownedAmmoLevel);
	}

	public virtual void RecalculateTrainingPrices(int weaponID)
	{
		// Each bundle's prices follow this weapon's owned level in that bundle. Example: holding
		// level 1 of the accuracy bundle makes level 2 cost 2500 - 1000 = 1500, or 25 - 10 = 15
		// coins.
		foreach(UpgradeBundle bundle in UPGRADEBUNDLES)
			if(bundle != upgradeBundle_Ammuntion)
				DiscountPrices(bundle.upgrades, ATTRIBUTEUPGRADEOWNERSHIP[weaponID][bundle.indexReference]);
	}

	public virtual void RecalculateNativeMagazinePrices(Attachment[] nativeMagazines, int weaponID)
	{
		int ownedLevel = 0;
		// The owned level is one past the highest magazine owned, even if a lower one is not
		// owned: owning only the second of two gives 2, so neither magazine is discounted.
		for(int i = 0; i < nativeMagazines.Length; i++)
			if(nativeMagazines[i].itemPurchaseStatus[weaponID] > 0)
				ownedLevel = i + 1;
		DiscountPrices(nativeMagazines, ownedLevel);
	}

	private static void ResetPrices(StoreItem[] items)
	{
		foreach(StoreItem item in items)
		{
			// Relies on productID indexing basePrices, which holds for every item in productList.
			item.priceOfItem = basePrices[item.productID][0];
			item.coinPriceOfItem = basePrices[item.productID][1];
		}
	}

	//Items are in level order; ownedLevel counts the items owned (0 for none)
	private static void DiscountPrices(StoreItem[] items, int ownedLevel)
	{
		// Prices start again from the catalogue on every call, so repeated calls never stack
		// discounts, and items at or below the owned level keep their full price.
		ResetPrices(items);
		// A level of 0, or one past the end of the list, leaves catalogue prices on every item.
		if(ownedLevel < 1 || ownedLevel > items.Length)
			return;
		// Example: with level 1 owned in the ammunition group, the first item's 1500 and 15 come
		// off the next one, so the second item costs 1500, or 15 coins.
		int[] owned = basePrices[items[ownedLevel - 1].productID];
		for(int i = ownedLevel; i < items.Length; i++)
		{
			// Clamped at 0, so an item cheaper than the owned one becomes free rather than
			// negative.
			items[i].priceOfItem = Mathf.Max(0, items[i].priceOfItem - owned[0]);
			items[i].coinPriceOfItem = Mathf.Max(0, items[i].coinPriceOfItem - owned[1]);
		}
	}

	/// <summary>
	/// Runs while the class initialises, after productList exists and before any discount can
	/// change a price. Every Reset and Discount call starts from this record.
	/// </summary>
	private static int[][] BasePrices()
	{
		int[][] prices = new int[productList.Length][];
		for(int i = 0; i < productList.Length; i++)
			prices[i] = new int[] {productList[i].priceOfItem, productList[i].coinPriceOfItem};
		return prices;
	}
}
