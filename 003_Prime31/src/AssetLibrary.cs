using System;

/// <summary>
/// Downloaded assets; _downloadMessage shows the download's state to the player.
/// </summary>
public class AssetLibrary
{
	public static Action<string> _downloadMessage;
}
