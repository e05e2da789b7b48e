using UnityEngine;

/// <summary>
/// The one quality handler of the game; the menu asks it to check the render quality when it
/// returns to the showcase, so the showcase's parts follow the level GlobalControl.RENDERQUALITY
/// holds now (MonitorFrameRate lowers it on a slow device).
/// </summary>
[System.Serializable]
public class QualityHandler
{
	private static QualityHandler instance;

	public static QualityHandler GetInstance()
	{
		if (instance == null)
			instance = new QualityHandler();
		return instance;
	}

	public virtual void QualityCheck()
	{
		// Each gimper reads the level again and removes, hides or keeps its object
		foreach (PerformanceGimper gimper in Object.FindObjectsOfType(typeof(PerformanceGimper)))
			gimper.Awake();
	}
}
