/*
 * Drives a soldier that stays where it was placed, or, for a paratrooper, drops from 50 units
 * above that spot. It turns toward where the player stood when the soldier started and fires a
 * bullet each time its firing clip restarts. Damage arrives through bullet triggers and through
 * public methods such as explode, damage, damage_is and die_with_air_strike. Each subtracts
 * health, and at zero or below plays a death clip and calls died_actions. is_dead stops Update,
 * and is_soldier_dead keeps the damage methods from handling a death twice. Awake sets
 * target_point before Start, which keeps it only for paratroopers.
 */
using UnityEngine;
using System.Collections;

public class enemy_controller : MonoBehaviour {

	GameObject player;
	/// <summary>
	/// Captured once in Start, so the soldier aims at the player's starting position, not where the
	/// player moves later.
	/// </summary>
	Vector3 player_pos;

	public Transform cam_transform;
	dest_positions dest_script;
	private UnityEngine.AI.NavMeshAgent agent;

	/// <summary>
	/// True until shooting begins. While true a paratrooper keeps descending; once false, Update
	/// turns the soldier toward player_pos every frame.
	/// </summary>
	bool is_running;
	int health_value = 100;
	string current_animation;
	/// <summary>
	/// Set on death and checked first in Update. is_soldier_dead is set separately in died_actions
	/// and gates the damage methods.
	/// </summary>
	bool is_dead;
	Vector3 target_point;
	/// <summary>
	/// Frame counter that makes the paratrooper descent run only every fifth frame.
	/// </summary>
	int counter;
	bool is_soldier_dead;
	/// <summary>
	/// Counts bullets fired so that every fifth one can be aimed straight at player_pos.
	/// </summary>
	int bullet_count;
	[HideInInspector]
	public int my_pos_id = -1;
	InGameGUI gui_script;

	/// <summary>
	/// Indices used here: 7 plays at start, 5 is the firing clip (each restart spawns a bullet), 4
	/// plays on most deaths and 6 on an explosion death.
	/// </summary>
	public string[] animations;
	public Animation anim;
	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	public GameObject blood_prefab;
	public Transform blood_ins_pos;
	public GameObject air_strike_explosion;
	public GameObject arrow_ptr;
	public GameObject health_dis_contrl;

	[Header ("For Paratrooper Only")]
	[Header ("*************")]
	public bool is_paratrooper;
	public GameObject parachute_obj;
	Rigidbody gameobject_rigid;

	/// <summary>
	/// Example: a paratrooper placed at y = 10 gets a landing point of y = 9.7 and starts at y =
	/// 60.
	/// </summary>
	void Awake ()
	{
		if (is_paratrooper == true) {
			target_point = new Vector3 (transform.position.x, transform.position.y - 0.3f, transform.position.z);
			transform.position = new Vector3 (transform.position.x, transform.position.y + 50f, transform.position.z);
		}
	}

	void Start () {

		player = GameObject.FindGameObjectWithTag ("Player");
		player_pos = player.transform.position;

		cam_transform = Camera.main.transform;
		dest_script = GameObject.FindGameObjectWithTag ("dest_pos").GetComponent<dest_positions> ();
		// The int overload of Random.Range excludes its upper bound, so the pick is 0 to Length -
		// 1.
		if((my_pos_id == -1) || (my_pos_id > dest_script.dest_pos.Length))
		{
			my_pos_id = Random.Range (0,dest_script.dest_pos.Length);
		}

		is_running = true;
		if (is_paratrooper == false) {
			target_point = Vector3.zero;
		}

		// A 0.01 s cross-fade is close to an instant switch.
		anim.CrossFade (animations [7], 0.01f);
		current_animation = animations [7];

		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();

		int level = GameManager.level_no;
		// The arrow pointer is shown only on levels 9 and below, and only when one is assigned.
		if((level <= 9) && (arrow_ptr != null))
		{
			arrow_ptr.SetActive(true);
		}
		// Random facing only holds until Update calls LookAt toward the player.
		transform.rotation = Quaternion.Euler (new Vector3 (0, Random.Range (0, 360),0));

		// Cached so a dead paratrooper can be switched to a falling physics body in Update.
		gameobject_rigid = GetComponent<Rigidbody> ();

    }

