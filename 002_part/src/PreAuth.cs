/// <summary>
/// Names four pre-authentication choices with explicit integer values.
/// </summary>
[System.Serializable]
public enum PreAuth
{
	Email = 0,
	Offline = 1,
	Facebook = 2,
	Auto = 3,
}
