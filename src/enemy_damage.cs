/*
 * Holds health and death handling for enemies whose movement and attacks run in sibling
 * components. damage_is is the central path. For soldiers it switches the music to alarm once,
 * subtracts health, shows blood or hands off to HealthScript, plays a hit reaction on survivors,
 * calls died_actions at zero, and alerts other soldiers. For tank-flagged objects it only counts
 * down, bumps a humvee or heli counter and destroys the object. The instant-death helpers route
 * 1000 damage through damage_is. died_actions shuts down sibling AI, releases reserved positions,
 * updates kill counts, wakes the remaining soldiers and destroys the object after 5 s.
 */
using UnityEngine;
using EZCameraShake;
using ParagonAI;

public class enemy_damage : MonoBehaviour {
	int health_value = 100;
	[HideInInspector]
	public bool is_dead;
	bool state_is;
	UnityEngine.AI.NavMeshAgent navmesh;
	int spwn_id_is;
	array_start_pos env_script;
	public bool testing_new_enemy;

	public GameObject blood_prefab;
	public GameObject explosion_prefeb;
	public GameObject barrel_explosion;
	public GameObject smoke_explosion;
	public GameObject raggdoll_prefab;
	public Animator animator;

	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public int[] parts;
	[HideInInspector]
	public int text_no;

	public float ragdoll_force_value = 20.0f;
	/// <summary>
	/// Selects the vehicle branch of damage_is. is_humvee then picks which destroyed counter to
	/// raise.
	/// </summary>
	public bool is_tank;
	public bool is_humvee;
	public GameObject tank_prefeb;
	void Start () {

		env_script = GameObject.FindGameObjectWithTag ("env").GetComponent<array_start_pos>();
		animator = GetComponentInChildren<Animator> ();
		navmesh = GetComponent <UnityEngine.AI.NavMeshAgent>();
		// On tutorial level 2 the soldier skips wandering and starts in attack mode.
		if (GameManager.level_no == 2 && tutorial.is_tut_running) {
			GetComponent<enemy_movement2> ().enabled = false;
			GetComponent<enemy_attacking_1> ().enabled = true;
		}
	}

	void Update () 
	{

	}

	public void damage_is (float damage_done)
	{
		if (is_tank == false) {

			// Sent only while the static alarm flag is false and a music object exists.
			if (ingame_music.is_alarm == false && GameObject.FindGameObjectWithTag ("ingame_music") != null) {
				GameObject.FindGameObjectWithTag ("ingame_music").SendMessage ("change_music");
			}

			if (is_dead == false) {
				health_value -= (int)damage_done;

				// This branch neither sets is_dead nor calls died_actions. A ragdoll is spawned
				// when local health reaches zero or below.
				if (testing_new_enemy == true) {
					GetComponent<HealthScript>().Damage (damage_done);
					if (health_value <= 0) {
						Instantiate (raggdoll_prefab, transform.position, transform.rotation);
					}
				} else {
					Instantiate (blood_prefab, transform.position, Quaternion.identity);
					if (health_value <= 0) {
						is_dead = true;
						// The retag happens before died_actions, so this soldier is left out of
						// the enemy_soldier search there.
						gameObject.tag = "dead_soldier";
						if (gameObject.GetComponent<Parachute> () != null)
							gameObject.GetComponent<Parachute> ().rotate_para ();
						died_actions ();
					} else {
						// A survivor plays the hit reaction in whichever of the two behaviour
						// components is active.
						if (GetComponent<enemy_movement2> () != null && GetComponent<enemy_movement2> ().isActiveAndEnabled) {
							GetComponent<enemy_movement2> ().hit_play_2 ();
						}
						if (GetComponent<enemy_attacking_1> () != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled) {
							GetComponent<enemy_attacking_1> ().play_hit_2 ();
						}
					}
				}
			
			} 
			// This runs even after death. Unless this enemy is already alarmed, every
			// enemy_soldier gets "alarmed_me", and DontRequireReceiver lets objects without that
			// method ignore it.
			if (GetComponent<enemy_attacking_1> () != null && !GetComponent<enemy_attacking_1> ().i_am_alarmed) {
				GameObject[] enemy_arr = GameObject.FindGameObjectsWithTag ("enemy_soldier");
				if (enemy_arr.Length > 0) {
					foreach (GameObject enemy in enemy_arr) {
						enemy.SendMessage ("alarmed_me", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					return;
				}
			}
		} else {
			// Vehicles get no blood, no hit reactions and no died_actions. They are destroyed at
			// once when health reaches zero or below.
			if (!is_dead) {
				health_value -= (int)damage_done;
				if (health_value <= 0) {
					is_dead = true;
					gameObject.tag = "dead_soldier";
					if (is_humvee) {
						GameManager.humvee_destroyed++;
					} else {
						GameManager.heli_destroyed++;
					}
					Destroy (gameObject);
				}
			}
		}
	}
	public void died_actions ()
	{
		if (GetComponent<gangster_firing_script> () != null && GetComponent<gangster_firing_script> ().isActiveAndEnabled) {
			GetComponent<gangster_firing_script> ().enabled = false;
		}
		// Positions are released while the components are still enabled, because each release is
		// tried only when its component isActiveAndEnabled. Disabling comes later in this method.
		if (GetComponent<enemy_movement2> () != null && GetComponent<enemy_movement2>().isActiveAndEnabled) {
			GetComponent<enemy_movement2> ().release_position ();
		}
		if (GetComponent<enemy_attacking_1> () != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled) {
			GetComponent<enemy_attacking_1> ().release_position ();
		}
		// An alarmed enemy leaves the shared alarmed count as it dies.
		if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().i_am_alarmed) {
			enemy_alarm_manager.enemy_alarmed--;
		}
		animator.SetBool ("Dead2", true);
		GameManager.soldier_killed++;
		GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ().update_soldier_killed ();
		if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
			GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_enemy_hit_sound");
		}
		if (GetComponent<enemy_movement2> () != null && GetComponent<enemy_movement2>().isActiveAndEnabled) {
			GetComponent<enemy_movement2> ().enabled = false;
		}
		if (GetComponent<enemy_attacking_1> () != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled) {
			GetComponent<enemy_attacking_1> ().enabled = false;
		}
		if (GetComponent<enemy_movement_tower> () != null && GetComponent<enemy_movement_tower>().isActiveAndEnabled) {
			GetComponent<enemy_movement_tower> ().enabled = false;
		}
		if (GetComponent<enemy_attacking_tower> () != null && GetComponent<enemy_attacking_tower>().isActiveAndEnabled) {
			GetComponent<enemy_attacking_tower> ().enabled = false;
		}

		// Fetched again in case died_actions runs before Start has filled it.
		if((env_script ==  null))
		{
			env_script = GameObject.FindGameObjectWithTag ("env").GetComponent<array_start_pos>();
		}
		

		// Start Animation to play when player alarms the enemies.

		GameObject[] enemy_arr = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		// Every living soldier is pushed into its alert behaviour. Soldiers already hit ignore
		// start_action in enemy_movement2.
		if (enemy_arr.Length > 0) {
			foreach (GameObject enemy in enemy_arr) {
				if (enemy.GetComponent <enemy_movement2> ()) {
					enemy.GetComponent <enemy_movement2> ().start_action ();
				}
				if (enemy.GetComponent <enemy_movement_tower> ()) {
					enemy.GetComponent <enemy_movement_tower> ().start_action ();
				}
			}
		}
		//After killing first soldier show the alerted mode.
		if (tutorial.is_tut_running && PlayerPrefs.GetInt ("tut") == 6) {
			GameObject.FindGameObjectWithTag ("tutorial").SendMessage ("make_mouse_look_true");
		}
		destroy_me ();
	}
	public void destroy_me () {
		Destroy (gameObject, 5f);
	}

