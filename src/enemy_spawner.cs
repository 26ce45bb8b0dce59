/*
 * Runs the enemy waves for the current level: it waits until few soldiers are left, tells the env
 * object's root to show the next wave, then adds at most one helicopter and one humvee per wave.
 * Awake sets the level's rocket total and passes it to the in-game GUI. Start caches the
 * spawn-point holders that Update and the spawn methods read. Update repeats a cycle of three
 * steps, kept apart by can_gen_enemies and wave_active. On the last wave it spawns every
 * helicopter and humvee the level has left.
 */
using UnityEngine;
using System;

public class enemy_spawner : MonoBehaviour {
	public int[] number_of_waves;
	public GameObject enemy_soldier_prefab;
	string enemy_tag="enemy_soldier";
	/// <summary>
	/// Static, so other scripts read it without a reference to this spawner. Awake sets it before
	/// any Start runs.
	/// </summary>
	public static int max_rockets;
	int min_enemies;
	array_start_pos start_positions_script;
	int counter;
	bool can_gen_enemies;
	int number_to_generate;
	int start_rand;
	int max_start_pos;
	[HideInInspector]
	public  bool waves_completed;
	int current_wave;
	int max_waves;
	int level_no;
	public GameObject humvee_prefab;
	public int[] number_of_humvees;
	class_of_trans start_pos_script;
	int max_humvee_start_pos;
	int humvee_rand_pos;
	int humvee_generated;
	public int[] number_of_helis;
	class_of_trans heli_start_pos;
	int max_heli_start_pos;
	int ran_heli_start_pos;
	int heli_generated;
	public GameObject heli_prefab;
	public int[] max_number_of_waves;
	int max_of_wave;
	InGameGUI gui_script;
	array_start_pos env_script;
	bool wave_active;
	void Awake(){
		// Level 0 is read as level 1, so every array below is indexed from 1 upwards.
		level_no = GameManager.level_no ;
		if (level_no == 0) {
			level_no = 1;
		}

		// An out-of-range level falls back to 3 rockets instead of reading past the end of either
		// array.
		if (level_no < number_of_helis.Length && level_no < number_of_humvees.Length) {
			max_rockets = number_of_helis [level_no] + number_of_humvees [level_no];
		} else {
			max_rockets = 3;
			Debug.Log ("problem is with the level number and array in enemy_spawner");
		}

		if (!PlayerPrefs.HasKey ("saved_missiles")) {
			PlayerPrefs.SetInt ("saved_missiles",0);
		}
		if (GameObject.FindGameObjectWithTag ("ingamegui") != null) {
			gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
			// The GUI gets the level's own total before the saved missiles are added. For example,
			// 1 helicopter plus 2 humvees shows 3 there, and with 4 saved missiles max_rockets
			// becomes 7.
			gui_script.total_level_rockets = max_rockets;
		} else {
			Debug.Log ("enemy spawner::: issue in finding ingamegui script");
		}

		int saved_missile = PlayerPrefs.GetInt ("saved_missiles", 0);
		max_rockets = saved_missile + max_rockets;
			

	}
	void Start () {
		waves_completed=false;
		
		can_gen_enemies  = false;
		start_positions_script = GameObject.FindGameObjectWithTag ("env").GetComponent<array_start_pos> ();
		max_start_pos = start_positions_script.array_enemy_pos.Length;
		// number_of_waves must hold an entry for level_no, or this line throws.
		max_waves = number_of_waves [level_no];
		current_wave = 0;

		start_pos_script = GameObject.FindGameObjectWithTag ("humvee_spawn_pos").GetComponent<class_of_trans> ();
		max_humvee_start_pos = start_pos_script.trasn.Length;
		// Random.Range with int bounds leaves out the upper bound, so the index is always a valid
		// slot of trasn. make_humvee then steps on from here in turn.
		humvee_rand_pos = UnityEngine.Random.Range (0,max_humvee_start_pos);



		heli_start_pos = GameObject.FindGameObjectWithTag ("heli_spawn_pos").GetComponent<class_of_trans> ();
		max_heli_start_pos = heli_start_pos.trasn.Length;
		ran_heli_start_pos = UnityEngine.Random.Range (0, max_heli_start_pos);

		// Falls back to a random maximum of 10 to 14, since the int form of Range leaves out 15.
		if (level_no < max_number_of_waves.Length  && level_no > 0) {
			max_of_wave = max_number_of_waves [level_no];
		} else {
			max_of_wave = UnityEngine.Random.Range(10,15);
			Debug.Log ("maximum number of waves is not defined in aray");
		}
		number_to_generate = number_of_waves [level_no];
		env_script = GameObject.FindGameObjectWithTag ("env").GetComponent<array_start_pos> ();
		enemy_tag = "enemy_soldier";
	}
	
