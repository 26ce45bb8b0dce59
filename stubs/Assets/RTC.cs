// Stand-in for the tank package: the tank drives forward by value_to_move each frame, its camera
// follows the yaw it is given, and its gun fires where that camera looks.
using UnityEngine;

public class RTCTankController : MonoBehaviour
{
	public static float value_to_move;

	void Update()
	{
		transform.Translate(0f, 0f, value_to_move);
	}
}

public class RTCCamera : MonoBehaviour
{
	public float value_to_add;

	void LateUpdate()
	{
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, value_to_add, 0f);
	}
}

// The tank's gun, fired by its fire button: a shell along the tank camera's view hands its damage to
// what it hits, from the part hit up to its root.
public class RTCTankGun : MonoBehaviour
{
	public float damage;

	public void Fire()
	{
		Transform view = GetComponentInChildren<RTCCamera>().transform;
		RaycastHit hit;
		if (Physics.Raycast(view.position, view.forward, out hit, 1500f))
			hit.transform.SendMessageUpwards("damage_is", (int)damage, SendMessageOptions.DontRequireReceiver);
	}
}
