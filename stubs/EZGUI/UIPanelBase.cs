// Stand-in for EZGUI's UIPanelBase (the UI library is not part of this project): a panel with the
// four transitions "Bring In Forward/Back" and "Dismiss Forward/Back". BringIn activates the
// panel's GameObject and runs "Bring In Forward"; Dismiss runs "Dismiss Forward" and deactivates
// the GameObject at its end, unless an end delegate has brought the panel in again.
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	[System.NonSerialized] protected EZTransition[] transitions =
	{
		new EZTransition("Bring In Forward"), new EZTransition("Bring In Back"),
		new EZTransition("Dismiss Forward"), new EZTransition("Dismiss Back")
	};
	[System.NonSerialized] protected EZTransition running;

	public EZTransition GetTransition(string transName)
	{
		foreach (EZTransition t in transitions)
			if (t.name == transName) return t;
		return null;
	}

	public virtual void BringIn() { StartTransition("Bring In Forward"); }
	public virtual void Dismiss() { StartTransition("Dismiss Forward"); }

	protected void StartTransition(string transName)
	{
		EZTransition t = GetTransition(transName);
		bool dismiss = transName.StartsWith("Dismiss");
		if (!dismiss) gameObject.SetActive(true);
		running = t;
		t.Run();
		if (dismiss && running == t) gameObject.SetActive(false);
	}
}
