/*
 * Empty MonoBehaviour whose Main method does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class PanelledScrollController : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
