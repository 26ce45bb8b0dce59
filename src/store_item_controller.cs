/*
 * Keeps counts of consumable store items in PlayerPrefs and mirrors them to the InGameGUI. Awake
 * seeds missing keys with defaults, then Start loads the counts and pushes them to the GUI found
 * by the ingamegui tag. Each use method checks its count, performs its action, decrements and
 * saves the count, and refreshes the GUI.
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour {

	public GameObject player;
	private InGameGUI gui_script;
	public int air_strike_count;

	private bool can_bombar;

	private int medic_pack_count;
	private int shield_count;

	private int rocket_count;

	public GameObject jet;

	public GameObject gernade;


	// Use this for initialization
	void Awake () {

		set_player_prefs ();
	}

	void Start ()
	{
		// This runs before gui_script is found, so its own GUI refresh is skipped and
		// set_gui_values below does it instead.
		calculate_variable_values ();
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();

		set_gui_values ();

		can_bombar = true;
	}
	

	public void set_player_prefs ()
	{
		// First-run defaults are one air strike, one medic pack, one rocket and no shields; counts
		// already saved are left unchanged.
		if (!PlayerPrefs.HasKey ("air_strike_count")) {
			PlayerPrefs.SetInt ("air_strike_count", 1);
		}
		if (!PlayerPrefs.HasKey ("medic_pack_count")) {
			PlayerPrefs.SetInt ("medic_pack_count", 1);
		}
		if (!PlayerPrefs.HasKey ("shield_count")) {
			PlayerPrefs.SetInt ("shield_count", 0);
		}
		
		if (!PlayerPrefs.HasKey ("rocket_count")) {
			PlayerPrefs.SetInt ("rocket_count", 1);
		}
	}
	
	public void calculate_variable_values ()
	{
		air_strike_count = PlayerPrefs.GetInt ("air_strike_count");
		medic_pack_count = PlayerPrefs.GetInt ("medic_pack_count");
		shield_count = PlayerPrefs.GetInt ("shield_count");
		rocket_count = PlayerPrefs.GetInt ("rocket_count");

		
		if (gui_script != null) {

			set_gui_values ();
		}
		
	}




	public void set_gui_values ()
	{
		gui_script.set_items_gui_values (air_strike_count, medic_pack_count, shield_count, rocket_count);
	}


	public void bombard_enemies ()
	{
		
		if (air_strike_count > 0) {

			Vector3 player_position = Vector3.zero;

			// The position comes from first_person, else first_person_cam, else stays at the
			// origin.
			if (GameObject.FindGameObjectWithTag ("first_person") != null) {
				player_position = GameObject.FindGameObjectWithTag ("first_person").transform.position;
			} else if(GameObject.FindGameObjectWithTag ("first_person_cam") != null) {
				player_position = GameObject.FindGameObjectWithTag ("first_person_cam").transform.position;

			}

			// The jet spawns 10 units along -x and 2 units below that position, then turns to face
			// it.
			GameObject spawned_jet = (GameObject)Instantiate (jet, new Vector3 (player_position.x - 10, player_position.y - 2, player_position.z), Quaternion.identity);
			spawned_jet.transform.LookAt (player_position);
			consume_air_strike ();


		}
	}

	/// <summary>
	/// Spawns the same jet as bombard_enemies, but with no count check and no decrement.
	/// </summary>
	public void bombard_enemies_shaskha ()
	{

		
		Vector3 player_position = Vector3.zero;

		
		if (GameObject.FindGameObjectWithTag ("first_person") != null) {
			player_position = GameObject.FindGameObjectWithTag ("first_person").transform.position;
		} else if(GameObject.FindGameObjectWithTag ("first_person_cam") != null) {
			player_position = GameObject.FindGameObjectWithTag ("first_person_cam").transform.position;
			
		}
		
		
			GameObject spawned_jet = (GameObject)Instantiate (jet, new Vector3 (player_position.x - 10, player_position.y - 2, player_position.z), Quaternion.identity);
			spawned_jet.transform.LookAt (player_position);
	}



	public void consume_air_strike ()
	{

		
		// The guard keeps the saved count from dropping below zero, while the GUI refreshes even
		// when nothing was used.
		if (air_strike_count > 0) {

			air_strike_count = air_strike_count - 1;
			PlayerPrefs.SetInt ("air_strike_count", air_strike_count);
		}

		set_gui_values ();
	}

	public void use_medic_kit ()
	{
		if (player != null) {
			if (medic_pack_count > 0) {
				// Medic packs and rockets both need a player reference; rockets only decrement
				// their count and send no message.
				player.SendMessage ("use_medic_kit");

				medic_pack_count = medic_pack_count - 1;
				PlayerPrefs.SetInt ("medic_pack_count", medic_pack_count);

				set_gui_values ();
			}
		}


	}

	public void consume_rocket ()
	{
		
		if (player != null) {
			
			if (rocket_count > 0) {
				
				rocket_count = rocket_count - 1;
				PlayerPrefs.SetInt ("rocket_count", rocket_count);
				
				set_gui_values ();
			}
		}
		
	}
}
