/*
 * Walks the main-menu tutorial through the settings, store, in-app, weapon, upgrade and mission
 * panels. Each public method hides the current prompt and shows the next one. Progress is kept in
 * the PlayerPrefs value "tut_main_menu". Start begins at 0 by storing 1. It resumes at 2 only when
 * the level selection panel is active, storing 3 and showing the level-two prompt. From 3 up it
 * disables itself. level_one_complete and level_two_complete each end the run.
 */
using UnityEngine;

public class tutorial_main_menu : MonoBehaviour {

		public static bool is_tut_main_menu_running =false;

		public GameObject level_selection_panel;

		//settings tut
	 public GameObject setting_panel_tut;
	 public GameObject settings_back_tut;

		//store
	 public GameObject store_panel;
		public GameObject store_back_btn;

		//In_app
	 public GameObject in_app_panel;
		public GameObject in_app_back_btn;

		//Weapon
	 public GameObject weapon_panel;
		public GameObject weapon_back_btn;


		public GameObject upgrade;

		//mission_panel
		public GameObject mission_panel;
		public GameObject level_one_panel;
		public GameObject level_two_panel;

		void Start () 
		{
				// A missing key reads as 0, so the tutorial begins on the first launch.
				if(PlayerPrefs.GetInt("tut_main_menu")==0)
			{
			    PlayerPrefs.SetInt ("tut_main_menu", 1);
                is_tut_main_menu_running = true;
			}
			else if(PlayerPrefs.GetInt("tut_main_menu")==2 && level_selection_panel.activeInHierarchy)
				{
					// A value of 2 while the level selection panel is inactive matches no branch.
					// The object then stays active and is_tut_main_menu_running is not set.
					is_tut_main_menu_running = true;
					PlayerPrefs.SetInt ("tut_main_menu", 3);
					level_two_panel.SetActive (true);
				}
			else if(PlayerPrefs.GetInt("tut_main_menu")>=3)
				{
					
					is_tut_main_menu_running = false;
					gameObject.SetActive (false);
				}
		}

		//settings tut
		public void settings_tut()
		{
				setting_panel_tut.SetActive(true);

		}

		public void seetings_back()
		{
				setting_panel_tut.SetActive (false);
				settings_back_tut.SetActive (true);
		}

		public void store_tut()
		{
				settings_back_tut.SetActive (false);
				store_panel.SetActive (true);
		}

		public void store_back()
		{
				store_panel.SetActive (false);
				store_back_btn.SetActive (true);
		}
		//after back_btn pressed
		public void in_app_()
		{
				store_back_btn.SetActive (false);
				in_app_panel.SetActive (true);
		}

		public void in_app_back_bt()
		{
				in_app_panel.SetActive (false);
				in_app_back_btn.SetActive (true);
		}


		public void open_weapon()
		{
				in_app_back_btn.SetActive (false);
				weapon_panel.SetActive (true);

		}

		public void upgrade_click()
		{
				weapon_panel.SetActive (false);
				upgrade.SetActive (true);
		}
	    //after upgrade close
		public void upgrade_kthm()
		{
				// weapon_selection sends upgrade_kthm by name to its tut_obj while
				// is_tut_main_menu_running is set.
				upgrade.SetActive (false);
				weapon_back_btn.SetActive (true);
		}

		//mission_panel is turned on after back_btn pressed
		public void mission_panel_open()
		{
				weapon_back_btn.SetActive (false);
				mission_panel.SetActive (true);
		}

		public void level_one()
		{
				mission_panel.SetActive (false);
				level_one_panel.SetActive (true);
		}

		public void level_one_complete()
		{
				
				level_one_panel.SetActive (false);
				// Storing 2 lets a later Start resume at the level-two step once level selection
				// is showing.
				PlayerPrefs.SetInt ("tut_main_menu", 2);
				gameObject.SetActive (false);
				is_tut_main_menu_running = false;
				
		}

		public void level_two_complete()
		{
				
				level_two_panel.SetActive (false);

				// 4 passes the ">= 3" check, so Start disables this object from then on.
				PlayerPrefs.SetInt ("tut_main_menu", 4);

				gameObject.SetActive (false);
				is_tut_main_menu_running = false;
				
		}
		

				
}
