// Stand-in for UnityEngine.Renderer, Material and the textures (the engine is not part of this
// project): state only, nothing is drawn. Reading Renderer.materials gives the renderer its own
// copies, as in the engine. A texture keeps its size and no pixels, so reading the screen into a
// Texture2D (ReadPixels, then Apply) leaves it as it is.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[] { new Material("Default-Diffuse") };
		bool instanced;

		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); instanced = false; } }
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					for (int i = 0; i < shared.Length; i++) if (shared[i] != null) shared[i] = new Material(shared[i]);
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); instanced = true; }
		}
		public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new Material[] { value }; } }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public int renderQueue = 2000;
		public Color color = Color.white;

		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
			color = source.color;
			foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
		}
		Material() { }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		Texture2D() { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
}
