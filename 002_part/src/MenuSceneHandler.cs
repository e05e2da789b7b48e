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

	/// <summary>
	/// Spawns the range prefab of the active pack for the given mode.
	/// </summary>
	public virtual void SpawnSceneDelay(string scenePrefab, GameMode gameMode)
	{
		throw new System.NotImplementedException("range");
	}

	public virtual void InitRange(GameMode gameMode)
	{
		throw new System.NotImplementedException("range");
	}

	public virtual void SpawnGun(Weapon weapon)
	{
		throw new System.NotImplementedException("range");
	}

	public virtual void StartRange()
	{
		throw new System.NotImplementedException("range");
	}

	public virtual IEnumerator DestroyScene()
	{
		throw new System.NotImplementedException("range");
	}
}
