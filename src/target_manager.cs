/*
 * Gives shooters a point to aim at. After each reset, the first call returns the first_person
 * player, and later calls return a random transform from pos. Until
 * player_switcher.tank_action_started is set, pos is reloaded from the children of the object
 * tagged "pos". new_wave_gen resets the count so the next caller aims at the player again.
 */
using UnityEngine;

public class target_manager : MonoBehaviour {

	public Transform[] pos;

	array_start_pos env_script;
	int iteration;
	// Use this for initialization
	void Start () {
		env_script = GameObject.FindGameObjectWithTag ("env").GetComponent <array_start_pos>();
		iteration = 0;

	}

	public Transform give_me_pos_to_shoot(){
		if (!player_switcher.tank_action_started) {
			// GetComponentsInChildren also returns the "pos" object's own transform, so it can be
			// chosen too.
			pos = GameObject.FindGameObjectWithTag ("pos").GetComponentsInChildren<Transform> ();
		}
		iteration++;
		// Only the first call after a reset returns the player. For example, calls 1, 2 and 3 give
		// the player, then two random points.
		if (iteration == 1) { //show that one to player now
			return GameObject.FindGameObjectWithTag ("first_person").transform;
		}
			int rand = UnityEngine.Random.Range (0, pos.Length);
			return pos [rand];

	}

	public void new_wave_gen(){
		if (!player_switcher.tank_action_started) {

			pos = GameObject.FindGameObjectWithTag ("pos").GetComponentsInChildren<Transform> ();
		}
		// Resetting iteration makes the next give_me_pos_to_shoot call aim at the player again.
		iteration = 0;
	}
}
