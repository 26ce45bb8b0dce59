// Stand-in for the Unity engine: objects, components and their lifecycle.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objName;

		public string name
		{
			get => this is Component c ? c.go.name : objName;
			set { if (this is Component c) c.go.name = value; else objName = value; }
		}

		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => this == other as Object;
		public override int GetHashCode() => id;

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

		public static void Destroy(Object obj, float t = 0f) { if (!(obj is null)) Engine.doomed.Add((obj, Time.now + t)); }
		/// <summary>
		/// The cast means only a GameObject can be cloned here: passing a component throws
		/// InvalidCastException, whereas Unity clones that component's game object and returns the
		/// copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate((GameObject)original, position, rotation);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).go;
			g.transform.root.go.keep = true;
		}


		public static Object FindObjectOfType(Type type) => Engine.FindAll(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type) => Engine.FindAll(type);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string tag) => go.tag == tag;

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessage(methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessageUpwards(methodName, value, options);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.BroadcastMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool on = true, live;
		public bool enabled
		{
			get => on;
			set { if (on != value) { on = value; Engine.Refresh(this); } }
		}
		public bool isActiveAndEnabled => on && go.activeInHierarchy;
		internal virtual void OnLive() { }
		internal virtual void Tick() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.now + time));

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.Method(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[1]);
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.owner == this && c.method == methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(c => c.owner == this);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator root;
		internal System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal bool done;
		internal int frame;

		internal bool Ready()
		{
			switch (wait)
			{
				case WaitForSeconds _: return Time.now + Engine.Eps >= until;
				case AsyncOperation a: return a.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}

		// Runs until the next yield; a nested IEnumerator runs inside this coroutine.
		internal void Step()
		{
			frame = Engine.frame;
			while (stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				try
				{
					if (!e.MoveNext()) { stack.Pop(); continue; }
				}
				catch (Exception ex)
				{
					Engine.Report(ex, owner.GetType().Name + "." + (method ?? root.GetType().Name));
					break;
				}
				if (e.Current is IEnumerator inner) { stack.Push(inner); continue; }
				wait = e.Current;
				if (wait is WaitForSeconds w) until = Time.now + w.seconds;
				return;
			}
			done = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Only one required type fits here; Unity's attribute also has constructors for two and
		/// three types, kept in m_Type1 and m_Type2.
		/// </summary>
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) => this.header = header;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
