// Stand-in for the Unity engine: the player loop, and the host's side of it (scenes, frames, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;
		public static void LoadScene(string name) => Engine.RequestLoad(name, true);
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (GameObject g in go.Tree(false))
			{
				g.asset = true;
				Engine.objects.Remove(g);
			}
			return go;
		}
		public static void RunFrames(int n, float dt = 1f / 30f) { for (int i = 0; i < n; i++) Engine.Frame(dt); }
		// A finger stays down (Stationary) in the frames after its touch until a touch Ends or Cancels it.
		public static void SetTouches(params Touch[] touches) => Input.next = touches.Concat(Input.next.Where(h => !touches.Any(t => t.fingerId == h.fingerId))).ToArray();
		public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		// A click is an event of the next frame: a button not drawn in that frame's OnGUI misses it, as in Unity.
		public static void ClickGui(string label) => GUI.clicks.Add(label);
		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy) ?? Engine.objects.Find(g => g.name == name);
		public static List<string> Log { get; } = new List<string>();
		public static bool QuitRequested;
		public static string PrefsPath { get; set; } = "PlayerPrefs.txt";
		public static IEnumerable<KeyValuePair<string, object>> Prefs() => PlayerPrefs.Data.OrderBy(p => p.Key, StringComparer.Ordinal);

		public static void Reset()
		{
			foreach (GameObject g in Engine.objects)
			{
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			Engine.objects.Clear();
			Engine.invokes.Clear();
			Engine.coroutines.Clear();
			Engine.doomed.Clear();
			Engine.loads.Clear();
			Engine.scenes.Clear();
			Engine.scene = "";
			Physics.touching.Clear();
			Time.now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.current = Input.next = new Touch[0];
			Input.keys.Clear();
			GUI.clicks.Clear();
			Log.Clear();
			QuitRequested = false;
			PlayerPrefs.data = null; // a new run reads the stored prefs again
			SetScreen(1280, 720);
		}
	}

	static class Engine
	{
		internal const double Eps = 1e-5;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour mb, string name, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, double due)> doomed = new List<(Object, double)>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string scene = "";
		internal static bool holding, inFrame;
		internal static int frame;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Frame(float dt)
		{
			frame++;
			inFrame = true;
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.current = Input.next;
			Input.next = Input.current.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => new Touch { fingerId = t.fingerId, phase = TouchPhase.Stationary, position = t.position }).ToArray();

			foreach (MonoBehaviour m in Scripts())
				if (m.live && !m.started)
				{
					m.started = true;
					Call(m, "Start");
				}
			// FixedUpdate runs exactly once per frame here, whatever dt is; Unity runs it on a
			// fixed timestep, so it may run zero or several times in one frame.
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (var i in invokes.Where(i => i.due <= Time.now + Eps).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(i);
				if (i.mb && i.mb.go.activeInHierarchy && !Call(i.mb, i.name, null, false))
					Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.frame != frame && c.Ready()) c.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps.ToArray())
					if (c is Behaviour b && !(b is MonoBehaviour) && b.isActiveAndEnabled && !b.destroyed) b.Tick();
			Each("LateUpdate");
			// OnGUI runs once per frame here, and the clicks are cleared right after; Unity calls
			// OnGUI several times per frame, once for each GUI event such as layout and repaint.
			Each("OnGUI");
			GUI.clicks.Clear();

			for (var due = Due(); due.Count > 0; due = Due())
				foreach (var d in due)
				{
					doomed.Remove(d);
					DestroyNow(d.obj);
				}
			foreach (AsyncOperation op in loads.ToArray())
			{
				// An async load's progress climbs in fixed steps here: 0.3 after one frame, 0.6
				// after two and 0.9 after three, whatever the scene. Unity's progress follows the
				// real load instead.
				if (op.progress < 0.9f) op.progress = ++op.steps >= 3 ? 0.9f : op.steps * 0.3f;
				if (op.progress == 0.9f && op.allowSceneActivation)
				{
					loads.Remove(op);
					Load(op);
				}
			}
			inFrame = false;
			Input.current = new Touch[0];
		}

		static List<(Object obj, double due)> Due() => doomed.Where(d => d.due <= Time.now + Eps).ToList();

		static List<MonoBehaviour> Scripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.comps)
					if (c is MonoBehaviour m) list.Add(m);
			return list;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour m in Scripts())
				if (m.live && m.started) Call(m, method);
		}

		// Methods are found by name on the script's own types, any visibility.
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		// Calls the method if the script has it; an exception is logged as Unity does. Returns whether it had it.
		// Invoke only calls: an IEnumerator method it names does not run (coroutine = false).
		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool coroutine = true)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try
			{
				if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e && coroutine) b.StartCoroutine(e);
			}
			catch (Exception ex)
			{
				Report(ex is TargetInvocationException t ? t.InnerException : ex, b.GetType().Name + "." + name);
			}
			return true;
		}

		internal static void Report(Exception ex, string where) => Debug.LogError(ex.GetType().Name + ": " + ex.Message + " (in " + where + ")");

		internal static void Send(GameObject g, IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			if (!g.activeInHierarchy) return;
			bool received = false;
			foreach (GameObject t in targets)
				if (t.activeInHierarchy)
					foreach (MonoBehaviour m in t.comps.OfType<MonoBehaviour>().ToList())
						if (!m.destroyed) received |= Call(m, name, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method)
		{
			if (!b.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = b, method = method, root = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(which).ToList()) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		// Lifecycle: Awake once, then OnEnable/OnDisable whenever "enabled and active in hierarchy" changes.
		internal static void Reconcile(GameObject g)
		{
			if (g.activeInHierarchy) Wake(g);
			else Sleep(g);
		}

		internal static void Wake(GameObject g)
		{
			if (holding || !g.activeInHierarchy) return;
			foreach (Component c in g.comps.ToArray()) WakeOne(c);
			foreach (Transform k in g.transform.kids.ToArray()) Wake(k.go);
		}

		internal static void WakeOne(Component c)
		{
			if (holding || c.destroyed || !c.go.activeInHierarchy) return;
			if (c is MonoBehaviour m && !m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
			if (c is Behaviour b) Refresh(b);
		}

		static void Sleep(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is Behaviour b)
				{
					Refresh(b);
					if (b is MonoBehaviour m) StopCoroutines(x => x.owner == m);
				}
			foreach (Transform k in g.transform.kids.ToArray()) Sleep(k.go);
		}

		internal static void Refresh(Behaviour b)
		{
			bool want = b.on && !b.destroyed && b.go.activeInHierarchy;
			if (want == b.live || want && (holding || b is MonoBehaviour m && !m.awoken)) return;
			b.live = want;
			if (b is MonoBehaviour mb) Call(mb, want ? "OnEnable" : "OnDisable");
			else if (want) b.OnLive();
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if ((o as GameObject ?? (o as Component)?.go)?.asset == true)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (o is GameObject g)
			{
				List<GameObject> all = g.Tree(false).ToList();
				foreach (GameObject x in all)
					foreach (Component c in x.comps.ToArray()) Disable(c);
				foreach (GameObject x in all)
					foreach (Component c in x.comps.ToArray())
						if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				foreach (GameObject x in all)
				{
					x.destroyed = true;
					objects.Remove(x);
					foreach (Component c in x.comps) Kill(c);
				}
				g.transform.p?.kids.Remove(g.transform);
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored here; Unity logs an error and tells
				// the caller to destroy the GameObject instead.
				if (c is Transform) return;
				Disable(c);
				if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				c.go.comps.Remove(c);
				Kill(c);
			}
			else o.destroyed = true;
		}

		static void Disable(Component c)
		{
			if (!(c is Behaviour b) || !b.live) return;
			b.live = false;
			if (b is MonoBehaviour m) Call(m, "OnDisable");
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m) StopCoroutines(x => x.owner == m);
		}

		// Scenes: a sync load waits for the end of the frame, or happens at once outside a frame.
		internal static AsyncOperation RequestLoad(string name, bool sync)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			var op = new AsyncOperation { scene = name, progress = sync ? 0.9f : 0 };
			if (sync && !inFrame) Load(op);
			else loads.Add(op);
			return op;
		}

		static void Load(AsyncOperation op)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.p is null && !g.keep) DestroyNow(g);
			scene = op.scene;
			holding = true;
			try { scenes[op.scene](); }
			finally { holding = false; }
			foreach (GameObject g in objects.ToArray())
				if (g.transform.p is null) Wake(g);
			op.isDone = true;
			op.progress = 1;
		}

		// Prefabs and instances: a deep copy whose references inside the copied hierarchy point at the copy.
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(original, null, map);
			foreach (var kv in map.ToList())
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			Wake(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, self = s.self };
			map[s] = g;
			foreach (Component c in s.comps)
			{
				if (c is Transform t)
				{
					Transform d = c is RectTransform ? g.AddComponent<RectTransform>() : g.transform;
					d.localPosition = t.localPosition;
					d.localRotation = t.localRotation;
					d.localScale = t.localScale;
					map[c] = d;
				}
				else map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			if (!(parent is null))
			{
				g.transform.p = parent;
				parent.kids.Add(g.transform);
			}
			foreach (Transform k in s.transform.kids) CloneTree(k.go, g.transform, map);
			return g;
		}

		static void CopyFields(object s, object d, Dictionary<object, object> map)
		{
			// Every instance field is copied here, including private and NonSerialized ones and
			// dictionaries. Unity's Instantiate copies only serialized fields, so the other fields
			// start at their defaults in a Unity clone.
			for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(d, Map(f.GetValue(s), map));
			if (s is Behaviour b) ((Behaviour)d).on = b.on;
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out object m) ? m : o;
				case Array a:
					var na = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map), i);
					return na;
				case TrackedReference r:
					return r.Copy();
				case IDictionary dict:
					var nd = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in dict) nd[e.Key] = Map(e.Value, map);
					return nd;
				case IList list when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in list) nl.Add(Map(e, map));
					return nl;
				default:
					return v;
			}
		}

		// What Unity's serializer gives a new script: empty arrays, lists, strings and curves instead of null.
		internal static void Defaults(MonoBehaviour m)
		{
			for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.GetValue(m) != null || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					if (ft == typeof(string)) f.SetValue(m, "");
					else if (ft.IsArray) f.SetValue(m, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft == typeof(AnimationCurve) || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(m, Activator.CreateInstance(ft));
				}
		}

		// Components on active scene objects; the array has the asked type, so `as T[]` works.
		internal static Object[] FindAll(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
				{
					if (type.IsInstanceOfType(g)) found.Add(g);
					found.AddRange(g.comps.Where(type.IsInstanceOfType));
				}
			var a = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(a);
			return a;
		}
	}
}
