// Stand-in for UnityEngine.Cloth (the engine is not part of this project): state only, no cloth
// is simulated. The vertices and normals are those of the unwritten mesh: a blank cloth has none.
// The vertices are given in the cloth's own space and read in the world's, as the engine reports
// them.
namespace UnityEngine
{
	public class Cloth : Component
	{
		Vector3[] localVertices = new Vector3[0];
		public Vector3[] vertices
		{
			get
			{
				Vector3[] world = new Vector3[localVertices.Length];
				for (int i = 0; i < world.Length; i++) world[i] = transform.TransformPoint(localVertices[i]);
				return world;
			}
			set { localVertices = value; }
		}
		public Vector3[] normals = new Vector3[0];
		public Vector3 externalAcceleration;
	}
}
