using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the "/Constructor" object: spawns the range scene for an event, the gun, and starts and
/// tears down the range.
/// </summary>
[System.Serializable]
public class MenuSceneHandler : MonoBehaviour
{
	/// <summary>
	/// Set once MenuInterface has warmed up the EZGUI panels.
	/// </summary>
	[System.NonSerialized]
	public static bool ezguiInit;
	public GameObject spawnedGun;
	// The range scene of the event being played
	public GameObject spawnedScene;

	/// <summary>
	/// Spawns the range prefab of the active pack for the given mode.
	/// </summary>
	public virtual void SpawnSceneDelay(string scenePrefab, GameMode gameMode)
	{
		StartCoroutine_Auto(SpawnScene(scenePrefab, gameMode));
	}

	// The last range goes first and a frame passes, so the showcase's weapon (tagged LocalControl) and
	// the last gun are gone before the new gun's event handler looks for them. The mode is set before
	// the targets and the gun spawn: they pick their range branches by it.
	public virtual IEnumerator SpawnScene(string scenePrefab, GameMode gameMode)
	{
		StartCoroutine_Auto(DestroyScene());
		yield return null;
		GlobalControl.SetGameMode(gameMode);
		// The scene's controls are set up by the options' control type; the snipe slider adds the
		// slider to the thumbstick
		if (GlobalControl.CURRENTCONTROLTYPE == ControlType.Thumbstick && GlobalControl.SNIPESLIDER)
			FirstPersonControls.controlType = ControlType.ThumbstickSlide;
		else
			FirstPersonControls.controlType = GlobalControl.CURRENTCONTROLTYPE;
		spawnedScene = (GameObject)Instantiate(Resources.Load("RangePrefabs/" + GlobalControl.ACTIVEPACK + "/" + scenePrefab));
		SpawnedRangeHandler rangeHandler = (SpawnedRangeHandler)spawnedScene.GetComponent(typeof(SpawnedRangeHandler));
		rangeHandler.SceneHandler = this;
		GlobalControl.CURRENTRANGEHANDLER = rangeHandler;
		rangeHandler.StartCoroutine_Auto(rangeHandler.SpawnTargets(gameMode));
	}

	// Called once the targets are placed: the alley starts by itself and a replay goes straight to its
	// countdown; any other round fades in and starts through the menu (ammo tokens, then StartRange)
	public virtual void InitRange(GameMode gameMode)
	{
		if (gameMode != GameMode.ShootingAlley && !PlaybackHandler.PLAYBACK_isPlayback)
			MenuInterface.selfReference.StartCoroutine_Auto(MenuInterface.selfReference.FadeInAndStartRange());
	}

	// The range version of the weapon (an alternate uses its source's) on the camera's unsighted
	// pivot, with a full magazine
	public virtual void SpawnGun(Weapon weapon)
	{
		string shortName = weapon.isAlternate ? weapon.sourceWeapon.shortNameOfItem : weapon.shortNameOfItem;
		spawnedGun = (GameObject)Instantiate(Resources.Load("Guns/" + weapon.packPath + "/RangeControl_" + shortName));
		spawnedGun.name = "RangeControl_" + weapon.shortNameOfItem;
		spawnedGun.transform.parent = GameObject.Find("Unsighted_Pivot").transform;
		spawnedGun.transform.localPosition = Vector3.zero;
		spawnedGun.transform.localRotation = Quaternion.identity;
		GlobalControl.CURRENTRANGEGUN = spawnedGun;
		GlobalControl.CURRENTGUNHANDLER = (RangeGunHandler)spawnedGun.GetComponent(typeof(RangeGunHandler));
		GlobalControl.CURRENTGUNHANDLER.maxMagCapacity = (int)weapon.characteristics.capacity;
		RangeGunHandler.ammo = GlobalControl.CURRENTGUNHANDLER.maxMagCapacity;
	}

	// After the ammo tokens are spent: the tab bar goes, the round's UI comes up and the countdown runs
	public virtual void StartRange()
	{
		MenuInterface.selfReference.CloseTabBar();
		MenuInterface.selfReference.RequestUI("RangeUI-Started");
		GlobalControl.CURRENTRANGEHANDLER.RangeCountDown();
	}

	// The range scene goes with the gun on it; unused assets are let go a frame later, once both are
	// gone
	public virtual IEnumerator DestroyScene()
	{
		if (spawnedScene)
			Destroy(spawnedScene);
		if (spawnedGun)
			Destroy(spawnedGun);
		yield return null;
		Resources.UnloadUnusedAssets();
	}
}
