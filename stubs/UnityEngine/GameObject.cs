// Stand-in for UnityEngine.GameObject (the engine is not part of this project): components,
// active state, tags, messages and the lookups. A name or path that Find matches nowhere stands
// for the unwritten scene: a blank placeholder, made once and kept, on which GetComponent adds
// what is asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfState = true;
		internal bool keepOnLoad;
		// Stands for an object of the unwritten scene: GetComponent adds what is asked for.
		internal bool placeholder;
		// A loaded prefab or asset: not in the scene, runs nothing until instantiated.
		internal bool asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asAsset)
		{
			this.name = name;
			asset = asAsset;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!asAsset) Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfState; } }
		public bool activeInHierarchy
		{
			get { return activeSelfState && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (activeSelfState == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfState = value;
			if (wasActive != activeInHierarchy) Engine.ActiveChanged(this, !wasActive);
		}

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			if (placeholder && !asset && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { Type t = Engine.FindType(type); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}
		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in transform) child.gameObject.Collect(type, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			if (!Broadcast(methodName) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		bool Broadcast(string methodName)
		{
			if (!activeInHierarchy) return false;
			bool any = Engine.Send(this, methodName, null);
			foreach (Transform child in transform) any |= child.gameObject.Broadcast(methodName);
			return any;
		}
		public void SampleAnimation(AnimationClip clip, float time) { if (clip) clip.SampleAt(this, time); }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		// Finds an active object by name or by a path from a root ("a/b/c"). What matches nothing
		// stands for the unwritten scene: a blank object is made at that place and kept; but a part
		// of a prefab the host writes (Engine.PrefabParts) is there only if that prefab holds it.
		public static GameObject Find(string name)
		{
			GameObject found = Engine.FindByName(name);
			if (found || Engine.PrefabParts.Contains(name)) return found;
			return Engine.Placeholder(name);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.SceneObjects().FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
