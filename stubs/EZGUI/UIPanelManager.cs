// Stand-in for EZGUI's UIPanelManager (the UI library is not part of this project): the manager of
// a set of panels.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
}