	void Update () {

		// Nothing moves or fires while dead or while the GUI mode is not Game. A dead paratrooper
		// loses its chute and has physics turned on so it falls.
		if(is_dead || (gui_script.Mode != UIMode.Game))
		{
			if(is_paratrooper && is_dead)
			{
				if (parachute_obj != null && parachute_obj.activeSelf)
					parachute_obj.SetActive (false);
				// Checking useGravity makes the switch to physics happen once rather than every
				// frame.
				if (gameobject_rigid.useGravity == false) {
					gameobject_rigid.isKinematic = false;
					gameobject_rigid.useGravity = true;
				}
			}
			return;
		}
		if (is_running == true) {
			counter++;
			if (counter >= 5) {
				counter = 0;
				if (is_paratrooper == true) {
					// Moves 45 × deltaTime, but only on every fifth frame. At a steady frame rate
					// that averages about 9 units per second, so the 50-unit drop takes roughly
					// 5.5 s.
					transform.position = Vector3.MoveTowards (transform.position, target_point, 45f * Time.deltaTime);
					float distance = Vector3.Distance (target_point, transform.position);
					transform.LookAt (player_pos);
					if (distance <= 0.2f) {
						// This check repeats every fifth frame until the coroutine clears
						// is_running after 0.5 s. Each coroutine started here sets the same end
						// state.
						StartCoroutine ("start_shooting_paraTrooper");
						if (parachute_obj != null)
							parachute_obj.SetActive (false);
					}
				}
			}
		} else {
			transform.LookAt (player_pos);
			
		}

		// When the current clip has stopped, it is restarted. For the firing clip this makes the
		// clip length the time between shots.
		if (!anim.IsPlaying (current_animation)) {
			anim.CrossFade (current_animation, 0.01f);
			if (current_animation == animations [5]) {
				GameObject bullet_ins = Instantiate (bullet_prefab, bullet_fire_pos.position, Quaternion.identity) as GameObject;
				enemy_bullet_mover script = bullet_ins.GetComponent<enemy_bullet_mover>();
				// The int Range(-2,2) gives an x offset of -2 to 1. The float Range gives a y
				// offset of -1.5 to 0.5.
				script.target = new Vector3(cam_transform.position.x + Random.Range(-2,2), cam_transform.position.y + Random.Range(-1.5f,0.5f), cam_transform.position.z);
				bullet_count++;
				// The 5th, 10th, 15th and later bullets go straight at player_pos instead of the
				// scattered point.
				if (bullet_count % 5 == 0) {
					script.target = player_pos;
				}
			}
		}
    }

	IEnumerator start_shooting_paraTrooper ()
	{
		// The 0.5 s pause between landing and the first shot.
		yield return new WaitForSeconds(0.5f);
		is_running = false;
		current_animation = animations[5];
	}

