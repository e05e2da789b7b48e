using UnityEngine;

/// <summary>
/// Added to the menu by MenuInterface.Start when the session reports the test server.
/// </summary>
[System.Serializable]
public class TestServerMessage : MonoBehaviour
{
}
