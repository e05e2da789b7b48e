using UnityEngine;

// We use this so that if we add any extra processing to texture loading, e.g. dynamically check for small, medium, large assets etc. we only need to put it in once, here
[System.Serializable]
public class AssetHandler : MonoBehaviour 
{	
	[System.NonSerialized]
	static public bool useBundles = false;
	
	static public Texture2D LoadTexture(string textureName)
	{		
		Texture2D texture;
		if(useBundles == true)
		{
			// Both branches load from Resources, so the texture must sit in a Resources folder
			// whatever useBundles is set to.
			texture = (Texture2D)Resources.Load(textureName, typeof(Texture2D));
		}
		else
		{		
			// From resources - must be kept as Unity resource for this method of loading
			texture = (Texture2D)Resources.Load(textureName, typeof(Texture2D));
		}	
		
		return texture;
		
	}
	
	static public Texture2D LoadTexture(string textureName, TextureSize textureType)
	{
		// Small variants are looked up by name, so "Foo" becomes "Foo_small" and that asset must
		// exist.
		if(textureType == TextureSize.Small) textureName += "_small";
		// Black ignores the requested name and always loads the "Black" resource.
		if(textureType == TextureSize.Black) textureName = "Black";
		
		return LoadTexture(textureName);
	}
	
	
	static public Object BlackTexture()
	{
		return Resources.Load("Black");
	}
	
	
}
