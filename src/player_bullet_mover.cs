using UnityEngine;

/// <summary>
/// The player's bullet: flies to target, then hands its damage to what it was fired at, from the
/// part hit up to its root (a vehicle's own script takes it). A barrel or building it reaches goes off.
/// </summary>
public class player_bullet_mover : MonoBehaviour {

	public GameObject target_object;
	public float damage_is;
	public Transform hit_transform;
	public Vector3 target;
	public float speed = 300f;
	public bool is_rocket;

	void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position != target)
		{
			return;
		}
		if (target_object != null && hit_transform != null)
		{
			on_barrel_explode barrel = hit_transform.GetComponentInParent<on_barrel_explode>();
			humvee_controller humvee = hit_transform.GetComponentInParent<humvee_controller>();
			heli_controller_1 heli = hit_transform.GetComponentInParent<heli_controller_1>();
			if (barrel != null)
			{
				if (is_rocket)
					barrel.explode_barrel_rocket();
				else
					barrel.explode_barrel();
			}
			else if (humvee != null)
			{
				humvee.damage((int)damage_is);
			}
			else if (heli != null)
			{
				heli.damage_is((int)damage_is);
			}
			else
			{
				hit_transform.SendMessageUpwards("damage_is", (int)damage_is, SendMessageOptions.DontRequireReceiver);
			}
		}
		Destroy(gameObject);
	}
}
