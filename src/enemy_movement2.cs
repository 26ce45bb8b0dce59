/*
 * Walks an unalerted soldier through a cycle of waypoints chosen by its spawn id, with a random
 * idle at each waypoint. A small state machine sets Animator parameters, waits for the state named
 * in current_state_name to begin and then to end, and acts on which state finished. Hits and
 * alerts lead through reaction states that end by disabling this component and enabling
 * enemy_attacking_1 with the same spawn id. Movement freezes while the static golden-bullet flag
 * is set, and stop_movement arranges a resume. my_spawn_id must be called before the first
 * waypoint request, which indexes by that id.
 */
using UnityEngine;

public class enemy_movement2 : MonoBehaviour {

	position_distributor normal_pos_distributor;
	Transform target_transform;
	bool is_normal_moving;

	public Animator anim_controller;
	public float speed = 15.0f;
	int mover_pos_number = -1;

	array_class_of_trans wandering_class_trans;

	/// <summary>
	/// These strings must match Animator state names on layer 0. check_end_state compares against
	/// them by index.
	/// </summary>
	string[] states = {
		"idle_state",
		"hit_state",
		"first_reaction_state",
		"hit_state_2"
	};
	string current_state_name = string.Empty;
	/// <summary>
	/// Starting at -1 makes the first request pick waypoint 0.
	/// </summary>
	int switcher = -1;
	/// <summary>
	/// Set while waiting on an Animator state. wait_for_anim_start marks the first phase, which
	/// waits for the state to begin.
	/// </summary>
	bool waiting_end_state;
	bool wait_for_anim_start;

	/// <summary>
	/// Ensures the first-reaction state plays at most once.
	/// </summary>
	bool is_chukanna;

	int my_spawn_id_is = -1;
	bool is_hitted;
	int counter;

	void Awake()
	{

	}
	// Use this for initialization
	void Start () {
		
		normal_pos_distributor = GameObject.FindGameObjectWithTag ("dest_wand").GetComponent<position_distributor> ();
		wandering_class_trans = GameObject.FindGameObjectWithTag ("dest_wand").GetComponent<array_class_of_trans>();
		// The random 0.01–0.3 s delay staggers soldiers so they don't all set off on the same
		// frame.
		Invoke ("request_for_next_pos",Random.Range(0.01f,0.3f));
	}
	
