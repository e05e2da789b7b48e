// Stand-in for UnityEngine.Time (the engine is not part of this project): game time advances by
// a fixed step per frame scaled by timeScale; realtimeSinceStartup advances by the unscaled step.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		internal static float levelLoadTime;

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = levelLoadTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
