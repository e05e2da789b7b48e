// Stand-in for Boo.Lang.GenericGeneratorEnumerator<T> from the Boo/UnityScript runtime (not part of this project): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang {
	/// <summary>
	/// Base of the compiled generator state machines: subclasses switch on _state in MoveNext, and
	/// Yield/YieldDefault store the next state and the value to hand out, returning true.
	/// </summary>
	[Serializable]
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>, IEnumerator {
		protected int _state;
		protected T _current;

		public T Current => _current;
		object IEnumerator.Current => _current;

		public abstract bool MoveNext();
		public void Reset() => throw new NotSupportedException();
		public void Dispose() { }

		protected bool Yield(int state, T value) {
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state) {
			_state = state;
			_current = default;
			return true;
		}
	}
}
