/*
 * Flies a spawned strike object past the player tagged first_person and kills tagged enemies.
 * Start places it 50 units back along InverseTransformDirection(forward), aims it at the player,
 * requests a sound, and schedules its destruction after 8 seconds. After 1.5 seconds make_runable
 * lets Update move it toward a point 150 units ahead at 120 units per second. On the first moving
 * frame it messages every Enemy object at once, and every enemy_soldier object one per 0.1
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class air_strike_movement : MonoBehaviour {



	private Transform player_trans;
	private Vector3 start_pos;
	private Vector3 final_pos;

	private bool can_move = false;

	private bool call_destruction = false;
	// Use this for initialization
	void Start () {
		if (GameObject.FindGameObjectWithTag ("first_person")) {
			player_trans = GameObject.FindGameObjectWithTag ("first_person").transform;


			start_pos = player_trans.position - transform.InverseTransformDirection (Vector3.forward) * 50;
			final_pos = player_trans.position + transform.InverseTransformDirection (Vector3.forward) * 150;

			transform.position = start_pos;
			transform.LookAt (player_trans.position);

			if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_request_air_support");
			}

			Invoke ("make_runable",1.5f);
			Destroy (gameObject, 8);
		} else {
			Debug.Log ("Player not found");
			Destroy (gameObject, 8);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (!can_move) {
			return;
		}


		if (player_trans != null) {
			transform.position = Vector3.MoveTowards (transform.position, final_pos, 120 * Time.deltaTime);
			if(!call_destruction)
			{
				call_destruction = true;
				destroy_heli ();
				StartCoroutine(destroy_all_enemies());
			}



		}
	}

	public void destroy_heli ()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");

		if (enemies.Length > 0) {
			
			foreach (GameObject obj in enemies) {
				// DontRequireReceiver lets objects without a die_with_air_strike method receive
				// the message without an error.
				obj.SendMessage ("die_with_air_strike",SendMessageOptions.DontRequireReceiver); // send the message

			}
		}

	}


	public void make_runable ()
	{
		can_move = true;
	}

	public IEnumerator destroy_all_enemies ()
	{
		GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		
		if (enemy_soldiers.Length > 0) {
			
			foreach (GameObject enemy_obj in enemy_soldiers) {
				if (enemy_obj != null) {
					enemy_obj.SendMessage ("die_with_air_strike",SendMessageOptions.DontRequireReceiver); // send the message
					
				}
				// The delay spaces soldier deaths 0.1 seconds apart; the null check skips any
				// destroyed in the meantime.
				yield return new WaitForSeconds (0.1f);
				
			}
		}
		
	}
}
