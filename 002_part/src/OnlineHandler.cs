/*
 * Empty component with no fields or behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class OnlineHandler : MonoBehaviour
{
}
