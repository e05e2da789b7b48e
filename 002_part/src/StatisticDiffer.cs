using UnityEngine;

/// <summary>
/// A stat bar showing a base value and how far the current value differs from it, both as
/// fractions of the bar's maximum.
/// </summary>
[System.Serializable]
public class StatisticDiffer : MonoBehaviour
{
	public string statName;
	public float baseFraction;
	public float currentFraction;

	public virtual void Show(bool show)
	{
		gameObject.SetActive(show);
	}

	public virtual void UpdateBar(string newStatName, float baseValue, float currentValue, float maxValue)
	{
		statName = newStatName;
		baseFraction = Mathf.Clamp01(baseValue / maxValue);
		currentFraction = Mathf.Clamp01(currentValue / maxValue);
	}
}
