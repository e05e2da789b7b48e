using UnityEngine;

/// <summary>
/// Helpers on Transform used when the range gathers its spawn points.
/// </summary>
public static class TransformExtensions
{
	/// <summary>
	/// The child objects of the transform, in order.
	/// </summary>
	public static GameObject[] GetOrderChildren(this Transform parent)
	{
		GameObject[] children = new GameObject[parent.childCount];
		for (int i = 0; i < children.Length; i++)
			children[i] = parent.GetChild(i).gameObject;
		return children;
	}
}
