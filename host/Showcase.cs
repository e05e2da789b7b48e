// The menu's weapon showcase, which the unwritten assets hold as the "SimulatorHandler" prefab:
// the showcase handler, the loader that brings in the active weapon, and the camera on its pivot
// looking at the weapon's right side.
using UnityEngine;

public static class Showcase
{
	public static void Supply()
	{
		Resources.Supply("SimulatorHandler", SimulatorHandler);
	}

	static GameObject SimulatorHandler()
	{
		GameObject handler = new GameObject("SimulatorHandler");
		handler.AddComponent<ShowcaseHandler>();
		new GameObject("Loader", typeof(SimSceneLoader)).transform.parent = handler.transform;
		Transform pivot = new GameObject("CameraPivot").transform;
		pivot.parent = handler.transform;
		pivot.localEulerAngles = new Vector3(0f, -90f, 0f);
		GameObject camera = new GameObject("SimCamera", typeof(Camera)) { tag = "MainCamera" };
		camera.transform.parent = pivot;
		camera.transform.localPosition = new Vector3(0f, 0f, -1.2f);
		return handler;
	}
}
