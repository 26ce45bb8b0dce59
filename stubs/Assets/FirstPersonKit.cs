// Stand-in for the first-person shooter kit whose gun script is src/Gun.cs: its controller (gun view,
// recoil and sensitivity), its hand-held gun holder and its Damage bullet.
using UnityEngine;

public class FPSController : MonoBehaviour
{
	public Camera gun_camera;
	public float sensitivityXMult = 1f;
	public float sensitivityYMult = 1f;
	public bool Noise;

	public void HideGun(bool visible)
	{
		if (gun_camera != null)
			gun_camera.enabled = visible;
	}

	public void CameraForceRotation(Vector3 rotation)
	{
		transform.Rotate(rotation.x, rotation.y, rotation.z);
	}

	// The zoom control was let go: the kit's gun below toggles its zoom.
	public void zoom_pressed()
	{
		BroadcastMessage("Zoom");
	}

	// The kit's camera kick; nothing in the game reads it.
	public void Stun(float amount)
	{
	}
}

public class GunHanddle : MonoBehaviour
{
}

public class DamageBase : MonoBehaviour
{
	public int Damage = 10;
}

public class Damage : DamageBase
{
	// Told by the soldier it killed.
	public void Active()
	{
	}
}
