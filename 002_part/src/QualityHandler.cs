using UnityEngine;

/// <summary>
/// The one quality handler of the game; the menu asks it to check the render quality when it
/// returns to the showcase.
/// </summary>
[System.Serializable]
public class QualityHandler
{
	public static QualityHandler GetInstance()
	{
		throw new System.NotImplementedException("menu");
	}

	public virtual void QualityCheck()
	{
		throw new System.NotImplementedException("menu");
	}
}
