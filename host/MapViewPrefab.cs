// The range's prefabs, which the unwritten assets hold: the map view (UI-Prefabs/MapView/MapViewPrefab): the ladders and events of a pack.
// Its MapView, a tab button a pack (Packs/Pack_0 to Pack_2) and the two inactive button templates
// MapView copies: Ladders/Template, a ladder button (MapViewLadderButton) with its five layers
// (selected background, icon, selected icon, a spare, the progress bar 1.0 wide) and its gold
// pulse, and Events/Template, an event button. The copies are Ladders/Ladder_<n> and
// Events/Event_<n> under the instance, "MapViewPrefab(Clone)", so `tap
// MapViewPrefab(Clone)/Ladders/Ladder_1` picks the Events ladder of the default pack.
using UnityEngine;

public static class MapViewPrefab
{
	public static void Supply()
	{
		Resources.Supply("UI-Prefabs/MapView/MapViewPrefab", Map);
	}

	static GameObject Map()
	{
		GameObject map = new GameObject("MapViewPrefab");
		map.AddComponent<MapView>();
		for (int pack = 0; pack < 3; pack++)
			Child(map.transform, "Packs/Pack_" + pack).AddComponent<UIButton>();
		GameObject ladder = Child(map.transform, "Ladders/Template");
		UIButton background = ladder.AddComponent<UIButton>();
		background.layers = new SpriteRoot[5];
		for (int layer = 0; layer < 5; layer++)
			background.layers[layer] = Child(ladder.transform, "Layer" + layer).AddComponent<UIButton>();
		background.layers[4].SetSize(1f, 0.1f);
		Child(ladder.transform, "GoldPulse");
		ladder.AddComponent<MapViewLadderButton>();
		ladder.SetActive(false);
		GameObject eventButton = Child(map.transform, "Events/Template");
		eventButton.AddComponent<UIButton>();
		eventButton.SetActive(false);
		return map;
	}

	// A new object at the path under the parent, with the groups on the way
	static GameObject Child(Transform parent, string path)
	{
		foreach (string name in path.Split('/'))
		{
			Transform child = null;
			foreach (Transform existing in parent)
				if (existing.name == name) child = existing;
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = parent;
			}
			parent = child;
		}
		return parent.gameObject;
	}
}
