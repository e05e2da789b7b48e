// Stand-in for Boo.Lang.ICallable from the Boo/UnityScript runtime (not part of this project): only the members the game calls.
namespace Boo.Lang {
	/// <summary>A function value called with its arguments packed in an array.</summary>
	public interface ICallable {
		object Call(object[] args);
	}
}
