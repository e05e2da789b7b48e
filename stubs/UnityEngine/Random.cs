// Stand-in for UnityEngine.Random (the engine is not part of this project): plain math.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		public static float value { get { return (float)s_Rng.NextDouble(); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }

		// Shoemake's method: uniform over unit quaternions.
		public static Quaternion rotation
		{
			get
			{
				float u1 = value, u2 = value * 2f * Mathf.PI, u3 = value * 2f * Mathf.PI;
				float a = Mathf.Sqrt(1f - u1), b = Mathf.Sqrt(u1);
				return new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3));
			}
		}
	}
}
