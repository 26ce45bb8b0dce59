/*
 * Walks this character along waypoints taken from the children of the object tagged
 * heli_spawn_pos, and pauses while it is airborne, playing LandHigh, or flagged hostage. When it
 * comes within one unit of the current waypoint, flags on that waypoint's speed_giver change its
 * speed and animator, message tagged objects, or hand control elsewhere and deactivate it.
 * Otherwise it waits a frame and takes the next waypoint from assign_pos, while stop_for_seconds
 * holds movement off in between.
 */
using UnityEngine;
using System.Collections;

public class SmoothPlayerMovement_FN : MonoBehaviour {

	public Transform[] pos_to_move;



	private Transform target_transform;
	
	[Header ("Assign Properties")]
	public float speed = 3.0f;
	public float damping = 1.0f;
	public bool stop_for_seconds = true;

	private int counter = 0;
	private int target_index = 0;
	
	protected Invector.CharacterController.vThirdPersonInput tpInput;
	
	// Use this for initialization
	void Start () {
		tpInput = GetComponent<Invector.CharacterController.vThirdPersonInput> ();

		// GetComponentsInChildren includes the holder's own Transform first, so index 0 is the
		// holder; assign_pos pre-increments from 0, so the first target is index 1.
		pos_to_move = GameObject.FindGameObjectWithTag ("heli_spawn_pos").GetComponentsInChildren<Transform> ();
		assign_pos ();

	}
	
	// Update is called once per frame
	void Update ()
	{

		if (!tpInput.cc.isGrounded) {
			return;
		}

		if (tpInput.cc.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LandHigh")) {
			return;
		}

		if (tpInput.cc.GetComponent<Animator>().GetBool("hostage")) {
			return;
		}
		// Movement runs only while stop_for_seconds is false, which assign_pos sets and arrival
		// clears.
		if (stop_for_seconds == false) {



		
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, target_transform.transform.position, step);
			
			Quaternion _lookRotation = Quaternion.LookRotation (target_transform.position - transform.position);
			
			transform.rotation = Quaternion.Slerp (transform.rotation, _lookRotation, Time.deltaTime * damping);



			counter++;


			// Distance is checked once every five moving frames, so arrival can be noticed up to
			// four frames late.
			if (counter >= 5) {
				counter = 0;
				float distance = Vector3.Distance (transform.position, target_transform.position);


				if (distance <= 1f) {
					

					
					if (target_transform.GetComponent<speed_giver>().is_stab_walk) {
						GetComponent<Animator> ().SetBool ("stab_walk", true);
						speed = 1f;
					}
					
					if (target_transform.GetComponent<speed_giver>().is_stab) {
						stop_for_seconds = true;
						GetComponent<Animator> ().SetBool ("hostage", true);
						GameObject.FindGameObjectWithTag ("public").GetComponentInChildren<Animator> ().SetBool ("taken", true);
						stop_for_seconds = true;

					}

					// Any waypoint without is_stab_walk resets speed to 5; a later change_chunk
					// flag still raises it to 10, and a stab-walk waypoint keeps 1.
					if (!target_transform.GetComponent<speed_giver>().is_stab_walk) {
						speed = 5f;
					}
					
					// Returning here skips wait_and_assign, so no next waypoint is chosen after
					// the hand-off.
					if (target_transform.GetComponent<speed_giver>().is_action_point) {
						GameObject.FindGameObjectWithTag ("breath").SendMessage ("switch_to_ist_person", target_transform);
						gameObject.SetActive (false);
						return;
					}
					
					
					if (target_transform.GetComponent<speed_giver>().is_tank_action_point) {
						GameObject.FindGameObjectWithTag ("breath").SendMessage ("switch_to_tank",target_transform);
						gameObject.SetActive (false);
						return;
					}
					
					if (target_transform.GetComponent<speed_giver>().is_change_chunk) {
						GameObject.FindGameObjectWithTag ("env").SendMessage ("change_chunk", target_transform.GetComponent<speed_giver>().chunk_to_change_numeber);
						GameObject.FindGameObjectWithTag ("breath").SendMessage ("fade_in_call");
						speed = 10f;
					}
					
					if (target_transform.GetComponent<speed_giver>().is_reached_chunk) {
						GameObject.FindGameObjectWithTag ("breath").SendMessage ("fade_out_call");
						speed = 5f;
					}
					
					// The coroutine yields before assign_pos, so the true set on the next line
					// holds this frame and assign_pos clears it on the next.
					StartCoroutine (wait_and_assign ());
					stop_for_seconds = true;

					
				}
			}
		}
	}
	
	
	public void take_cover ()
	{
	}




	IEnumerator wait_and_assign ()
	{
		yield return null;
		assign_pos ();
	}

	public void assign_pos ()
	{

		
		target_index++;
		// Past the last waypoint the waypoints after the holder are reversed and the walk goes back.
		// With [P, A, B] at B, it becomes [P, B, A] and the target is A.
		if (target_index >= pos_to_move.Length) {
			target_index = 2;

			// Swaps index i with Length-i for i from 1 up to below (Length+1)/2, reversing indices
			// 1 to Length-1 and leaving the holder at 0; with Length 3 only i=1 runs, swapping 1
			// and 2.
			for (int swap_index = 1; swap_index < (pos_to_move.Length + 1) / 2; swap_index++) {
				
				Transform temp_pos = pos_to_move [swap_index];
				pos_to_move [swap_index] = pos_to_move [pos_to_move.Length - swap_index];
				pos_to_move [pos_to_move.Length - swap_index] = temp_pos;
				
			}
		}
		target_transform = pos_to_move [target_index];
		stop_for_seconds = false;

	}


	void OnDestroy ()
	{
		StopCoroutine ("wait_and_assign");



	}


	public void give_next_pos ()
	{
		assign_pos ();
	}
	
	/// <summary>
	/// Touching a glow_weapon collider records its id through game_data and destroys that object
	/// after its own destroy_time.
	/// </summary>
	void OnTriggerEnter (Collider obj)
	{
		if (obj.tag == "glow_weapon") {
			game_data.Instance.set_ist_weapon_no (obj.gameObject.GetComponent<my_weapon_no> ().id);
			Destroy (obj.gameObject, obj.gameObject.GetComponent<my_weapon_no> ().destroy_time);
		}
	}
	
	
	
}
