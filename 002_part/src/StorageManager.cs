using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Keeps the weapons' saved configurations and statistics, the last range results and downloaded
/// challenges. It sits on the _GlobalControl object.
/// </summary>
[Serializable]
public class StorageManager : MonoBehaviour {
	[NonSerialized]
	public static StorageManager Instance;
	//The saved configuration of each weapon, by weaponID (null until one is saved)
	[NonSerialized]
	public static WeaponConfig[] weaponConfigs = new WeaponConfig[GlobalControl.WEAPONS.Length];

	public WeaponStatistics weaponStatistics = new WeaponStatistics();
	public ChallengeData downloadedChallenge = new ChallengeData();
	public PlaybackInstance playbackStorage;

	/// <summary>
	/// How a weapon is built: the rails and what sits on them, the upgrade points and their
	/// mounts, the parts shown, the stock, magazine and skin, and the stat modifiers.
	/// </summary>
	[Serializable]
	public class WeaponConfig {
		public bool isCustomised;
		public string versionReference;
		public string[] railNames;
		public string[] railAttachmentNames;
		public string[] upgradeAttachmentNames;
		public string[] upgradePointNames;
		public string[] camouflageNames;
		public string[] extraPartNames;
		public string stockName;
		public string magazineName;
		public string skinName;
		public float[] modifiers;

		public WeaponConfig(bool isCustomised, string versionReference, string[] railNames, string[] railAttachmentNames, string[] upgradeAttachmentNames,
			string[] upgradePointNames, string[] camouflageNames, string[] extraPartNames, string stockName, string magazineName, string skinName,
			float accuracy, float capacity, float damage, float stability, float operationSpeed, float reloadSpeed) {
			this.isCustomised = isCustomised;
			this.versionReference = versionReference;
			this.railNames = railNames;
			this.railAttachmentNames = railAttachmentNames;
			this.upgradeAttachmentNames = upgradeAttachmentNames;
			this.upgradePointNames = upgradePointNames;
			this.camouflageNames = camouflageNames;
			this.extraPartNames = extraPartNames;
			this.stockName = stockName;
			this.magazineName = magazineName;
			this.skinName = skinName;
			this.modifiers = new float[] {accuracy, capacity, damage, stability, operationSpeed, reloadSpeed};
		}
	}

	/// <summary>
	/// The outcome of one range run.
	/// </summary>
	[Serializable]
	public class RangeResult {
		public int Score;
		public int topScore;
		public int scorePercent;
		public string scoreResult;
		public float Time;
		public int LongestStreak;
		public float AccuracyPercentage;
		public int BonusPoints;
		public int bullseyes;
		public int perfectReloads;
		public int totalReloads;
	}

	/// <summary>
	/// The shots, reloads and time spent with each weapon, by weaponID.
	/// </summary>
	[Serializable]
	public class WeaponStatistics {
		public WeaponStatistic[] storedWeaponStatistics = NewStatistics();

		private static WeaponStatistic[] NewStatistics() {
			WeaponStatistic[] statistics = new WeaponStatistic[GlobalControl.WEAPONS.Length];
			for(int i = 0; i < statistics.Length; i++)
				statistics[i] = new WeaponStatistic();
			return statistics;
		}
	}

	[Serializable]
	public class WeaponStatistic {
		public int bulletsFired;
		public int timesReloaded;
		public int timeSpent;
		public int attachmentsOwned;
		public int skinsOwned;
	}

	/// <summary>
	/// A challenge fetched from the server: who set it, their result and the replay of their run.
	/// </summary>
	[Serializable]
	public class ChallengeData {
		public string UserName;
		// The challenge and the player's own record of it on the server (ucid), the event played
		// (its pack, ladder and place in the ladder) and the weapon it was played with
		public int challengeID;
		public int ucid;
		public int ladderPack;
		public int ladderNumber;
		public int eventIndex;
		public int weaponID;
		public RangeResult result;
		public PlaybackInstance playback;
	}

	public virtual void Awake() {
		Instance = this;
		// The statistics saveStats kept, for as many weapons as the catalogue has
		if(PlayerPrefs.HasKey("WeaponStatistics")) {
			using(MemoryStream stream = new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString("WeaponStatistics")))) {
				WeaponStatistics saved = (WeaponStatistics)new BinaryFormatter().Deserialize(stream);
				Array.Copy(saved.storedWeaponStatistics, weaponStatistics.storedWeaponStatistics, Math.Min(saved.storedWeaponStatistics.Length, weaponStatistics.storedWeaponStatistics.Length));
			}
		}
	}

	// Keeps the weapons' statistics in the prefs under key
	public virtual void saveStats(string key) {
		using(MemoryStream stream = new MemoryStream()) {
			new BinaryFormatter().Serialize(stream, weaponStatistics);
			PlayerPrefs.SetString(key, Convert.ToBase64String(stream.ToArray()));
		}
		PlayerPrefs.Save();
	}

	// Keeps the weapons' configurations (the active one's is key) with the saved player
	public static void saveConfig(string key) {
		GlobalControl.DebugShow("Saving " + key);
		Player.Save();
	}
}
