using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The player's record. Instance is the loaded player; the balances and ladder progress are
/// statics that Save copies into the record, and the store's ownership is copied with them. The
/// record is kept as a SaveDataBundle's bytes in PlayerPrefs under SAVEKEY.
/// </summary>
[Serializable]
public class Player {
	public const string SAVEKEY = "PlayerSaveData";

	[NonSerialized]
	public static Player Instance;

	[NonSerialized]
	public static int PrizeMoneyOwned;
	[NonSerialized]
	public static int CoinsOwned;
	[NonSerialized]
	public static int AmmunitionTokens;
	[NonSerialized]
	public static int[][] LadderProgress;
	[NonSerialized]
	public static EventHighScore[][][] LadderEventScores;

	public Hashtable extraData = new Hashtable();
	public int[] weaponExperience;
	public int previousRank;
	public int tutorialStage;
	public int prizeMoneyEarned;
	public int Score;
	public int activeWeaponID;

	//The statics and the store's ownership as they were saved
	public int prizeMoneyOwned;
	public int coinsOwned;
	public int ammunitionTokens;
	public int[][] ladderProgress;
	public EventHighScore[][][] ladderEventScores;
	public bool[] itemsPurchased;
	public int[][] itemPurchaseStatus;
	public int[][] attributeUpgradeOwnership;

	/// <summary>
	/// A new player: no experience, an empty score table for every ladder event, full ammunition.
	/// </summary>
	public Player() {
		weaponExperience = new int[GlobalControl.WEAPONS.Length];
		ladderProgress = new int[GlobalControl.LADDERS.Length][];
		ladderEventScores = new EventHighScore[GlobalControl.LADDERS.Length][][];
		for(int pack = 0; pack < GlobalControl.LADDERS.Length; pack++)
		{
			ladderProgress[pack] = new int[GlobalControl.LADDERS[pack].Length];
			ladderEventScores[pack] = new EventHighScore[GlobalControl.LADDERS[pack].Length][];
			for(int ladder = 0; ladder < GlobalControl.LADDERS[pack].Length; ladder++)
			{
				ladderEventScores[pack][ladder] = new EventHighScore[GlobalControl.LADDERS[pack][ladder].ladderEvents.Length];
				for(int e = 0; e < ladderEventScores[pack][ladder].Length; e++)
					ladderEventScores[pack][ladder][e] = new EventHighScore();
			}
		}
		ammunitionTokens = 10;
	}

	/// <summary>
	/// An earned achievement: its id, the score it was earned with and when.
	/// </summary>
	[Serializable]
	public class AchievementData {
		public int uniqueId;
		public int scoreAmount;
		public string earnedDate;

		public AchievementData(int uniqueId, int scoreAmount, string earnedDate) {
			this.uniqueId = uniqueId;
			this.scoreAmount = scoreAmount;
			this.earnedDate = earnedDate;
		}
	}

	//Experience won in a range counts toward the player's rank score
	public virtual void UpdatePlayerProgress(int experience) {
		Score += experience;
	}

	public static void Save() {
		Instance.prizeMoneyOwned = PrizeMoneyOwned;
		Instance.coinsOwned = CoinsOwned;
		Instance.ammunitionTokens = AmmunitionTokens;
		Instance.ladderProgress = LadderProgress;
		Instance.ladderEventScores = LadderEventScores;
		Instance.itemsPurchased = new bool[GlobalControl.productList.Length];
		Instance.itemPurchaseStatus = new int[GlobalControl.productList.Length][];
		for(int i = 0; i < GlobalControl.productList.Length; i++)
		{
			StoreItem item = GlobalControl.productList[i];
			Instance.itemsPurchased[i] = (item is Weapon && (item as Weapon).itemPurchased) || (item is Licence && (item as Licence).itemPurchased);
			Instance.itemPurchaseStatus[i] = item.itemPurchaseStatus;
		}
		Instance.attributeUpgradeOwnership = GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP;
		if(GlobalControl.ACTIVEWEAPON != null)
			Instance.activeWeaponID = GlobalControl.ACTIVEWEAPON.weaponID;

		SaveDataBundle bundle = new SaveDataBundle();
		bundle.RegenerateSaveData();
		PlayerPrefs.SetString(SAVEKEY, Convert.ToBase64String(SaveDataBundle.ToByteArray(bundle)));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Loads the saved player and puts its balances, progress and ownership back in place; with
	/// nothing saved (or a save that can't be read) a new game starts.
	/// </summary>
	public static void Load() {
		SaveDataBundle bundle = null;
		if(PlayerPrefs.HasKey(SAVEKEY))
			bundle = SaveDataBundle.FromByteArray(Convert.FromBase64String(PlayerPrefs.GetString(SAVEKEY)));
		if(bundle == null || bundle.player == null)
		{
			GlobalControl.GetInstance().InitNewGameState();
			return;
		}

		Use(bundle.player);
		for(int i = 0; i < GlobalControl.productList.Length && i < Instance.itemsPurchased.Length; i++)
		{
			StoreItem item = GlobalControl.productList[i];
			if(item is Weapon)
				(item as Weapon).itemPurchased = Instance.itemsPurchased[i];
			else if(item is Licence)
				(item as Licence).itemPurchased = Instance.itemsPurchased[i];
			else
				item.itemPurchaseStatus = Instance.itemPurchaseStatus[i];
		}
		GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP = Instance.attributeUpgradeOwnership;
		GlobalControl.ACTIVEWEAPON = GlobalControl.WEAPONS[Instance.activeWeaponID];
		if(bundle.weaponConfigurations != null)
			StorageManager.weaponConfigs = bundle.weaponConfigurations;
	}

	/// <summary>
	/// Makes this record the loaded player and its saved balances and progress the current ones.
	/// </summary>
	public static void Use(Player player) {
		Instance = player;
		PrizeMoneyOwned = player.prizeMoneyOwned;
		CoinsOwned = player.coinsOwned;
		AmmunitionTokens = player.ammunitionTokens;
		LadderProgress = player.ladderProgress;
		LadderEventScores = player.ladderEventScores;
	}

	/// <summary>
	/// Forgets the saved player; GlobalControl.InitNewGameState then starts a new one.
	/// </summary>
	public static void Delete() {
		PlayerPrefs.DeleteKey(SAVEKEY);
	}
}