	public void start_shooting()
	{
		// Paratroopers ignore this call and start firing only after landing.
		if (is_paratrooper == true)
			return;
		is_running = false;
		current_animation = animations[5];
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Bullet")) {

			Damage dmg_script = other.gameObject.GetComponent<Damage>();
			if (dmg_script != null) {
				// A Damage component above 80 also sends explode to every other enemy_soldier,
				// each of which loses 100 health if within 15 units. A hit without a Damage
				// component costs a flat 50, so two such hits kill from 100.
				health_value -= dmg_script.Damage;
				health_dis_contrl.SendMessage ("change_health", health_value);
				if (dmg_script.Damage > 80) {
					GameObject [] soldiers = GameObject.FindGameObjectsWithTag ("enemy_soldier");
					if (soldiers.Length > 0) {
						foreach (GameObject sold in soldiers) {
							if (sold != null && sold != gameObject)
								sold.SendMessage ("explode", transform.position);
						}
					}
				}
			} else {
				health_value -= 50;
				health_dis_contrl.SendMessage ("change_health", health_value);
			}
			
			Instantiate (blood_prefab,blood_ins_pos.position, Quaternion.identity);
			
			// Health is lowered on every hit, but death is handled only once. "Active" is sent to
			// the object that delivered the killing hit.
			if (health_value <= 0 && !is_soldier_dead) {
				is_dead = true;
				anim.Stop ();
				anim.CrossFade (animations [4], 0.1f);
				current_animation = animations [4];
				
				died_actions ();

				other.gameObject.SendMessage ("Active");
			}
		}
	}

	public void damage()
	{
		if (is_soldier_dead == false) {
			// 200 kills from full health in one call.
			health_value -= 200;
			health_dis_contrl.SendMessage ("change_health", health_value);
			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);
			
			if (health_value <= 0) {
				is_dead = true;
				anim.CrossFade (animations [4],0.01f);
				current_animation = animations [4];
				
				died_actions ();
			}
		}
	}

	public void damage_is(float damage_done)
	{
		if (is_soldier_dead == false) {
			// The int cast drops the fraction, for example 33.9 becomes 33.
			health_value -= (int)damage_done;
			health_dis_contrl.SendMessage ("change_health", health_value);
			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);
			
			if (health_value <= 0) {
				is_dead = true;
				anim.CrossFade (animations [4],0.01f);
				current_animation = animations [4];
				
				died_actions ();
			}
		}
	}

	public void explode (Vector3 point)
	{
		if (is_soldier_dead == false) {
			float distance = Vector3.Distance (transform.position, point);
			// Outside 15 units nothing happens. Inside, physics is turned on even if the soldier
			// survives, and the death clip 6 plays at 0.8 speed.
			if (distance <= 15f) {
				GetComponent<Rigidbody> ().isKinematic = false;
				GetComponent<Rigidbody> ().useGravity = true;
				
				health_value -= 100;
				health_dis_contrl.SendMessage ("change_health", health_value);
				Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);
				
				if (health_value <= 0) {
					is_dead = true;
					anim.GetComponent<Animation> () [animations [6]].speed = 0.8f;
					anim.CrossFade (animations [6], 0.01f);
					current_animation = animations [6];
					
					died_actions ();
				}
			}
		}
	}

	public void die_with_air_strike()
	{
		if (is_soldier_dead == false) {
			// 1000 kills from any health up to 1000. The explosion prefab appears only if the
			// soldier dies.
			health_value -= 1000;
			health_dis_contrl.SendMessage ("change_health", health_value);
			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);
			
			if (health_value <= 0) {
				is_dead = true;
				anim.CrossFade (animations [4],0.01f);
				current_animation = animations [4];
				if (air_strike_explosion != null) {
					Instantiate (air_strike_explosion, transform.position, Quaternion.identity);
				}
				
				died_actions ();
			}
		}
	}

	public void died_actions ()
	{
		is_soldier_dead = true;
		// The new tag takes the soldier out of "enemy_soldier" searches, such as the explode
		// broadcast in OnTriggerEnter.
		gameObject.tag = "dead_soldier";
		GameManager.soldier_killed++;
		InGameGUI gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI>();
		gui_script.update_soldier_killed();
		// The 4 s delay lets the death clip play before the object is removed.
		Destroy (gameObject,4f);
	}

	public void my_spawn_id(int id)
	{
		my_pos_id = id;
	}

	/// <summary>
	/// The slow-motion kill: the soldier opens fire on the player.
	/// </summary>
	public void start_killing_player()
	{
		// Unlike start_shooting, this also works on paratroopers, and firing begins at the next
		// clip restart in Update.
		is_running = false;
		current_animation = animations[5];
	}
}
