// Stand-in for the tank package: the tank drives forward by value_to_move each frame, and its camera
// follows the yaw it is given.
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
