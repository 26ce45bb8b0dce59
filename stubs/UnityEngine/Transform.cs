// Stand-in for the Unity engine: the transform hierarchy, positions, rotations and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();

		public Transform parent { get => p; set => SetParent(value); }
		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			p?.kids.Remove(this);
			p = parent;
			p?.kids.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = p is null ? scale : Div(scale, p.lossyScale);
			}
			if (p?.go.asset == true) Host.MakePrefab(go);
			Engine.Reconcile(go);
		}

		public Transform root { get { Transform t = this; while (!(t.p is null)) t = t.p; return t; } }
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
				if ((t = t.kids.Find(k => k.name == part)) is null) break;
			return t;
		}

		public Vector3 position
		{
			get => p is null ? localPosition : p.TransformPoint(localPosition);
			set => localPosition = p is null ? value : p.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => p is null ? localRotation : p.rotation * localRotation;
			set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => p is null ? localScale : Vector3.Scale(p.lossyScale, localScale);

		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 v)
		{
			v = localPosition + localRotation * Vector3.Scale(localScale, v);
			return p is null ? v : p.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			if (!(p is null)) v = p.InverseTransformPoint(v);
			return Div(Quaternion.Inverse(localRotation) * (v - localPosition), localScale);
		}
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
		// The old two-argument form: angle in radians, around a world axis through this object's position.
		public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		public void Translate(Vector3 translation) => position += TransformDirection(translation);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
	}

	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Reads and writes the x and y of localPosition; in Unity, anchoredPosition is the pivot's
		/// offset from the anchor reference point, which differs from localPosition in most
		/// layouts.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
