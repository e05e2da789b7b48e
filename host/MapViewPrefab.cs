// The range's prefabs, which the unwritten assets hold: the map view (UI-Prefabs/MapView/MapViewPrefab): the ladders and events of a pack.
using UnityEngine;

public static class MapViewPrefab
{
	public static void Supply()
	{
	}
}
