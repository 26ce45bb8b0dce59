/*
 * Moves a soldier between firing spots held by the position_distributor on the object tagged
 * dest_wand. start_firing passes this soldier and its current spot number (-1 before any) to the
 * distributor. set_next_firing_pos starts a run toward a spot; within 0.2 units the soldier stops
 * and enables its gangster_firing_script.
 */
using UnityEngine;

/// <summary>
/// A soldier that runs between firing spots handed out by the dest_wand distributor and fires from
/// each.
/// </summary>
public class enemy_movement1 : MonoBehaviour {

	public float speed = 6f;
	position_distributor distributor;
	Transform target_transform;
	int firing_pos_number = -1;
	bool is_moving;

	void Start()
	{
		distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
	}

	void Update()
	{
		if (!is_moving)
		{
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, target_transform.position, speed * Time.deltaTime);
		transform.LookAt(target_transform);
		if (Vector3.Distance(transform.position, target_transform.position) <= 0.2f)
		{
			is_moving = false;
			GetComponent<gangster_firing_script>().enabled = true;
		}
	}

	public void start_firing()
	{
		distributor.get_random_position(this, firing_pos_number);
	}

	public void set_next_firing_pos(Transform target, int pos_number)
	{
		target_transform = target;
		firing_pos_number = pos_number;
		is_moving = true;
	}
}
