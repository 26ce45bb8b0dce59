// Stand-in for the EZCameraShake package: a shaker on a camera that offsets it by a shake that fades
// in and out.
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShakeInstance
	{
		public float Magnitude, Roughness, FadeInTime, FadeOutTime, Age;

		public float Strength
		{
			get
			{
				if (Age < FadeInTime)
					return Age / FadeInTime;
				return Mathf.Clamp01(1f - (Age - FadeInTime) / FadeOutTime);
			}
		}
	}

	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;
		public System.Collections.Generic.List<CameraShakeInstance> shakes = new System.Collections.Generic.List<CameraShakeInstance>();
		Vector3 rest_position;

		void Awake()
		{
			Instance = this;
			rest_position = transform.localPosition;
		}

		public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			CameraShakeInstance shake = new CameraShakeInstance { Magnitude = magnitude, Roughness = roughness, FadeInTime = fadeInTime, FadeOutTime = fadeOutTime };
			shakes.Add(shake);
			return shake;
		}

		void Update()
		{
			Vector3 offset = Vector3.zero;
			foreach (CameraShakeInstance shake in shakes)
			{
				shake.Age += Time.deltaTime;
				float t = shake.Age * shake.Roughness;
				offset += new Vector3(Mathf.Sin(t * 7.1f), Mathf.Sin(t * 5.3f), 0) * shake.Magnitude * 0.1f * shake.Strength;
			}
			shakes.RemoveAll(s => s.Age >= s.FadeInTime + s.FadeOutTime);
			transform.localPosition = rest_position + offset;
		}
	}
}