	public void die_with_barrel_explosion ()
	{
		// Goes through damage_is, so this also destroys vehicles with health up to 1000.
		damage_is (1000f);
	}

	public void die_with_building ()
	{
		damage_is (1000f);
	}

	public void die_with_air_strike ()
	{
		damage_is (1000f);
		// EZCameraShake arguments are magnitude 4, roughness 4, 0.1 s fade-in and 1 s fade-out.
		// The shake and prefabs happen even if the target was already dead.
		CameraShaker.Instance.ShakeOnce (4f, 4f, .1f, 1f);
		if (tank_prefeb != null)
			Instantiate (tank_prefeb, transform.position, Quaternion.identity);
		Instantiate (explosion_prefeb, transform.position, Quaternion.identity);
	}
	public void start_shooting ()
	{
		if (GetComponent<enemy_movement1> () != null) {
			GetComponent<enemy_movement1> ().start_firing ();
			animator.SetBool ("scared_run", true);
		}
		if (GetComponent<enemy_movement2> () != null && GetComponent<enemy_movement2>().isActiveAndEnabled) {
			GetComponent<enemy_movement2> ().start_action ();
		}
		if (GetComponent<enemy_attacking_tower> () != null && GetComponent<enemy_attacking_tower>().isActiveAndEnabled) {
			GetComponent<enemy_attacking_tower> ().start_attack ();
		}
		if (GetComponent<enemy_movement_tower> () != null && GetComponent<enemy_movement_tower>().isActiveAndEnabled) {
			// A paratrooper tower soldier skips start_action. The return ends the method, and this
			// is the last step anyway.
			if (GetComponent<enemy_movement_tower> ().is_para)
				return;
			GetComponent<enemy_movement_tower> ().start_action ();
		}
	}

	public void my_spawn_id ()
	{

	}

	/// <summary>
	/// enemy_movement2.stop_movement also sets a flag so that walking resumes once the golden
	/// bullet ends.
	/// </summary>
	public void golden_shot_stop_navmesh_agent ()
	{
		if (GetComponent<enemy_movement2> () != null && GetComponent<enemy_movement2>().isActiveAndEnabled) {
			GetComponent<enemy_movement2> ().stop_movement ();
		}
		if (GetComponent<enemy_attacking_1> () != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled) {
			GetComponent<enemy_attacking_1> ().stop_movement ();
		}
	}
}
