// The menu's weapon showcase, which the unwritten assets hold as the "SimulatorHandler" prefab:
// the showcase handler, the loader that brings in the active weapon, the showcase's scene (its
// reflections drawn from render quality 3, its dust from 2, its layout guides never), the
// simulator's background (off until the upgrade or simulator screens), and the camera on its pivot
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
		GameObject scene = new GameObject("ShowcaseScene");
		scene.transform.parent = handler.transform;
		Gimped(scene.transform, "Reflections", 2, GimpAction.deactivateRenderer);
		Gimped(scene.transform, "DustMotes", 1, GimpAction.disable);
		Gimped(scene.transform, "LayoutGuides", 20, GimpAction.destroy);
		GameObject background = new GameObject("SimBackground");
		background.transform.parent = handler.transform;
		background.SetActive(false);
		Transform pivot = new GameObject("CameraPivot").transform;
		pivot.parent = handler.transform;
		pivot.localEulerAngles = new Vector3(0f, -90f, 0f);
		GameObject camera = new GameObject("SimCamera", typeof(Camera)) { tag = "MainCamera" };
		camera.transform.parent = pivot;
		camera.transform.localPosition = new Vector3(0f, 0f, -1.2f);
		camera.transform.localRotation = Quaternion.identity;
		return handler;
	}

	// A part of the showcase's scene with a renderer that its PerformanceGimper removes, hides or
	// stops drawing at a render quality of level and below
	static void Gimped(Transform scene, string name, int level, GimpAction action)
	{
		GameObject part = new GameObject(name, typeof(MeshRenderer));
		part.transform.parent = scene;
		PerformanceGimper gimper = part.AddComponent<PerformanceGimper>();
		gimper.desiredLevel = level;
		gimper.actionToTake = action;
	}
}
