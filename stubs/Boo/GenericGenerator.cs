// Stand-in for Boo.Lang.GenericGenerator<T> from the Boo/UnityScript runtime (not part of this project): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang {
	/// <summary>Base of the compiled generator (coroutine) classes: each call to GetEnumerator starts a fresh run.</summary>
	[Serializable]
	public abstract class GenericGenerator<T> : IEnumerable<T>, IEnumerable {
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
