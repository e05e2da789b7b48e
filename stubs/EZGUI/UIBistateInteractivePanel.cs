// Stand-in for EZGUI's UIBistateInteractivePanel (the UI library is not part of this project): a
// pop-up panel, showing or dismissed, brought in and dismissed through its transitions
// (UIPanelBase).
public class UIBistateInteractivePanel : UIPanelBase
{
}
