// Stand-in for the EZCameraShake package: the shaker on a camera. The shake itself is the package's
// motion of the camera, which nothing in the game reads, so a shake asked for does nothing here.
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		void Awake()
		{
			Instance = this;
		}

		public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
		}
	}
}
