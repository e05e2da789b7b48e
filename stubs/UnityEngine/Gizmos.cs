// Stand-in for UnityEngine.Gizmos (the engine is not part of this project): editor drawing,
// which draws nothing here.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
