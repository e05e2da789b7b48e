// Stand-in for EZGUI's EZTransition and its delegate (the UI library is not part of this project):
// a named transition with no animation, so it ends as soon as it starts: its start delegates run,
// then its end delegates, each with the transition.
public class EZTransition
{
	public string name;
	[System.NonSerialized] EZTransitionCompleteDelegate onStart, onEnd;

	public EZTransition(string name) { this.name = name; }
	public void AddTransitionStartDelegate(EZTransitionCompleteDelegate del) { onStart += del; }
	public void AddTransitionEndDelegate(EZTransitionCompleteDelegate del) { onEnd += del; }

	internal void Run()
	{
		if (onStart != null) onStart(this);
		if (onEnd != null) onEnd(this);
	}
}

public delegate void EZTransitionCompleteDelegate(EZTransition transition);
