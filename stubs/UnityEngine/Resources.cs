// Stand-in for UnityEngine.Resources (the engine is not part of this project). The project holds
// no assets: a path the host supplies gives what the host builds there (a prefab with its
// configured components, say); any other path gives a blank object of the asked type named after
// the path (a GameObject prefab, a Texture2D, an AudioClip), made
// once and kept, standing for the unwritten asset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> supplied = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// The host's part: what a Resources path holds.
		public static void Supply(string path, Func<Object> make) { supplied[path] = make; loaded.Remove(path); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (loaded.TryGetValue(path, out Object kept) && kept && (supplied.ContainsKey(path) || systemTypeInstance.IsInstanceOfType(kept)))
				return systemTypeInstance.IsInstanceOfType(kept) ? kept : null;
			Object made;
			Engine.buildingAsset++;
			try
			{
				if (supplied.TryGetValue(path, out Func<Object> make)) made = make();
				else if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object)) made = new GameObject(path) { placeholder = true };
				else made = (Object)Activator.CreateInstance(systemTypeInstance, true);
			}
			finally { Engine.buildingAsset--; }
			made.name = path.Substring(path.LastIndexOf('/') + 1);
			loaded[path] = made;
			return systemTypeInstance.IsInstanceOfType(made) ? made : null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return AsyncOperation.Done(); }

		internal static void Reset() { loaded.Clear(); }
	}
}