	// Update is called once per frame
	void Update () {
		// Waiting step. Once counter reaches 5, and it is not reset here, both tags are counted on
		// every frame. The next wave is armed only when neither tag has more than min_enemies
		// objects left.
		if (!can_gen_enemies) {
			counter++;
			if (counter >= 5) {
				GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag (enemy_tag);
				GameObject[] other_enemies = GameObject.FindGameObjectsWithTag ("Enemy");
				if (enemy_soldiers.Length <= min_enemies && other_enemies.Length <= min_enemies) {
					wave_active = true;
					start_rand = UnityEngine.Random.Range (0, max_start_pos);
					start_rand = 0;
					can_gen_enemies = true;
				} else {
				}
			} else {
				
			}
		} else {
			// Second step, one frame later: the root of the env object gets "enable_next_wave",
			// which no receiver has to answer. start_rand then moves on and wraps to 0 at
			// max_start_pos.
			if (wave_active) {
				start_positions_script.gameObject.transform.root.SendMessage ("enable_next_wave", SendMessageOptions.DontRequireReceiver);
				wave_active = false;
				start_rand++;
				if (start_rand >= max_start_pos) {
					start_rand = 0;
				}
			}else{
				// Third step: can_gen_enemies goes back to false, so the next frame starts the
				// wait again. This wave adds at most one helicopter and one humvee.
				can_gen_enemies = false;
				current_wave++;

				if (heli_generated < number_of_helis [level_no]) {
					make_heli ();
					heli_generated++;
				}
				if (humvee_generated < number_of_humvees [level_no]) {
					make_humvee ();
					humvee_generated++;
				}

				// Last wave reached: the loops top up both counts. For example, if 3 humvees are
				// set and 1 was made, 2 more spawn on this frame.
				if (current_wave >= max_waves) {
					while(humvee_generated < number_of_humvees [level_no]){
						make_humvee ();
						humvee_generated++;
					}

					while(heli_generated < number_of_helis [level_no]){
						make_heli ();
						heli_generated++;
					}
				}
			}
		}
	}//update end

	public void next_wave(){
	}

	public void make_humvee(){
		if (humvee_prefab != null) {
			// SendMessage runs at once, before the new humvee's Start, so humvee_controller
			// already holds this index when it picks its end point.
			GameObject new_humvee = (GameObject)Instantiate (humvee_prefab, start_pos_script.trasn [humvee_rand_pos].position, Quaternion.identity);
			new_humvee.SendMessage ("set_spawn_id", humvee_rand_pos);

			humvee_rand_pos++;
			if (humvee_rand_pos >= max_humvee_start_pos) {
				humvee_rand_pos = 0;
			}
		}
	}

	/// <summary>
	/// Same round-robin over heli spawn points as make_humvee, but the index goes out as
	/// "my_spawn_id".
	/// </summary>
	public void make_heli(){
		if (heli_prefab != null) {
			GameObject new_heli = (GameObject)Instantiate (heli_prefab, heli_start_pos.trasn [ran_heli_start_pos].position, Quaternion.identity);
			new_heli.SendMessage ("my_spawn_id", ran_heli_start_pos);
			ran_heli_start_pos++;
			if (ran_heli_start_pos >= max_heli_start_pos) {
				ran_heli_start_pos = 0;
			}
		}
	}

	public void invoke_humvees(){
		 // Picks a new random first spawn point, then schedules one humvee every 10 s: at 10, 20,
		 // 30 s and so on. make_humvee does not raise humvee_generated.
		 humvee_rand_pos = UnityEngine.Random.Range (0,max_humvee_start_pos);
		if (number_of_humvees [level_no] > 0) {
			for (int i=1; i <= number_of_humvees [level_no]; i++) {
				Invoke ("make_humvee", i * 10);
			}
		}
	}
	public void invoke_heli(){
		// Schedules helicopters at 12 s steps: 12, 24, 36 s.
		for (int i=1; i <= number_of_helis[level_no]; i++) {
			Invoke ("make_heli", i * 12);
		}
	}

	/// <summary>
	/// Tells each soldier of the wave just shown its route: the index of a route in dest_wand's
	/// array_class_of_trans, taken in turn.
	/// </summary>
	public void replace_enemies(){
		GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag (enemy_tag);
		int routes = GameObject.FindGameObjectWithTag ("dest_wand").GetComponent<array_class_of_trans> ().class_of_trans_array.Length;
		for (int i = 0; i < enemy_soldiers.Length; i++) {
			// Routes are handed out in turn. For example, 5 soldiers over 3 routes get 0, 1, 2, 0,
			// 1. With zero routes the modulo throws.
			enemy_soldiers [i].SendMessage ("my_spawn_id", i % routes);
		}
	}
}
