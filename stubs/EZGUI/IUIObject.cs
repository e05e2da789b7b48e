// Stand-in for EZGUI's control interface and value-changed delegate (the UI library is not part
// of this project).
public interface IUIObject
{
	bool controlIsEnabled { get; set; }
	object Data { get; set; }
}

public delegate void EZValueChangedDelegate(IUIObject obj);
