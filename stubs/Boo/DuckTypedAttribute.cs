// Stand-in for Boo.Lang.DuckTypedAttribute from the Boo/UnityScript runtime (not part of this project): only the members the game calls.
using System;

namespace Boo.Lang {
	/// <summary>Marks a member whose result the UnityScript compiler treated as late-bound (duck typed); it has no effect at run time.</summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
	public sealed class DuckTypedAttribute : Attribute { }
}
