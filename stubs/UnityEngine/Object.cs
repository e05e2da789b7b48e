// Stand-in for UnityEngine.Object (the engine is not part of this project): names, the engine's
// null test for destroyed objects, Instantiate, Destroy and the object lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[Serializable]
	public class Object
	{
		static int nextID = 1;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] readonly int instanceID = nextID++;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceID; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return instanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t > 0f) Engine.DestroyLater(obj, t); else Engine.MarkForDestroy(obj);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.LiveObjects(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		// An array of the asked type, as the engine's, so the game may cast it to that type's array.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(Engine.LiveObjects(type));
			Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(typed);
			return typed;
		}

		// A fresh object of the same type holding the fields a scene or prefab would keep
		// (public and [SerializeField] ones); references are mapped by the caller.
		internal virtual Object CloneShallow()
		{
			Object copy = (Object)Activator.CreateInstance(GetType(), true);
			copy.objectName = objectName;
			return copy;
		}
	}
}
