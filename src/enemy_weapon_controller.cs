/*
 * Aims an enemy gun at the first_person object and fires on a timer once the player comes within
 * min_distance, or once start_firing is called. Update returns early unless the GUI is in game
 * mode and no airstrike is running. It turns the gun to the player, checks the distance, and then
 * calls shoot on each frame. A weapon with has_rocket switches at random between bullets at
 * fire_rate and rockets every 3 s. can_fire_change rerolls the mode after 50 bullets or after each
 * rocket.
 */
using UnityEngine;
using System.Collections;

public class enemy_weapon_controller : MonoBehaviour {

	//weapons
	public bool can_show_muzzle;
	public bool can_play_fire_sound;
	public AudioClip fir_sound;
	public GameObject bullet_prefab;
	public Transform[] bullet_pos;

	public bool has_rocket;
	public GameObject rocket_prefab;
	public Transform[] muzzle;

	public float min_distance;

	// references
	Transform player; 
	Vector3 player_pos;
	int counter;
	bool can_fire;
	/// <summary>
	/// Minimum number of seconds between shots. For rocket weapons it is overwritten with whichever
	/// of the two rates is in use.
	/// </summary>
	public float fire_rate = 0.04F;
	float next_fire_time;

	float simple_fire_rate ; 
	float rocket_fire_rate ;
	bool fire_rocket_on;
	int number_of_fire;
	InGameGUI gui_script;
	int bullet_counter;

	void Start () {
		if (GameObject.FindGameObjectWithTag ("first_person") != null) {
			
			player = GameObject.FindGameObjectWithTag ("first_person").transform;
			player_pos = player.position;
		}
				
		if (has_rocket) {
			// Keeps the inspector rate so can_fire_change can go back to it after rocket mode.
			simple_fire_rate = fire_rate;
			rocket_fire_rate = 3F;

			// Int Range(0, 2) gives 0 or 1, so each mode has an even chance.
			switch (UnityEngine.Random.Range (0, 2)) {
			case 0:
				fire_rocket_on = false;
				fire_rate = simple_fire_rate;
				break;
			case 1:
				fire_rocket_on = true;
				fire_rate = rocket_fire_rate;
				break;
			}
		}
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
	}
	// Update is called once per frame
	void Update () {
		// gui_script is looked up only in Start, so an "ingamegui" object has to exist by then.
		if (gui_script.Mode != UIMode.Game) {
			return;
		}
		if (InGameGUI.is_airstrike_start) {
			return;
		}

		if (GameObject.FindGameObjectWithTag ("first_person") != null) {
			player = GameObject.FindGameObjectWithTag ("first_person").transform;
			player_pos = player.position;
			transform.LookAt (player_pos);
			if (!can_fire) {
				counter++;
				// The counter is reset here, so the distance is measured on every fifth frame
				// only. It is measured to the root object, not to the gun itself. Once in range,
				// can_fire stays true.
				if (counter >= 5) {
					counter = 0;
					float dist = Vector3.Distance (player.transform.transform.position, transform.root.gameObject.transform.position);
					if (dist < min_distance) {
						can_fire = true;
					}
				}
			} else {
				shoot ();
			}
		} else {
			if (GameObject.FindGameObjectWithTag ("first_person") != null) {
				player = GameObject.FindGameObjectWithTag ("first_person").transform;
				player_pos = player.position;
			}
		}

	}


	public void shoot(){
		if (!has_rocket) {
			// A shot needs Time.time to pass the last shot time plus fire_rate. For example, a
			// shot at 2.00 s with a rate of 0.04 allows the next one after 2.04 s.
			if (Time.time > next_fire_time + fire_rate) {
				next_fire_time = Time.time;
				int index = UnityEngine.Random.Range (0, bullet_pos.Length);
				GameObject b1 = (GameObject)Instantiate (bullet_prefab, bullet_pos [index].position, Quaternion.identity);
				
				if (can_play_fire_sound) {
					GetComponent<AudioSource> ().PlayOneShot (fir_sound, 1F);
				}
				if (can_show_muzzle) {
					// flash_the_muzzel uses muzzle[0] and muzzle[1], so it needs two muzzle
					// entries.
					StartCoroutine (flash_the_muzzel ());
				}
				
				enemy_bullet_mover enmy_bullet = b1.GetComponent<enemy_bullet_mover> ();
				
				// Int Range(0, 4) adds 0 to 3 units to x and y, so shots scatter up and to one
				// side of the player.
				enmy_bullet.target = new Vector3 (player_pos.x + UnityEngine.Random.Range (0, 4), player_pos.y + UnityEngine.Random.Range (0, 4), player_pos.z);
			}
		} else {
			
			if (!fire_rocket_on) {
				if (Time.time > next_fire_time + fire_rate) {
					next_fire_time = Time.time;
					int index = UnityEngine.Random.Range (0, bullet_pos.Length);
					GameObject b2 = (GameObject)Instantiate (bullet_prefab, bullet_pos [index].position, Quaternion.identity);
					
					if (can_play_fire_sound) {
						GetComponent<AudioSource> ().PlayOneShot (fir_sound, 1F);
					}		
					
					enemy_bullet_mover enmy_bullet = b2.GetComponent<enemy_bullet_mover> ();
					enmy_bullet.target = new Vector3 (player_pos.x + UnityEngine.Random.Range (0, 4), player_pos.y + UnityEngine.Random.Range (0, 4), player_pos.z);
					
					number_of_fire++;
					// In bullet mode the mode is rerolled after 50 shots.
					can_fire_change (50);
					bullet_counter++;
					if (bullet_counter == 1) {
					}
				}
			} else {
				if (Time.time > next_fire_time + fire_rate) {
					next_fire_time = Time.time;
					int index = UnityEngine.Random.Range (0, bullet_pos.Length);
					GameObject b2 = (GameObject)Instantiate (rocket_prefab, bullet_pos [index].position, Quaternion.identity);
					
					enemy_bullet_mover enmy_bullet = b2.GetComponent<enemy_bullet_mover> ();
					enmy_bullet.target = new Vector3 (player_pos.x + UnityEngine.Random.Range (0, 4), player_pos.y + UnityEngine.Random.Range (0, 4), player_pos.z);
					// Only rockets are turned to face their target.
					b2.transform.LookAt (enmy_bullet.target);
					
					number_of_fire++;
					// A limit of 1 rerolls the mode after every rocket.
					can_fire_change (1);
				}
			}
		}
	}
	public void start_firing(){
		// Sets can_fire directly, skipping the distance check in Update.
		can_fire = true;
	}

	public void can_fire_change(int max){
		// At the limit the shot count restarts at 0 and the mode is picked again with even odds.
		// It may pick the same mode again.
		if (number_of_fire >= max) {
			number_of_fire = 0;
			switch (UnityEngine.Random.Range (0, 2)) {
			case 0:
				fire_rocket_on = false;
				fire_rate = simple_fire_rate;
				break;
			case 1:
				fire_rocket_on = true;
				fire_rate = rocket_fire_rate;
				break;
			}
		}
	}

	public void get_player_pos(){
		// Looks up the "Player" tag, not "first_person" as Update does.
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		player_pos = player.position;
	}

	IEnumerator flash_the_muzzel(){
		muzzle [0].gameObject.SetActive (true);
		muzzle [1].gameObject.SetActive (true);
		yield return new WaitForSeconds(0.1F);
		muzzle [0].gameObject.SetActive (false);
		muzzle [1].gameObject.SetActive (false);
	}
}//main class end
