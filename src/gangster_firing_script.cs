/*
 * Drives a shooter through its Animator and fires a bullet on the frames its "shooting_state" is
 * playing. Start picks a target with target_tag and calls start_attack after a random delay of up
 * to 3 s. LateUpdate fires while that state plays, and check_end_state moves between shooting and
 * crouching as the states end. After more than 10 shots, shooting pauses for up to 1 s and
 * again_start resumes it. Firing stops for good when no target is found or stop_firing is called.
 */
using UnityEngine;
using System.Collections;

public class gangster_firing_script : MonoBehaviour {

	//animation 	
	string[] states = new string[]{"shooting_state", "crouch_state","hit_state","idle_1"};
	string current_state_name = string.Empty;
	int max_shooting_allowed = 5;
	public Animator anim_controller;

	public  GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	bool wait;



	public Transform muzzle;
	int shoot_counter;
	bool golden_bullet_start;
	bool waiting_end_state;
	int bullet_count;
	int bullet_count_extra;
	bool wait_for_anim_start;
	int counter;
	int temp;

	public string target_tag ;
	GameObject final_go ;
	Vector3 final_target ;

	GameObject enemy_alarm_manager_obj;

	int temp_int;

	bool once;
	bool stop_forcely;
	// Use this for initialization
	void Start () {
		firing_GO_target ();
		enemy_alarm_manager_obj = GameObject.FindGameObjectWithTag ("alarm_manager");
		float delay = UnityEngine.Random.Range (0f,3f);
		Invoke ("start_attack",delay);



	}

	public void again_start(){
		// Starts at -1 so the counter stays clear of the pause check in LateUpdate for a while
		// before it passes 10 again.
		shoot_counter=-1;
		anim_controller.SetBool ("shoot" , true);
		anim_controller.SetBool ("attack" , true);
		once = false;
	}

	void LateUpdate () {
		if (stop_forcely) {
			return;
		}
		if (this.gameObject.tag == "dead_soldier") {
			return;
		}
		if (golden_effect_controller.is_golden_bullet) {
			return;
		}

		if (game_data.is_game_end) {
			return;
		}

		if (golden_bullet_start) {
			golden_bullet_start = false;
		}

		// Pause after more than 10 shots. once stops a second Invoke from being queued until
		// again_start clears it.
		if (shoot_counter > 10 && !once) {
			once = true;
			anim_controller.SetBool ("shoot", false);
			anim_controller.SetBool ("attack", false);
			float delay = UnityEngine.Random.Range (0f,1f);
			Invoke ("again_start",delay);

			shoot_counter++;

			return;
		}


		if (waiting_end_state) {
			if (wait_for_anim_start) {
				// Fires only while the Animator's base layer is in the state being waited for.
				if (anim_controller.GetCurrentAnimatorStateInfo (0).IsName (current_state_name)) {
					// wait is false on the first matching frame, so bullets start only after
					// true_bool has run, about 0.005 s later.
					if (wait) {
						GameObject b1 = (GameObject)Instantiate (bullet_prefab, bullet_fire_pos.position, Quaternion.identity);
		
						// Each shot raises the shared enemy bullet count, then asks the alarm
						// manager to check its sound.
						enemy_alarm_manager.bullets_count_enemy ++;
						enemy_alarm_manager_obj.SendMessage ("check_for_sound");
						enemy_bullet_mover enmy_bullet = b1.GetComponent<enemy_bullet_mover> ();

						StartCoroutine (flash_the_muzzel ());

						if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
							GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_fire_sound");
						}
						anim_controller.speed = 0.7F;
						shoot_counter++;
						bullet_count_extra ++;
						// Without a target the bullet's target is not set here. With one, the shot
						// aims 2 units above the spot stored when the target was picked.
						if (final_go != null) {
							transform.LookAt (final_target);
							enmy_bullet.target = new Vector3(final_target.x , final_target.y + 2F , final_target.z);
						}
					}

					Invoke ("true_bool", 0.005f);

				} else {

				}
			}
		}
	}

	void true_bool(){
		wait = true;
	}
	public void start_attack(){
		// Int Range(1, 5) gives 1 to 4 shooting cycles before crouching.
		max_shooting_allowed = UnityEngine.Random.Range(1,5);

		anim_controller.SetBool ("hide" , true);
		anim_controller.SetBool ("attack" , true);
		anim_controller.SetBool ("shoot" , true);


		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states [0];
	}

	IEnumerator flash_the_muzzel(){
		muzzle.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.01F);
		muzzle.gameObject.SetActive (false);

	}

	public void check_end_state(){
		// Acts only once the Animator has left the state being waited for. Staying in
		// shooting_state is counted against max_shooting_allowed, and going past it leads to
		// crouch_state with the shoot bools off.
		if (!anim_controller.GetCurrentAnimatorStateInfo (0).IsName (current_state_name)) {
			waiting_end_state = false;
			if (current_state_name == states [0]) {
				shoot_counter ++;
				if (shoot_counter <= max_shooting_allowed) {
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states [0];

				} else {
					shoot_counter=0;
					anim_controller.SetBool ("shoot" , false);
					wait = false;
					anim_controller.SetBool ("attack" , false);
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states [1];
				}

			}
		}
		// Range(5, 7) gives 5 or 6, so start_attack runs on half of the calls, whatever the state.
		int temp_random_value = UnityEngine.Random.Range(5,7);

		if (temp_random_value % 6 == 0) {
			start_attack ();
		}
	}
	public void stop_firing(){
		stop_forcely = true;
	}

	public void firing_GO_target(){
		GameObject[] allo_objects  = GameObject.FindGameObjectsWithTag (target_tag);
		// The target's position is read once here and not tracked afterwards. With no tagged
		// objects, stop_forcely makes LateUpdate return from then on.
		if (allo_objects != null && allo_objects.Length > 0) {
			int chosen_value = UnityEngine.Random.Range (0, allo_objects.Length);
			final_go = allo_objects [chosen_value];
			final_target = final_go.transform.position;

		} else {
			stop_forcely = true;
		}
	}
}
