// Stand-in for EZGUI's UIManager (the UI library is not part of this project): the input gate
// for every control.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public bool blockInput;
}
