using UnityEngine;

/// <summary>
/// Which weapons an offer may pick: every one, the standard ones or the alternate (unique) ones.
/// </summary>
[System.Serializable]

public enum OfferItem {
	All = 0,
	Standard = 1,
	Unique = 2
}
