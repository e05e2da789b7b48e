// Stand-in for EZGUI's UIPanel (the UI library is not part of this project): a panel brought in and
// dismissed through its transitions (UIPanelBase).
public class UIPanel : UIPanelBase
{
}
