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

	// The scene the loader loads: the game's state object and the menu (both kept across scenes),
	// the loader of the music clips, the store's billing listener, the promo codes' checker and
	// GameCircle; the showcase and the weapons come from their prefabs.
	static void Init()
	{
		Showcase.Supply();
		Guns.Supply();
		Upgrades.Supply();
		Dealer.Supply();
		RangeScene.Supply();
		RangeTargets.Supply();
		Tournament.Supply();
		ZombieRange.Supply();
		Controls.Supply();
		Sideshow.Supply();
		MapViewPrefab.Supply();
		Attachments.Supply();
		GlobalControlObject();
		MusicLoader();
		Menu();
		Challenges.Supply();
		new GameObject("StoreListenerSpawner").AddComponent<StoreListenerSpawner>();
		// The promo codes' checker and Amazon's GameCircle service
		new GameObject("PromoCode").AddComponent<PromoCode>();
		new GameObject("GameCircle").AddComponent<GameCircle>();
	}

	// UI-Master: the menu with the components on its own object, its UI camera and sound. The
	// materials it loads by path are materials.
	public static GameObject Menu()
	{
		foreach (string material in new[] {"Icons/RankIcons/Rank_Material", "Icons/RankIcons/Rank_Material_Next", "Materials/Material-CharacterPopUp"})
		{
			string path = material;
			Resources.Supply(path, () => new Material(path));
		}
		GameObject menu = new GameObject("UI-Master");
		Camera camera = menu.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 1f;
		menu.AddComponent<AudioSource>();
		menu.AddComponent<AudioListener>();
		menu.AddComponent<UIPanelManager>();
		menu.AddComponent<MenuInterface>();
		TutorialPopup("Pop-Ups/RangeTutorialPopup");
		TutorialPopup("Pop-Ups/RangeTutorialPopupThin");
		Tutorial.Controls();
		return menu;
	}

	// A range tutorial popup: its manager points at the popup's parts and its okay button calls
	// the manager, as the scene holds them.
	static void TutorialPopup(string path)
	{
		Transform popup = GameObject.Find(path).transform;
		TutorialPopupHandler manager = popup.Find("RTP_Manager").GetComponent<TutorialPopupHandler>();
		manager.panel = popup.GetComponent<UIBistateInteractivePanel>();
		manager.align = popup.Find("RTP_Align");
		manager.bodyText = popup.Find("RTP_Align/RTP_Text").GetComponent<UIButton>();
		manager.okayBtn = popup.Find("RTP_Align/RTP_OkayBtn").GetComponent<UIButton>();
		manager.okayBtn.scriptWithMethodToInvoke = manager;
		manager.okayBtn.methodToInvoke = "ButtonPressed";
		manager.pointer = popup.Find("RTP_Pointer");
		manager.pointerBtn = manager.pointer.GetComponent<UIButton>();
	}

	// The menu's music clips, as the loader's inspector holds them.
	static void MusicLoader()
	{
		AsyncLoader loader = new GameObject("AsyncLoader").AddComponent<AsyncLoader>();
		loader.backgroundGeneral = (AudioClip)Resources.Load("Audio/DefaultBGM", typeof(AudioClip));
		loader.backgroundRangeResults = (AudioClip)Resources.Load("Audio/DefaultRRM", typeof(AudioClip));
		loader.backgroundInRange = (AudioClip)Resources.Load("Audio/DefaultIRM", typeof(AudioClip));
	}

	// _GlobalControl: the game's state, storage and offers; loading the saved player happens as it
	// wakes.
	public static GameObject GlobalControlObject()
	{
		GameObject globalControl = new GameObject("_GlobalControl");
		globalControl.AddComponent<GlobalControl>();
		globalControl.AddComponent<StorageManager>();
		globalControl.AddComponent<OfferManager>();
		// The tutorial's handler with its steps (host/Tutorial.cs)
		GameObject tutorial = new GameObject("_TutorialHandler");
		tutorial.transform.parent = globalControl.transform;
		tutorial.AddComponent<TutorialHandler>().tutorialEvents = Tutorial.Steps(tutorial.transform);
		return globalControl;
	}
}