	void OnEnable ()
	{

	}
	bool golden_bullet_start;
	// Update is called once per frame
	void Update () {
		if (golden_effect_controller.is_golden_bullet) {
			return;
		}
		// Runs once after the golden bullet ends, to resume walking.
		if (golden_bullet_start) {
			golden_bullet_start = false;
			start_movement ();
		}
		if (is_normal_moving) {
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target_transform.position, step);
			// MoveTowards never passes the target, so the arrival check can safely run only every
			// fifth frame.
			transform.LookAt (target_transform);

			counter++;
			if (counter >= 5) {
				counter = 0;
				float distance = Vector3.Distance (transform.position, target_transform.position);
				if (distance <= 0.2f) {
					is_normal_moving = false;
					play_idle_anim ();
				}
			}
		}
		if(waiting_end_state)
		{
			if(wait_for_anim_start)
			{
				AnimatorStateInfo currentBaseState = anim_controller.GetCurrentAnimatorStateInfo(0);
				if (currentBaseState.IsName(current_state_name)) 
				{
					wait_for_anim_start = false;
				}
			}
			else
			{
				// The second phase begins only after the state has been entered, so a transition
				// still in progress isn't taken as finished.
				check_end_state ();
			}
		}
	}

	public void check_end_state ()
	{
		AnimatorStateInfo currentBaseState = anim_controller.GetCurrentAnimatorStateInfo(0);
		if (!currentBaseState.IsName (current_state_name)) {
			waiting_end_state = false;
			// After an idle the soldier moves on to the next waypoint.
			if(current_state_name == states[0])
			{
				anim_controller.SetFloat ("mover_speed",0.2f);
				request_for_next_pos ();
			}
			else if(current_state_name == states[1])
			{
				anim_controller.SetBool ("being_hit",false);

				// If the reaction already played, only being_hit is cleared and the soldier stays
				// where it is.
				if(!is_chukanna)
				{
					is_chukanna = true;
					anim_controller.SetBool ("being_react",true);
					
					// The int range gives 0, 1 or 2, so the alternate reaction has a one-in-three
					// chance.
					if(Random.Range(0,3) == 1)
					{
						anim_controller.SetFloat ("rand_reaction",1f);
					}
					else
					{
						anim_controller.SetFloat ("rand_reaction",0f);
					}
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states[2];
				}
			}
			else if(current_state_name == states[2])
			{
				anim_controller.SetBool ("being_react",false);
				// The hand-off to attack mode passes the same spawn id on.
				enabled = false;
				if (GetComponent<enemy_attacking_1>() != null)
				{
					GetComponent<enemy_attacking_1>().enabled = true;
					GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
				}
			}
			else if(current_state_name == states[3])
			{
				anim_controller.SetFloat ("mover_speed",0.2f);
				anim_controller.SetBool ("being_hit",false);
				enabled = false;
				if (GetComponent<enemy_attacking_1>() != null)
				{
					GetComponent<enemy_attacking_1>().enabled = true;
					GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
				}
			}
		}
	}

	public void play_idle_anim ()
	{
		// rand_idle gets 0, 1 or 2.
		int ran = Random.Range (0,3);
		anim_controller.SetFloat ("rand_idle",ran);
		// 0.1 marks idle and 0.2 marks moving. The checks below 0.11 elsewhere use this to detect
		// an idle soldier.
		anim_controller.SetFloat ("mover_speed",0.1f);
		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states[0];
	}

	public void move_to_next_pos ()
	{
		anim_controller.SetFloat ("mover_speed",0.2f);
		is_normal_moving = true;
	}

	public void request_for_next_pos ()
	{

		int length = wandering_class_trans.class_of_trans_array [my_spawn_id_is].trasn.Length;
		length--;
		// Cycles through the list: with 3 waypoints, switcher goes -1, 0, 1, 2, 0 and so on.
		if (switcher == length) {
			switcher = 0;
		} else {
			switcher++;
		}

		Transform target_trans = wandering_class_trans.class_of_trans_array [my_spawn_id_is].trasn [switcher];
		next_pos_is (target_trans, switcher);

	}

	public void next_pos_is (Transform target_transform_is, int next_pos_number)
	{
		target_transform = target_transform_is;
		anim_controller.SetFloat ("mover_speed",0.2f);
		is_normal_moving = true;
	}

	public void hit_play_2 ()
	{
		// Once set, this makes start_action return without doing anything.
		if (!is_hitted) {
			is_hitted = true;
		}
		// A walking soldier goes to hit_state and then the first reaction. An idle one goes to
		// hit_state_2 and then attack mode. In any other case only is_hitted changes.
		if (is_normal_moving) {
			is_normal_moving = false;
			anim_controller.SetBool ("being_hit", true);
			waiting_end_state = true;
			wait_for_anim_start = true;
			current_state_name = states[1];
		} else if (anim_controller.GetFloat ("mover_speed") < 0.11f) {
			anim_controller.SetBool ("being_hit", true);
			waiting_end_state = true;
			wait_for_anim_start = true;
			current_state_name = states[3];
		}
	}

	public void start_action ()
	{
		if (is_hitted) {
			return;
		}
		// A walking soldier plays the first reaction before attacking. An idle one switches to
		// attack mode at once with running set.
		if (is_normal_moving) {
			is_normal_moving = false;

			if(!is_chukanna)
			{
				is_chukanna = true;
				anim_controller.SetBool ("being_react",true);
				
				if(Random.Range(0,3) == 1)
				{
					anim_controller.SetFloat ("rand_reaction",1f);
				}
				else
				{
					anim_controller.SetFloat ("rand_reaction",0f);
				}
				waiting_end_state = true;
				wait_for_anim_start = true;
				current_state_name = states[2];
			}
		}
		else if(anim_controller.GetFloat("mover_speed") < 0.11f)
		{
			anim_controller.SetFloat ("mover_speed",0.2f);
			anim_controller.SetBool ("running",true);
			anim_controller.SetBool ("being_hit",false);
			enabled = false;
			if (GetComponent<enemy_attacking_1>() != null)
			{
				GetComponent<enemy_attacking_1>().enabled = true;
				GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
			}
		}
	}

	public void stop_movement ()
	{
		is_normal_moving = false;
		// Update sees this flag after the golden bullet ends and calls start_movement.
		golden_bullet_start = true;
	}

	/// <summary>
	/// After the golden bullet a soldier that was walking walks on.
	/// </summary>
	public void start_movement ()
	{
		// Walking resumes only if a waypoint exists and no Animator state is being waited on.
		if (target_transform != null && !waiting_end_state) {
			move_to_next_pos ();
		}
	}

	public void release_position ()
	{
		normal_pos_distributor.release_wand_pos (mover_pos_number);
	}

	public void my_spawn_id (int id)
	{
		my_spawn_id_is = id;
	}
}
