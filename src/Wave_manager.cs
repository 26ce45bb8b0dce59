/*
 * Places towers, then steps through enemy waves and level chunks. Start instantiates each non-null
 * tower at consecutive tower_pos slots from a random one, wrapping back to slot 0.
 * enable_next_wave activates the next wave, notifies the spawner and the tagged target manager,
 * and either sets the tank speed or schedules a third-person switch two seconds later; once waves
 * run out it sets GameManager.waves_completed. change_chunk stores an index and 1.5 seconds later
 * leaves only that chunk enabled.
 */
using UnityEngine;

public class Wave_manager : MonoBehaviour {


	public GameObject[] wave = new GameObject[0];
	public GameObject[] level_fail_gizmo = new GameObject[0];

	

	private int gizmo_counter = 0;
	
	public GameObject[] tower = new GameObject[0];
	public Transform[] tower_pos = new Transform[3];

	private int wave_count = 0;

	public GameObject[] chunks;

	private int number_of_chunk_to_enable;

	private bool have_wave = true;
	// Use this for initialization
	void Start () {

		// Example: with three slots and random 2, towers go to slots 2, 0, 1; a null entry uses no
		// slot.
		int random = Random.Range (0, tower_pos.Length);
		foreach (GameObject obj in tower) {
			if (obj != null) {
				if (random >= 0 && random < tower_pos.Length) {
					Instantiate (obj, tower_pos [random].position, tower_pos [random].rotation);
					random++;
				}
			}

			if (random >= tower_pos.Length) {
				random = 0;
			}
		}



		enemy_spawner_script = GameObject.FindGameObjectWithTag ("enemy_spawner").GetComponent<enemy_spawner> ();



	}

	// Update is called once per frame
	void Update () {

	}

	private enemy_spawner enemy_spawner_script;

	public void enable_next_wave ()
	{
		if (wave.Length == 0) {
			GameManager.waves_completed = true;
			return;
		}

		if (wave.Length <= wave_count) {

			GameManager.waves_completed = true;
			return;
		}


		// A null wave entry leaves wave_count unchanged, so later calls stop at that same entry.
		if (wave [wave_count] != null && have_wave) {

			wave [wave_count].SetActive (true);
			
			enemy_spawner_script.replace_enemies ();

			GameObject.FindGameObjectWithTag("target_manager_for_enemy").SendMessage("new_wave_gen");

			if(player_switcher.tank_action_started)
			{
				RTCTankController.value_to_move = 0.1f;
			} 
			else
			
				Invoke ("call_third_peson_switch",2);


			

			wave_count++;
			have_wave = false;

			gizmo_counter++;

			have_wave = true;
		}
	}

	void call_third_peson_switch ()
	{
		GameObject.FindGameObjectWithTag ("breath").SendMessage ("switch_to_3rd_person");
	}

	void call_tank_switch ()
	{
		GameObject.FindGameObjectWithTag ("breath").SendMessage ("switch_to_tank");
	}



	public void show_enemy ()
	{
		wave [wave_count].SetActive (true);
		wave_count++;
		have_wave = true;
	}


	//for the change of chunks

	public void change_chunk (int temp)
	{
		number_of_chunk_to_enable = temp;

		// some_time reads number_of_chunk_to_enable when it fires, so a second call within 1.5
		// seconds changes which chunk both invocations enable.
		Invoke ("some_time",1.5f);
	}

	public void some_time ()
	{
		disable_all_chunks ();

		chunks [number_of_chunk_to_enable].SetActive (true);


	}

	public void disable_all_chunks ()
	{
		foreach (GameObject chunk in chunks) {
			chunk.SetActive (false);
		
		}
	}
}
