// Stand-in for UnityEngine.ParticleSystem and ParticleEmitter (the engine is not part of this
// project): playing state only, no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren)
		{
			Play();
			if (withChildren) foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true)) child.isPlaying = true;
		}
		public void Stop() { isPlaying = false; }
		// Removes the particles alive; the stand-in holds none, and playing goes on as in the engine.
		public void Clear() { }
	}

	public class ParticleEmitter : Component { }
}
