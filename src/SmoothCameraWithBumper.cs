/*
 * Each frame this object eases toward a point height above and distance behind (or, with
 * followBehind off, in front of) the target in the target's local space, then turns to face the
 * target, either smoothly or at once.
 */
using UnityEngine;

public class SmoothCameraWithBumper : MonoBehaviour {
	
	public Transform target;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 2.0f;
	public bool smoothRotation = true;
	public bool followBehind = true;
	public float rotationDamping = 3.0f;
	

	void Start ()
	{
		// Detaching from any parent keeps the world position set below from being moved again by a
		// parent's motion.
		gameObject.transform.parent = null;
	}

	void Update ()
	{
		Vector3 wantedPosition;
		if(followBehind == true )
		{
			wantedPosition= target.TransformPoint(0, height, -distance);
		}
		else
		{
			wantedPosition= target.TransformPoint(0, height, distance);
		}
		// Lerping by deltaTime times damping covers a fraction of the remaining gap each frame, so
		// the motion slows as it closes in.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

		if(smoothRotation)
		{
			Quaternion wantedRotation = Quaternion.LookRotation(target.position -transform.position, target.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
			
		}
		else
		{
			transform.LookAt(target, target.up);
		}
	}
}
