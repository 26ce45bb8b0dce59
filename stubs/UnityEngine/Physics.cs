// Stand-in for the Unity engine: box and sphere colliders, raycasts, trigger enters and rigidbodies that don't simulate.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		// World-space shape: rotation is ignored, scale is the lossy scale.
		internal Vector3 Center(Vector3 center) => transform.position + Vector3.Scale(center, transform.lossyScale);
		internal abstract Vector3 Closest(Vector3 p);
		internal abstract bool Hit(Ray ray, out float distance);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = Center(center), s = Vector3.Scale(size, transform.lossyScale), h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			min = c - h;
			max = c + h;
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Box(out Vector3 min, out Vector3 max);
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		internal override bool Hit(Ray ray, out float distance)
		{
			Box(out Vector3 min, out Vector3 max);
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
			}
			// A ray that starts inside the box doesn't hit it, as in Unity.
			if (near > far || near < 0) return false;
			distance = near;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal float Radius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 c = Center(center), d = p - c;
			return d.magnitude <= Radius ? p : c + d.normalized * Radius;
		}

		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 c = Center(center), oc = ray.origin - c;
			float r = Radius, b = Vector3.Dot(oc, ray.direction), k = oc.sqrMagnitude - r * r, disc = b * b - k;
			distance = 0;
			if (k < 0 || b > 0 || disc < 0) return false;
			distance = -b - (float)Math.Sqrt(disc);
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 force, torque;
		/// <summary>
		/// Forces and torques only add up in these public fields and nothing moves the body,
		/// whereas Unity applies them at its next physics step and then clears them.
		/// </summary>
		public void AddForce(Vector3 force) => this.force += force;
		public void AddRelativeForce(Vector3 force) => this.force += transform.TransformDirection(force);
		public void AddTorque(Vector3 torque) => this.torque += torque;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer;
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			bool found = false;
			foreach (Collider c in Colliders())
				if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Hit(ray, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
				{
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, distance = d, collider = c };
					found = true;
				}
			return found;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is BoxCollider x && b is BoxCollider y)
			{
				x.Box(out Vector3 amin, out Vector3 amax);
				y.Box(out Vector3 bmin, out Vector3 bmax);
				return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
			}
			if (a is BoxCollider) (a, b) = (b, a);
			var s = (SphereCollider)a;
			Vector3 c = s.Center(s.center);
			return (b.Closest(c) - c).magnitude <= s.Radius;
		}

		// Each pair that starts to overlap (one a trigger, one with a rigidbody) gets OnTriggerEnter once.
		internal static void Step()
		{
			// This step sends no OnTriggerStay or OnTriggerExit, unlike Unity, which also reports
			// pairs that keep overlapping and pairs that separate.
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || a.go == b.go || a.attachedRigidbody == b.attachedRigidbody || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				Tell(a, b);
				Tell(b, a);
			}
		}

		static void Tell(Collider c, Collider other)
		{
			if (!c || !other || !c.go.activeInHierarchy) return;
			foreach (MonoBehaviour m in c.go.comps.OfType<MonoBehaviour>().ToList()) Engine.Call(m, "OnTriggerEnter", other);
		}
	}
}
