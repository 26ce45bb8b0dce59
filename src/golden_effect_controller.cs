using UnityEngine;

/// <summary>
/// The golden bullet: while it flies to its target everything else waits on is_golden_bullet; on
/// arrival it kills the target and clears the flag.
/// </summary>
public class golden_effect_controller : MonoBehaviour {

	public static bool is_golden_bullet;

	public float speed = 40f;
	Vector3 final_target;
	GameObject final_gb;

	public void set_final_target(Vector3 target)
	{
		final_target = target;
		is_golden_bullet = true;
		transform.LookAt(final_target);
	}

	public void set_final_gb(GameObject target_object)
	{
		final_gb = target_object;
	}

	void Update()
	{
		if (!is_golden_bullet)
			return;
		transform.position = Vector3.MoveTowards(transform.position, final_target, speed * Time.deltaTime);
		if (transform.position == final_target)
		{
			is_golden_bullet = false;
			if (final_gb != null)
				final_gb.SendMessage("damage_is", 1000f, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
