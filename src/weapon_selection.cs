/*
 * Runs the weapon selection panel. The next and previous buttons cycle through guns indexes 1 to
 * guns.Length - 1, weapons are bought with PlayerPrefs "total_coins", and the current weapon's
 * stored upgrade levels are copied into game_data. Each enable refreshes every show_values
 * display, reads the equipped weapon from game_data, writes it back together with its levels, and
 * marks every weapon as unlocked. The back and upgrade handlers swap this panel for the main menu
 * or the upgrade panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class weapon_selection : MonoBehaviour {
	public static bool is_weapon_selection = false;
	public GameObject tut_obj;
	public GameObject main_script_obj;

	public GameObject main_menu_panel;

	private int current_weapon;
	public GameObject[] guns;
	public GameObject not_enough_coinobj;
	public GameObject weapons_upgrade_panel;

	private int total_weapons = 3;


	void Awake()
	{
		// Slot 0 is not counted, so four entries give weapons 1 to 3.
		total_weapons = guns.Length - 1;
	}

	
	void OnEnable () {
		show_total_coins();
		activate_weapon ();
		set_game_data_values();

		// Stores 1 under weapons_unlocked_1 through weapons_unlocked_<guns.Length - 1>, which is
		// the flag that guns reads.
		for (int i=1; i< guns.Length; i++) 
		{
			PlayerPrefs.SetInt("weapons_unlocked_" + i.ToString(),1);
		}
	}
	public void activate_weapon()
	{
		int current_weapon_temp = game_data.Instance.get_ist_weapon_no();

				for (int i=1; i<guns.Length; i++) {
						if (i == current_weapon_temp) {
								if (current_weapon_temp < guns.Length) {
					} else {
						current_weapon_temp = 1;
						Debug.Log("guns number is wrongly selected");
					}

				}
				}

			
		current_weapon = current_weapon_temp;


		}

	public void disable_all()
	{
	
	}
	
	public void next_weapon_btn_click()
	{
		guns [current_weapon].SetActive (false);
		current_weapon++;
		// The number wraps past the last weapon, so with total_weapons 3, next takes 3 to 1 and
		// prev takes 1 to 3.
		if (current_weapon > total_weapons) {
			current_weapon = 1;
		}
		guns [current_weapon].SetActive (true);
			Camera.main.SendMessage("Click");
	}
	
	public void prev_weapon_btn_click()
	{
		guns [current_weapon].SetActive (false);
		current_weapon--;
		if (current_weapon <=0) {
			current_weapon = total_weapons;
		}
		guns [current_weapon].SetActive (true);
			Camera.main.SendMessage("Click");
	}

	public void show_total_coins()
	{
				show_values[] all_inv_text = FindObjectsOfType(typeof(show_values)) as show_values[];
				foreach(show_values one_text in all_inv_text)
						{
							one_text.show();
				}
	}

	public void buy_weapon(Text coins_req)
	{
		int coins = PlayerPrefs.GetInt ("total_coins", 0);
		// The price comes from the label passed in, so that label must parse as an integer.
		int c_req = int.Parse (coins_req.text);
		if (coins >= c_req) 
		{

			// The unlock flag is set and the weapon is stored as equipped before coins are
			// deducted and the displays are refreshed. With 500 coins and a price of 300, 200
			// coins are saved.
			PlayerPrefs.SetInt("weapons_unlocked_"+current_weapon,1);
			game_data.Instance.set_ist_weapon_no(current_weapon);
			disable_all();
			activate_weapon();
			coins -= c_req;
			PlayerPrefs.SetInt ("total_coins", coins);
			show_total_coins();
		}
		else if(not_enough_coinobj != null)
		{
			not_enough_coinobj.SetActive(true); 
		}
			Camera.main.SendMessage("Click");

	}
	public void set_game_data_values()
	{//using game_data to store data so that golbal varibles are not used;
		game_data.Instance.set_ist_weapon_no(current_weapon);
		// Missing upgrade keys default to level 1. The clip size key is the one that
		// clip_size_controller seeds.
		game_data.Instance.ist_clip_size = PlayerPrefs.GetInt("weapon_"+ current_weapon.ToString()+"_clipsize", 1);
		game_data.Instance.ist_damage = PlayerPrefs.GetInt("weapon_"+ current_weapon.ToString()+"_damage", 1);
		game_data.Instance.zoom = PlayerPrefs.GetInt("weapon_"+ current_weapon.ToString()+"_zoom", 1);
	
	}

	public void next_pressed()
	{
		set_game_data_values();
		Camera.main.SendMessage("Click");
	}

	public void back_pressed()
	{	
		// Only at main-menu tutorial step 1 does going back tell main_script_obj to advance the
		// tutorial.
		if(tutorial_main_menu.is_tut_main_menu_running && PlayerPrefs.GetInt("tut_main_menu")==1)
		{
			main_script_obj.SendMessage("back_of_weapon_selection_tut");
		}


		gameObject.SetActive (false);
		main_menu_panel.SetActive (true);
	
		Camera.main.SendMessage("Click");
	}

	public void rate_us_pressed()
	{
		Camera.main.SendMessage("Click");
	}


	public void upgrade_btn_pressed(int weapon_num)
	{
		if(tutorial_main_menu.is_tut_main_menu_running)
		{
			tut_obj.SendMessage("upgrade_kthm");
		}

				// The chosen weapon number is passed through the static
				// GameManager.weapon_upgrade_no, which weapons_upgrade reads when it is enabled.
				GameManager.weapon_upgrade_no = weapon_num;
		gameObject.SetActive (false);
		weapons_upgrade_panel.SetActive (true);
		Camera.main.SendMessage("Click");
	}

	public void on_the_weapon()
	{
		foreach(GameObject i in guns)
			{
				i.SetActive(true);
			}
	}

	public void off_the_weapon()
	{
		foreach(GameObject i in guns)
			{
				i.SetActive(false);
			}
	}

}
