using UnityEngine;
using System.Collections;

/// <summary>
/// A progress bar whose value runs from 0 to 1; LerpOverTime slides it to a new value.
/// </summary>
[System.Serializable]
public class BulgeBar : MonoBehaviour
{
	public float currentValue;

	public bool isLerping;

	public virtual void Init()
	{
		isLerping = false;
		SetValue(0f);
	}

	public virtual void SetValue(float newValue)
	{
		currentValue = Mathf.Clamp01(newValue);
	}

	// Slides from the current value to the target over the duration, a step each frame
	public virtual IEnumerator LerpOverTime(float duration, float target)
	{
		isLerping = true;
		float start = currentValue;
		float elapsed = 0f;

		while(elapsed < duration)
		{
			elapsed += Time.deltaTime;
			SetValue(Mathf.Lerp(start, target, elapsed / duration));
			yield return null;
		}

		SetValue(target);
		isLerping = false;
	}
}
