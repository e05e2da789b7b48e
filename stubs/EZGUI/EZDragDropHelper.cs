// Stand-in for EZGUI's EZDragDropHelper (the UI library is not part of this project): only the
// delegate a control's drag-position updater has.
public class EZDragDropHelper
{
	public delegate void UpdateDragPositionDelegate(POINTER_INFO ptr);
}
