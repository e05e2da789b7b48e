// Stand-in for UnityScript.Lang.UnityRuntimeServices from the Boo/UnityScript runtime (not part of this project): only the members the game calls.
using System;
using System.Collections;

namespace UnityScript.Lang {
	/// <summary>
	/// What a compiled UnityScript "for (x in obj)" loop calls: GetEnumerator picks the enumerator and
	/// Update, called after each pass, writes the loop variable back when the loop runs over a
	/// built-in array of value types (the only case where that changes anything).
	/// </summary>
	public static class UnityRuntimeServices {
		/// <summary>
		/// Null gives an empty enumerator; a built-in array of value types gives one Update can write
		/// through; any other IEnumerable gives its own enumerator, and an IEnumerator is returned as
		/// it is. Anything else throws ArgumentException.
		/// </summary>
		public static IEnumerator GetEnumerator(object obj) {
			if (obj == null) return System.Array.Empty<object>().GetEnumerator();
			if (obj is System.Array array && array.GetType().GetElementType().IsValueType) return new ListUpdateableEnumerator(array);
			if (obj is IEnumerable enumerable) return enumerable.GetEnumerator();
			if (obj is IEnumerator enumerator) return enumerator;
			throw new ArgumentException("Argument is not enumerable (does not implement System.Collections.IEnumerable).", nameof(obj));
		}

		/// <summary>Stores newValue at the current position when e came from GetEnumerator over a value-type array; otherwise does nothing.</summary>
		public static void Update(IEnumerator e, object newValue) {
			if (e is ListUpdateableEnumerator updateable) updateable.Update(newValue);
		}

		private sealed class ListUpdateableEnumerator : IEnumerator {
			private readonly IList list;
			private int index = -1;

			public ListUpdateableEnumerator(IList list) {
				this.list = list;
			}

			public object Current => list[index];
			public bool MoveNext() => ++index < list.Count;
			public void Reset() => index = -1;
			public void Update(object newValue) => list[index] = newValue;
		}
	}
}
