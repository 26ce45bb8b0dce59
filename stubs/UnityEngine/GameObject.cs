// Stand-in for the Unity engine: game objects, their components, tags and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool self = true, asset, keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get; internal set; }
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !asset && (transform.p is null || transform.p.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.Reconcile(this);
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.go = this;
			comps.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type))
				return type.IsInstanceOfType(transform) ? transform : ReplaceTransform(type);
			var c = Attach((Component)Activator.CreateInstance(type, true));
			if (c is MonoBehaviour m) Engine.Defaults(m);
			Engine.WakeOne(c);
			return c;
		}

		// A RectTransform takes the place of the plain Transform, keeping its place in the hierarchy.
		Transform ReplaceTransform(Type type)
		{
			Transform old = transform, t = (Transform)Activator.CreateInstance(type, true);
			t.go = this;
			t.localPosition = old.localPosition;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			t.p = old.p;
			t.kids = old.kids;
			foreach (Transform k in t.kids) k.p = t;
			if (!(t.p is null)) t.p.kids[t.p.kids.IndexOf(old)] = t;
			comps[comps.IndexOf(old)] = t;
			old.destroyed = true;
			return transform = t;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return Tree(!includeInactive).SelectMany(g => g.comps.OfType<T>()).FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(!includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();
		// As in Unity, an inactive object's components are skipped unless includeInactive.
		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = transform; !(t is null); t = t.p)
				if (includeInactive || t.go.activeInHierarchy)
					foreach (Component c in t.go.comps) if (c is T found) return found;
			return default;
		}

		// This object, then its children depth-first in child order (only active ones when asked).
		internal IEnumerable<GameObject> Tree(bool activeOnly)
		{
			yield return this;
			foreach (Transform k in transform.kids.ToArray())
				if (!activeOnly || k.go.self)
					foreach (GameObject g in k.go.Tree(activeOnly)) yield return g;
		}

		/// <summary>
		/// A name holding '/' is matched whole in this stub; Unity reads such a name as a path down
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(g => g.activeInHierarchy && g.name == name);
		/// <summary>
		/// A tag nobody uses simply finds nothing here; Unity throws for a tag that is not defined
		/// in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.activeInHierarchy && g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		/// <summary>
		/// An undefined tag just compares false here, while Unity reports an error for a tag that
		/// is not defined.
		/// </summary>
		public bool CompareTag(string tag) => this.tag == tag;

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.Send(this, new[] { this }, methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			var up = new List<GameObject>();
			for (Transform t = transform; !(t is null); t = t.p) up.Add(t.go);
			Engine.Send(this, up, methodName, value, options);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.Send(this, Tree(true).ToList(), methodName, value, options);
		}
	}
}
