// The host's scenes: what the unwritten scene files hold, built as objects with the components
// whose scripts start by themselves and the inspector values the game's code reads. Everything
// else comes from the engine stand-in's placeholder rule.
using UnityEngine;

public static class Scenes
{
	public static void Build(string name)
	{
		Debug.Log("host: building scene " + name);
		switch (name)
		{
			case "Startup": Startup(); break;
			case "Init": Init(); break;
		}
	}

	// The first scene: the loader with its load bar, text, background, support button and the UI
	// manager, input blocked and the support button off until the loader turns them on.
	static void Startup()
	{
		GameObject ui = new GameObject("UIManager");
		UIManager manager = ui.AddComponent<UIManager>();
		manager.blockInput = true;
		BoxCollider support = new GameObject("SupportButton").AddComponent<BoxCollider>();
		support.enabled = false;
		StartupLoader loader = new GameObject("StartupLoader").AddComponent<StartupLoader>();
		loader.supportButton = support;
		loader.bkg = new GameObject("Background");
		loader.loadBar = new GameObject("LoadBar").AddComponent<BulgeBar>();
		loader.loadText = new GameObject("LoadText").AddComponent<SpriteText>();
		loader.uiManager = manager;
	}

	// The scene the loader loads: the game's state object (kept across scenes by GlobalControl).
	static void Init()
	{
		GlobalControlObject();
	}

	// _GlobalControl: the game's state, storage and offers; loading the saved player happens as it
	// wakes.
	public static GameObject GlobalControlObject()
	{
		GameObject globalControl = new GameObject("_GlobalControl");
		globalControl.AddComponent<GlobalControl>();
		globalControl.AddComponent<StorageManager>();
		globalControl.AddComponent<OfferManager>();
		return globalControl;
	}
}
