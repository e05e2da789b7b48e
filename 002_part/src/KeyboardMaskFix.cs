/*
 * An empty component whose Start method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class KeyboardMaskFix : MonoBehaviour
{
	public virtual void Start()
	{
	}
}
