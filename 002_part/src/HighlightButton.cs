using UnityEngine;

/// <summary>
/// Marks a button the tutorial points the player at. The tutorial steps add it to the button and
/// destroy it once the button has been used.
/// </summary>
[System.Serializable]
public class HighlightButton : MonoBehaviour
{
}
