// Stand-in for UnityScript.Lang.Array from the Boo/UnityScript runtime (not part of this project): only the members the game calls.
using System;
using System.Collections;

namespace UnityScript.Lang {
	/// <summary>UnityScript's growable, untyped JavaScript-style array, kept in an ArrayList.</summary>
	[Serializable]
	public class Array : ICollection {
		private readonly ArrayList items;

		public Array() {
			items = new ArrayList();
		}

		/// <summary>Copies the elements of collection (boxing value types).</summary>
		public Array(IEnumerable collection) {
			items = new ArrayList();
			foreach (object item in collection) items.Add(item);
		}

		/// <summary>Wraps a built-in array in a new Array holding a copy of its elements; null stays null.</summary>
		public static implicit operator Array(System.Array array) => array == null ? null : new Array(array);

		public int length => items.Count;

		public object this[int index] => items[index];

		public void Add(object value) => items.Add(value);

		/// <summary>Appends value and returns the new length.</summary>
		public int Push(object value) => items.Add(value) + 1;

		/// <summary>Inserts values at the front, in the order given, and returns the new length.</summary>
		public int Unshift(params object[] values) {
			items.InsertRange(0, values);
			return items.Count;
		}

		/// <summary>
		/// Returns a new Array with this array's elements, then value's, then those of each of items
		/// (a collection adds its elements, anything else is added as one element). This array is unchanged.
		/// </summary>
		public Array Concat(ICollection value, params object[] items) {
			Array result = new Array(this);
			result.items.AddRange(value);
			foreach (object item in items) {
				if (item is ICollection collection) result.items.AddRange(collection);
				else result.items.Add(item);
			}
			return result;
		}

		/// <summary>Returns a built-in array of elementType holding the elements; one that is not of that type throws InvalidCastException.</summary>
		public System.Array ToBuiltin(Type elementType) => items.ToArray(elementType);

		public IEnumerator GetEnumerator() => items.GetEnumerator();

		int ICollection.Count => items.Count;
		bool ICollection.IsSynchronized => false;
		object ICollection.SyncRoot => items.SyncRoot;
		void ICollection.CopyTo(System.Array array, int index) => items.CopyTo(array, index);
	}
}
