/*
 * Drives a humvee with a NavMeshAgent to an end point tagged "humvee_end_pos". It stops there and
 * tells its weapon to start firing. enemy_spawner sends set_spawn_id before Start runs, so Start
 * uses that index for the end point when it is valid. explode destroys the humvee at once, while
 * damage destroys it only after more than 100 damage. Both count the kill once in GameManager and
 * can leave a wreck prefab in its place.
 */
using UnityEngine;

public class humvee_controller : MonoBehaviour {

	class_of_trans start_pos_script;
	class_of_trans end_pos_script;
	UnityEngine.AI.NavMeshAgent agent ;
	int max_start_pos;
	int max_end_pos;
	bool is_moving;
	Vector3 target_point;
	int counter;
	float stopping_distance;
	public GameObject weapon;
	public GameObject destroyed_car;
	public GameObject air_strike_explosion;
	bool is_destroyed;


	int total_health = 100;
	int my_pos_id = -1;
	// Use this for initialization
	void Start () {

		is_destroyed = false;
		start_pos_script =GameObject.FindGameObjectWithTag ("humvee_spawn_pos").GetComponent<class_of_trans> ();
		end_pos_script =GameObject.FindGameObjectWithTag ("humvee_end_pos").GetComponent<class_of_trans> ();
		max_start_pos = start_pos_script.trasn.Length;
		max_end_pos = end_pos_script.trasn.Length;
		agent = this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ();
		int new_arget;
		// Uses the spawn index as the end index when it is set and in range. Otherwise it picks
		// any end point. For example, with 3 end points a spawn id of 4 falls back to a random
		// pick from 0 to 2.
		if (my_pos_id == -1 || my_pos_id >= max_end_pos) {
			new_arget = UnityEngine.Random.Range (0, max_end_pos);
		} else {
			new_arget = my_pos_id;
		}
		agent.SetDestination (end_pos_script.trasn [new_arget].position);
		target_point = end_pos_script.trasn [new_arget].position;
		// Float Range, so the speed is anywhere from 7 to 9.
		agent.speed = UnityEngine.Random.Range (7f,9f);
		is_moving = true;

		// The int form gives a whole number from 5 to 14, and this is how close the humvee stops.
		stopping_distance = UnityEngine.Random.Range (5,15);
	}
	
	// Update is called once per frame
	void Update () {
		if (is_moving) {
			counter++;
			// Distance is checked on every fifth frame. is_moving only ever becomes false, so the
			// humvee stops and starts firing once.
			if (counter >= 5) {
				counter = 0;

				float dist = Vector3.Distance (this.gameObject.transform.position, target_point);
				if(dist <= stopping_distance){
					agent.Stop ();
					is_moving = false;
					if(weapon != null){
						weapon.SendMessage ("start_firing");
					}
				}
			}
		} else {
		
		}
	}

	public void explode(){
		// Destroys the humvee at once, whatever its health, and without the air-strike effect that
		// damage adds.
		if (is_destroyed == false) {
			is_destroyed = true;
			GameManager.humvee_destroyed++;
			if (destroyed_car != null) {
				GameObject destroyed_car_ref = (GameObject)Instantiate (destroyed_car, this.gameObject.transform.position, Quaternion.identity);
				// The wreck copies the humvee's facing so it lines up with where the humvee stood.
				destroyed_car_ref.transform.localEulerAngles = this.gameObject.transform.localEulerAngles;
				Destroy (this.gameObject);
			} else {
				Destroy (this.gameObject);
			}
		}
	}


	public void damage(int damage_amount){

	
		if (is_destroyed) {
			return;
		}

		//reduce health
		total_health -= damage_amount;
		// Starting from 100 health, the humvee is destroyed once the total damage passes 100, for
		// example 60 and then 41.
		if (total_health<0 && !is_destroyed) {

			is_destroyed = true;
			GameManager.humvee_destroyed ++;
			if (destroyed_car != null) {
				GameObject destroyed_car_ref = (GameObject)Instantiate (destroyed_car, this.gameObject.transform.position, Quaternion.identity);
				destroyed_car_ref.transform.localEulerAngles = this.gameObject.transform.localEulerAngles;

				if (air_strike_explosion != null) {
					Instantiate (air_strike_explosion, this.gameObject.transform.position, Quaternion.identity);
				}
				Destroy (this.gameObject);
			} else {
				if (air_strike_explosion != null) {
					Instantiate (air_strike_explosion, this.gameObject.transform.position, Quaternion.identity);
				}

				Destroy (this.gameObject);
			}
		}
	}


	public void set_spawn_id(int id){
		// Sent by enemy_spawner.make_humvee right after Instantiate, so Start already sees the id.
		my_pos_id = id;
	}
}
