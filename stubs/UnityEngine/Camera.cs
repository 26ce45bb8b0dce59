// Stand-in for the Unity engine: the camera's projection, and rendering state (materials, textures, renderers, gizmos).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		public bool orthographic;

		public static Camera main
		{
			get
			{
				return Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.SelectMany(g => g.comps.OfType<Camera>()).FirstOrDefault(c => c.enabled);
			}
		}

		// Screen origin bottom-left; z is the depth along the camera's forward.
		float TanY => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		float TanX => TanY * Screen.width / Screen.height;
		Vector3 Local(Vector3 s, float z) => new Vector3((2 * s.x / Screen.width - 1) * TanX * z, (2 * s.y / Screen.height - 1) * TanY * z, z);
		Vector3 World(Vector3 local) => transform.position + transform.rotation * local;

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 l = Local(pos, nearClipPlane);
			return new Ray(World(l), transform.rotation * l);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) => World(Local(position, position.z));
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / (l.z * TanX) + 1) / 2 * Screen.width, (l.y / (l.z * TanY) + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
		/// <summary>
		/// The value is dropped in this stub, unlike Unity, which sets the named shader property on
		/// the material.
		/// </summary>
		public void SetFloat(string name, float value) { }
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain shared field here; Unity's material property gives the renderer its own copy of
		/// the material on first access.
		/// </summary>
		public Material material;
	}

	public class SkinnedMeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class GUI
	{
		internal static HashSet<string> clicks = new HashSet<string>();
		public static bool Button(Rect position, string text) => clicks.Remove(text);
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
