using UnityEngine;

/// <summary>
/// The countdown overlay of a time-gated delivery (UI-Prefabs/TimerOverlay).
/// </summary>
[System.Serializable]
public class TimerController : MonoBehaviour
{
	public virtual void StartCountDown(StoreItem item, int interval)
	{
		throw new System.NotImplementedException("store");
	}
}
