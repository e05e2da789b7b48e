using UnityEngine;

/// <summary>
/// The title of a rank, as the level-up popup shows it.
/// </summary>
[System.Serializable]
public class RankTitle {
	public string longName;

	public RankTitle (string longName) {
		this.longName = longName;
	}
}
