// Stand-in for EZGUI's UIScrollList (the UI library is not part of this project): a scrolling list
// of items.
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
}
