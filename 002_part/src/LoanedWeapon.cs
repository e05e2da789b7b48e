/*
 * Holds static tables of loaned weapons and their attachment configs, grouped by ladder pack, and
 * tracks which loaned weapon is active. InitLoanedWeapons picks the weapon by ladder name. For
 * Daily ladders it uses a seeded random index and then a random sight. EquipLoanedWeapon swaps it
 * into GlobalControl.ACTIVEWEAPON and remembers the weapon it replaced. ResetLoanedWeapon restores
 * that weapon. All state is static, so every instance and scene sees the same selection.
 */
using UnityEngine;

public class LoanedWeapon : MonoBehaviour
{
	[System.NonSerialized]
	public static bool loanedWeaponInit;
	[System.NonSerialized]
	public static bool isUsingLoanedWeapon;

	/// <summary>
	/// Static fields initialize in textual order, so this must stay above the config tables that
	/// read it.
	/// </summary>
	[System.NonSerialized]
	private static string[] emptyStringArray = new string[0];
	/// <summary>
	/// Entry i here pairs with entry i of defaultLoanedWeapons, so both arrays must keep the same
	/// order and length (eight).
	/// </summary>
	[System.NonSerialized]
	private static StorageManager.WeaponConfig[] defaultLoanedWeaponConfigs = new StorageManager.WeaponConfig[] {
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"A_Stock", "A_Barrel", "Z_Magazine", "A_PRail_Up", "A_PRail_Down"}, new string[] {"", "", "", "PST_RifleScope", ""}, emptyStringArray, emptyStringArray, emptyStringArray, emptyStringArray, "!A_AWSM_STOCK", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //AWSM
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"A_Stock", "A_Barrel", "Z_Magazine", "A_UPRail1Up_1Scope"}, new string[4], new string[] {"MP5Mount", ""}, new string[] {"Up_1Scope", "Up_2Grip"}, emptyStringArray, emptyStringArray, "A_MP5A3_STOCK", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //MP5A3
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"A_Stock", "A_Barrel", "Z_Magazine", "A_PRail_Up"}, new string[4], new string[2], new string[] {"Up_1RSide", "Up_2LSide"}, emptyStringArray, emptyStringArray, "", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //TMP
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"A_Stock", "A_Barrel", "Z_Magazine", "A_PRail_Up", "A_PRail_Down"}, new string[5], new string[2], new string[] {"Up_1RSide", "Up_2LSide"}, emptyStringArray, emptyStringArray, "!A_G36K_STOCK", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //G36K
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"", "A_Barrel", "Z_Magazine", "A_PRail_Up", "A_PRail_Left", "A_PRail_Right"}, new string[6], emptyStringArray, emptyStringArray, emptyStringArray, emptyStringArray, "", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //P90
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"A_Stock", "A_Barrel", "Z_Magazine", "A_PRail_Up"}, new string[] {"", "", "XMagCompact", ""}, new string[2], new string[] {"Up_1RSide", "Up_2LSide", "Up_3RSide"}, emptyStringArray, emptyStringArray, "A_M870_STOCK", "", "",
		1.0f, 2.0f, 1.0f, 1.0f, 0.0f, 1.0f), //M870
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"A_Stock", "A_Barrel", "Z_Magazine", "A_PRail_Up"}, new string[4], new string[3], new string[] {"Up_1Grip", "Up_2RSide", "Up_3LSide"}, emptyStringArray, emptyStringArray, "A_Striker_Stock", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f), //Striker
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"", "", "Z_Magazine", "A_UPRail1Up_1WarsawScope"}, new string[] {"", "", "NativeMag4", ""}, new string[] {"PSO1", "", "", ""}, new string[] {"Up_1WarsawScope", "Up_2Grip", "Up_3RSide", "Up_4LSide"}, emptyStringArray, emptyStringArray, "", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //Vintorez
	};

	/// <summary>
	/// Parallel to alliedLoanedWeapons, entry for entry (six each).
	/// </summary>
	[System.NonSerialized]
	private static StorageManager.WeaponConfig[] alliedLoanedWeaponConfigs = new StorageManager.WeaponConfig[] {
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"", "A_Barrel", "Z_Magazine", "A_UPRail1Up_1Scope"}, new string[] {"", "", "", "PST_RifleScope"}, new string[] {"SideGarand", "", ""}, new string[] {"Up_1Scope", "Up_2Grip", "Up_3RSide"}, emptyStringArray, emptyStringArray, "", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //M1891
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"A_Stock", "A_Barrel", "Z_Magazine", "A_UPRail1Up_Scope"}, new string[4], new string[] {"MP5Mount"}, new string[] {"Up_Scope"}, emptyStringArray, emptyStringArray, "A_M3_STOCK", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //M3
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"", "A_Barrel", "Z_Magazine", "A_UPRail1Up_1Scope"}, new string[4], new string[] {"SideGarand", "", ""}, new string[] {"Up_1Scope", "Up_2RSide", "Up_3Grip"}, emptyStringArray, emptyStringArray, "", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //PPSH41
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"", "A_Barrel", "", "A_UPRail1Up_1Scope"}, new string[4], new string[] {"SideGarand", ""}, new string[] {"Up_1Scope", "Up_2Grip"}, emptyStringArray, emptyStringArray, "", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //M1GARAND
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"", "A_Barrel", "Z_Magazine", "A_UPRail1Up_1Scope"}, new string[4], new string[] {"MP5Mount", "", "", ""}, new string[] {"Up_1Scope", "Up_2Grip", "Up_3RSide", "Up_4LSide"}, emptyStringArray, new string[] {"A_M1918A2_Bipod"}, "", "", "",
		1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f), //M1918A2
	new StorageManager.WeaponConfig(false, GlobalControl.VERSIONREFERENCE, 	new string[] {"", "A_Barrel", "Z_Magazine", "A_UPRail1Up_1Scope"}, new string[4], new string[] {"MP5Mount", "", "", ""}, new string[] {"Up_1Scope", "Up_2RSide", "Up_4RSide"}, emptyStringArray, emptyStringArray, "", "", "",
		1.0f, 2.0f, 1.0f, 1.0f, 0.0f, 1.0f), //M1897
	};

	/// <summary>
	/// Indexed by ladder pack. Packs 0 and 1 share the same array object, so a config edit made
	/// through one pack also shows through the other.
	/// </summary>
	[System.NonSerialized]
	private static StorageManager.WeaponConfig[][] loanedWeaponConfigs = new StorageManager.WeaponConfig[][] {
		defaultLoanedWeaponConfigs,
		defaultLoanedWeaponConfigs,
		alliedLoanedWeaponConfigs,
	};

	/// <summary>
	/// The array stores whatever the GlobalControl fields reference when this class is first
	/// initialized. Reassigning those fields later does not update these entries.
	/// </summary>
	[System.NonSerialized]
	private static Weapon[] defaultLoanedWeapons = new Weapon[] {
		GlobalControl.weapon_AWSM,
		GlobalControl.weapon_MP5A3, 
		GlobalControl.weapon_TMP,
		GlobalControl.weapon_G36K,
		GlobalControl.weapon_P90,
		GlobalControl.weapon_M870,
		GlobalControl.weapon_Striker,
		GlobalControl.weapon_Vintorez,
	};
	[System.NonSerialized]
	private static Weapon[] alliedLoanedWeapons = new Weapon[] {
		GlobalControl.weapon_M1891,
		GlobalControl.weapon_M3, 
		GlobalControl.weapon_PPSH41,
		GlobalControl.weapon_M1GARAND,
		GlobalControl.weapon_M1918A2,
		GlobalControl.weapon_M1897,
	};

	/// <summary>
	/// Must stay above randomLoanedWeapons, whose length is taken from this array during static
	/// initialization.
	/// </summary>
	[System.NonSerialized]
	private static Weapon[][] loanedWeapons = new Weapon[][] {
		defaultLoanedWeapons,
		defaultLoanedWeapons,
		alliedLoanedWeapons,
	};

	[System.NonSerialized]
	private static string[] loanedSights = new string[] {"ACOG", "Holographic", "AimReflex", "RailwayRDS", "ViperRDS", "HoloCompact", "RedCompact", "RDS3x", "RDS15x", "2xHuntingRDS", "5xTactical", "CompactVariable", "4xSpecter", "AimRangefinder", "MiniRDS", "RifleSights"};

	/// <summary>
	/// Null until SetLoanedWeapon runs or a Challenge ladder assigns it.
	/// </summary>
	[System.NonSerialized]
	private static Weapon loanedWeapon;
	/// <summary>
	/// Index into the current pack's lists. GetLoanedConfig reuses it, so it must be valid for
	/// whatever pack is passed there.
	/// </summary>
	[System.NonSerialized]
	private static int loanedWeaponPos;
	/// <summary>
	/// One stored random index per pack (three slots). A slot stays 0 until RandomizeLoanedWeapons
	/// runs for that pack.
	/// </summary>
	[System.NonSerialized]
	private static int[] randomLoanedWeapons = new int[loanedWeapons.Length];
	
	/// <summary>
	/// No bounds check, so an index past the pack's list throws IndexOutOfRangeException.
	/// </summary>
	public static void SetLoanedWeapon(int newLoanedWeapon, int pack) {
		loanedWeaponPos = newLoanedWeapon;
		loanedWeapon = loanedWeapons[pack][newLoanedWeapon];
	}
	
	public static Weapon GetLoanedWeapon() {
		if (loanedWeapon == null) {
			return null;
		}
		return loanedWeapon;
	}
	
	/// <summary>
	/// The caller must pass the same pack used in SetLoanedWeapon. For example, a position of 7 set
	/// with pack 0 throws here with pack 2, because the allied list has only six entries.
	/// </summary>
	public static StorageManager.WeaponConfig GetLoanedConfig(int pack) {	
		return loanedWeaponConfigs[pack][loanedWeaponPos];
	}

	public static int GetLoanedWeaponPos () {
		return loanedWeaponPos;
	}

	/// <summary>
	/// Position 0 is skipped, so the fixed Marksman weapon keeps its configured sight.
	/// </summary>
	public static void RandomizeLoanedConfig (int pack) {		//Randomly sets the secret rail attachment if available
		if (loanedWeapon != null && loanedWeaponPos != 0) {
			// The max is exclusive, so this picks 0 to 15, covering all sixteen loanedSights
			// entries.
			int randomizedAttachment = Random.Range(0, loanedSights.Length);
			// The new sight is written into the shared static array and stays there until
			// overwritten, for every caller of GetLoanedConfig.
			loanedWeaponConfigs[pack][loanedWeaponPos].railAttachmentNames[3] = loanedSights[randomizedAttachment];
		}
	}

	public static void RandomizeLoanedWeapons(int day, int pack) {	//Seeds the RNG so the weapons are randomized but the same for each player
		// This reseeds Unity's shared generator, so Random calls made afterwards elsewhere also
		// follow from this seed.
		Random.seed = day + loanedWeapons[pack].Length; 
		// The exclusive max yields 1 to Length-1, never 0. For example, on day 5 with pack 0
		// (eight weapons) the seed is 13, and the result falls in 1 to 7.
		randomLoanedWeapons[pack] = Random.Range(1, loanedWeapons[pack].Length);
	}
	
	/// <summary>
	/// The order matters: the current weapon is stored before ACTIVEWEAPON is overwritten, or the
	/// weapon to restore would be lost.
	/// </summary>
	public static void EquipLoanedWeapon() {
		SetPreviousWeapon(GlobalControl.ACTIVEWEAPON);
		GlobalControl.ACTIVEWEAPON = GetLoanedWeapon();
		GlobalControl.SaveExistingConfig(GlobalControl.ACTIVEWEAPON);
	}
	
	/// <summary>
	/// Must run while the loaned weapon is still active, because its weaponID is read before
	/// ACTIVEWEAPON is swapped back. If EquipLoanedWeapon was never called, ACTIVEWEAPON becomes
	/// null.
	/// </summary>
	public static void ResetLoanedWeapon() {
		GlobalControl.ResetLoanedWeaponStats(GlobalControl.ACTIVEWEAPON.weaponID);
		GlobalControl.ACTIVEWEAPON = GetPreviousWeapon();
		isUsingLoanedWeapon = false;
	}

	[System.NonSerialized]
	private static Weapon previousWeapon;
	public static void SetPreviousWeapon(Weapon newPreviousWeapon) {
		previousWeapon = newPreviousWeapon;
	}
	public static Weapon GetPreviousWeapon() {
		if (previousWeapon == null) {
			return null;
		}
		return previousWeapon;
	}

	/// <summary>
	/// Set by callers ahead of InitLoanedWeapons, which reads it in the Challenge case.
	/// </summary>
	[System.NonSerialized]
	private static Weapon challengeLoanedWeapon;
	public static void SetChallengeLoanedWeapon(Weapon newChallengeLoanedWeapon) {
		challengeLoanedWeapon = newChallengeLoanedWeapon;
	}
	public static Weapon GetChallengeLoanedWeapon() {
		if (challengeLoanedWeapon == null) {
			return null;
		}
		return challengeLoanedWeapon;
	}

	/// <summary>
	/// Ladder names not listed below only set isUsingLoanedWeapon and leave the current loaned
	/// weapon unchanged.
	/// </summary>
	public static void InitLoanedWeapons(string ladderName, int ladderPack) {
		isUsingLoanedWeapon = true;
		switch (ladderName) {
			case "Marksman":
				SetLoanedWeapon(0, ladderPack);									//Always equip AWSM in V1 and Monster Ladders, and M1891 in Allied Ladder
				break;
			case "Daily":
				// RandomizeLoanedWeapons must already have run for this pack. Otherwise the slot
				// is 0, which selects the Marksman weapon and also makes RandomizeLoanedConfig
				// skip the sight.
				SetLoanedWeapon(randomLoanedWeapons[ladderPack], ladderPack);	//Equip randomized weapon in Daily Ladders
				RandomizeLoanedConfig(ladderPack);								//Randomized the weapon attachment
				break;
			case "Challenge":
				isUsingLoanedWeapon = false;									//Don't save weapon if in Challenge Ladder
				// loanedWeaponPos is not updated here, so GetLoanedConfig still returns the config
				// for the previously set position.
				loanedWeapon = GetChallengeLoanedWeapon();						//Use previous weapon in Challenge Ladders 
				break;
		}
	}
}
