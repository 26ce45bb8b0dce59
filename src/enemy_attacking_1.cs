using UnityEngine;

/// <summary>
/// An alarmed soldier's attack. Once enabled it takes a free attacking spot from the dest_wand
/// distributor, runs there and fires from it; the spot is given back when it dies.
/// </summary>
public class enemy_attacking_1 : MonoBehaviour {

	public Animator anim_controller;
	public float speed = 6f;
	public bool i_am_alarmed;

	position_distributor attack_pos_distributor;
	Transform target_transform;
	int attack_pos_number = -1;
	bool is_running;
	bool hit_playing;
	bool golden_bullet_start;

	void Awake()
	{
		attack_pos_distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
	}

	void OnEnable()
	{
		attack_pos_distributor.get_random_attacking_pos_2(this, attack_pos_number);
	}

	void Update()
	{
		if (golden_effect_controller.is_golden_bullet)
		{
			return;
		}
		if (golden_bullet_start)
		{
			golden_bullet_start = false;
			is_running = true;
		}
		if (hit_playing && anim_controller.GetCurrentAnimatorStateInfo(0).IsName("hit_state"))
		{
			hit_playing = false;
			anim_controller.SetBool("being_hit", false);
		}
		if (is_running)
		{
			transform.position = Vector3.MoveTowards(transform.position, target_transform.position, speed * Time.deltaTime);
			transform.LookAt(target_transform);
			if (Vector3.Distance(transform.position, target_transform.position) <= 0.2f)
			{
				is_running = false;
				anim_controller.SetBool("running", false);
				GetComponent<gangster_firing_script>().enabled = true;
			}
		}
	}

	public void next_pos_is(Transform target_transform_is, int next_pos_number)
	{
		target_transform = target_transform_is;
		attack_pos_number = next_pos_number;
		anim_controller.SetBool("running", true);
		is_running = true;
	}

	public void my_spawn_id(int id)
	{
	}

	/// <summary>
	/// Sent to every soldier when one is hit; a wandering soldier reacts and turns to attack.
	/// </summary>
	public void alarmed_me()
	{
		if (i_am_alarmed)
		{
			return;
		}
		i_am_alarmed = true;
		enemy_alarm_manager.enemy_alarmed++;
		enemy_movement2 movement = GetComponent<enemy_movement2>();
		if (movement != null && movement.isActiveAndEnabled)
		{
			movement.start_action();
		}
	}

	public void play_hit_2()
	{
		anim_controller.SetBool("being_hit", true);
		hit_playing = true;
	}

	public void release_position()
	{
		attack_pos_distributor.release_attacking_pos(attack_pos_number);
		attack_pos_number = -1;
	}

	public void stop_movement()
	{
		if (is_running)
		{
			is_running = false;
			golden_bullet_start = true;
		}
	}
}
