// Stand-in for UnityEngine.GUIText (the engine is not part of this project): the text it holds.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
