// Stand-in for the engine's player loop (the engine is not part of this project): it holds the
// scene, runs the messages of the frame loop (Awake, OnEnable, Start, FixedUpdate, Update,
// LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy and level loads. The host and
// the tests drive it a frame at a time; time advances by a fixed step per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Seconds of game time per frame before Time.timeScale.
		public static float FrameStep = 0.02f;
		// Builds a scene by name (the host's part); LoadLevelAsync calls it.
		public static Action<string> SceneBuilder;
		// Tests set this so a fault in a script fails them; the host logs faults and goes on, as the
		// engine does.
		public static bool RethrowExceptions;
		public static bool QuitRequested;
		// The names of the parts of the prefabs the host writes whole (a weapon's markers, say):
		// GameObject.Find gives none of these where no such part exists.
		public static readonly HashSet<string> PrefabParts = new HashSet<string>();

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static int building;
		internal static int buildingAsset;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float due; }

		// Clears the scene, time and every pending call, as a fresh start of the program.
		public static void Reset()
		{
			foreach (GameObject go in new List<GameObject>(scene)) go.destroyed = true;
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			scene.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
			timedDestroys.Clear(); pendingDestroys.Clear(); placeholders.Clear(); loads.Clear();
			building = 0; buildingAsset = 0; QuitRequested = false;
			Time.Reset();
			Resources.Reset();
			UIManager.pointerHitFrame = -1;
			Input.Reset();
		}

		public static void RunFrames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Step(); }
		public static void RunSeconds(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end - 1e-4f && !QuitRequested) Step();
		}

		// One frame: Start for new scripts, FixedUpdate, Update, coroutines and Invoke, LateUpdate,
		// end-of-frame coroutines, then destroys.
		public static void Step()
		{
			Time.Advance(FrameStep);
			RunStarts();
			if (Time.timeScale > 0f)
			{
				// Unity runs FixedUpdate zero or more times a frame to keep pace with
				// Time.fixedDeltaTime; this stub runs it exactly once per frame while timeScale is
				// above zero, and never when it is zero.
				ForEachRunning("FixedUpdate");
				ResumeCoroutines(Coroutine.Wait.FixedUpdate);
			}
			ForEachRunning("Update");
			ResumeCoroutines(Coroutine.Wait.Update);
			RunInvokes();
			Animation.TickAll();
			foreach (AsyncOperation op in new List<AsyncOperation>(loads)) op.Tick();
			ForEachRunning("LateUpdate");
			ResumeCoroutines(Coroutine.Wait.EndOfFrame);
			Input.EndFrame();
			for (int i = timedDestroys.Count - 1; i >= 0; i--)
				if (timedDestroys[i].Value <= Time.time) { MarkForDestroy(timedDestroys[i].Key); timedDestroys.RemoveAt(i); }
			foreach (Object o in new List<Object>(pendingDestroys)) DestroyNow(o);
			pendingDestroys.Clear();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.awoken && !b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					object result = Call(b, "Start", null);
					if (result is IEnumerator routine) StartCoroutine(b, routine, "Start");
				}
		}

		static void ForEachRunning(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null);
		}

		// Level loads: the objects not kept by DontDestroyOnLoad go, the host builds the scene,
		// then its scripts wake in order.
		public static void LoadScene(string name)
		{
			foreach (GameObject go in new List<GameObject>(scene))
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Time.levelLoadTime = Time.time;
			List<GameObject> before = new List<GameObject>(scene);
			building++;
			try { SceneBuilder?.Invoke(name); }
			finally { building--; }
			foreach (GameObject go in new List<GameObject>(scene))
				if (!before.Contains(go) && go.transform.parent == null) WakeTree(go);
		}

		static void WakeTree(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken && !b.destroyed) Awake(b);
			foreach (Transform child in go.transform) WakeTree(child.gameObject);
		}

		static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		internal static void Register(GameObject go)
		{
			if (buildingAsset > 0) { go.asset = true; return; }
			scene.Add(go);
		}

		internal static List<GameObject> SceneObjects() { return scene.FindAll(g => !g.destroyed); }

		internal static IEnumerable<Object> LiveObjects(Type type)
		{
			foreach (GameObject go in scene.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null) return null;
			if (type == typeof(Transform)) return go.transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour b && !go.asset)
			{
				behaviours.Add(b);
				if (building == 0 && go.activeInHierarchy) Awake(b);
			}
			return c;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		internal static GameObject FindByName(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string rootName = cut < 0 ? path : path.Substring(0, cut);
				foreach (GameObject go in scene)
				{
					if (go.destroyed || go.transform.parent != null || go.name != rootName) continue;
					Transform t = cut < 0 ? go.transform : go.transform.FindExisting(path.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return scene.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}

		internal static GameObject Placeholder(string name)
		{
			if (placeholders.TryGetValue(name, out GameObject kept) && kept) return kept;
			string path = name.TrimStart('/');
			int cut = path.IndexOf('/');
			GameObject made;
			if (cut < 0) made = new GameObject(path) { placeholder = true };
			else
			{
				string rootName = path.Substring(0, cut);
				GameObject root = scene.Find(g => !g.destroyed && g.transform.parent == null && g.name == rootName)
					?? new GameObject(rootName) { placeholder = true };
				made = root.transform.Find(path.Substring(cut + 1)).gameObject;
			}
			placeholders[name] = made;
			return made;
		}

		internal static void ActiveChanged(GameObject go, bool becameActive)
		{
			if (go.asset || building > 0) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				if (becameActive)
				{
					if (!b.awoken) Awake(b);
					else if (b.enabled) Call(b, "OnEnable", null);
				}
				else if (b.awoken)
				{
					if (b.enabled) Call(b, "OnDisable", null);
					StopCoroutines(b, x => true);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, becameActive);
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			if (behaviour is MonoBehaviour b && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
				Call(b, b.enabled ? "OnEnable" : "OnDisable", null);
		}

		// Destroy

		internal static void MarkForDestroy(Object obj) { if (!pendingDestroys.Contains(obj)) pendingDestroys.Add(obj); }
		internal static void DestroyLater(Object obj, float t) { timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.destroyed = true;
				go.transform.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				scene.Remove(go);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform is ignored silently here, whereas Unity logs an error
				// telling the caller to destroy the game object instead.
				if (c is Transform) return;
				if (c is MonoBehaviour b)
				{
					if (b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.asset) Call(b, "OnDisable", null);
					if (b.awoken) Call(b, "OnDestroy", null);
					StopCoroutines(b, x => true);
					invokes.RemoveAll(i => i.owner == b);
					behaviours.Remove(b);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// Instantiate: the hierarchy is copied with the fields a scene keeps, references inside it
		// point at the copies, then the copies wake.

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.CloneShallow();
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			root.name = source.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (!root.asset && building == 0) WakeTree(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, buildingAsset > 0)
			{
				placeholder = source.placeholder, tag = source.tag, layer = source.layer, activeSelfState = source.activeSelfState
			};
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				if (cc is MonoBehaviour b && !copy.asset) behaviours.Add(b);
				map[c] = cc;
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static readonly Assembly stubAssembly = typeof(Engine).Assembly;

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool standIn = t.Assembly == stubAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// For user scripts the copy takes public and [SerializeField] fields, as Unity
					// does, but of any type: a public field holding a Dictionary, a delegate or an
					// instance of a class not marked [Serializable], none of which Unity
					// serializes, keeps the original's reference in the clone instead of its
					// initializer value.
					if (!standIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null stays null here, whereas Unity's serializer does not keep null for a field of
			// a [Serializable] class type and gives the clone a fresh instance.
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (depth > 6 || value is Delegate) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			Type type = value.GetType();
			if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
			{
				object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
				if (!type.IsValueType) CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		// Messages and calls by name

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methodCache[key] = list.ToArray();
		}

		static MethodInfo Pick(Type type, string name, bool withValue)
		{
			MethodInfo[] all = Methods(type, name);
			MethodInfo best = null;
			foreach (MethodInfo m in all)
			{
				bool oneArg = m.GetParameters().Length == 1;
				if (best == null || oneArg == withValue && best.GetParameters().Length == 1 != withValue) best = m;
			}
			return best;
		}

		static object Call(MonoBehaviour b, string name, object value) { return CallMethod(b, name, value, false); }

		internal static object CallMethod(MonoBehaviour b, string name, object value, bool fromStartCoroutine)
		{
			MethodInfo m = Pick(b.GetType(), name, value != null);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 1 ? new object[] { Convert(value, m.GetParameters()[0].ParameterType) } : null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Fault(e.InnerException); }
			return null;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.Parse(type, value.ToString());
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			return value;
		}

		// SendMessage: every script on the object with a method of that name runs it; one that
		// returns an IEnumerator runs as a coroutine.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed || Pick(b.GetType(), name, value != null) == null) continue;
				any = true;
				object result = CallMethod(b, name, value, false);
				if (result is IEnumerator routine) StartCoroutine(b, routine, name);
			}
			return any;
		}

		internal static void Fault(Exception e)
		{
			if (RethrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
			Debug.LogException(e);
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Finish(c); Fault(e); return; }
			if (!more) { Finish(c); return; }
			object y = c.routine.Current;
			c.yieldedFrame = Time.frameCount;
			c.waitOn = null;
			c.wait = Coroutine.Wait.Update;
			if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) c.wait = Coroutine.Wait.EndOfFrame;
			else if (y is WaitForFixedUpdate) c.wait = Coroutine.Wait.FixedUpdate;
			else if (y is Coroutine other) c.waitOn = other;
			else if (y is AsyncOperation op) c.waitOn = op;
			else if (y is IEnumerator nested) c.waitOn = StartCoroutine(c.owner, nested, null);
			else c.until = float.NegativeInfinity;
			if (y is WaitForSeconds == false) c.until = float.NegativeInfinity;
		}

		// A coroutine waiting on this one goes on in the same frame, as in the engine.
		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			foreach (Coroutine waiting in coroutines.ToArray())
				if (waiting.waitOn == c && !waiting.done && !waiting.owner.destroyed && waiting.owner.gameObject.activeInHierarchy) Advance(waiting);
		}

		static void ResumeCoroutines(Coroutine.Wait phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				if (c.wait != phase) continue;
				bool ready;
				if (c.waitOn is Coroutine other) ready = other.done;
				else if (c.waitOn is AsyncOperation op) ready = op.isDone;
				else if (c.waitOn != null) ready = true;
				else ready = c.yieldedFrame < Time.frameCount || phase == Coroutine.Wait.EndOfFrame;
				if (ready && Time.time >= c.until) Advance(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == owner && which(c)) Finish(c);
		}

		// Invoke

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time });
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (i.due > Time.time) continue;
				invokes.Remove(i);
				// A name with no matching method is skipped silently here; Unity logs an error
				// that the invoked method couldn't be called.
				if (!i.owner.destroyed) Call(i.owner, i.method, null);
			}
		}
	}
}
