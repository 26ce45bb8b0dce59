/*
 * Switches a weapon's equip and equipped buttons, and the play button, by comparing the weapon
 * number in game_data with this object's guns number. Equipping has the scene's weapon_selection
 * write its current weapon into game_data, and then the buttons are refreshed.
 */
using UnityEngine;

public class equip_weapon_buttons : MonoBehaviour {
	public GameObject equip_btn_obj;
	public GameObject equiped_btn_obj;
	public GameObject play_button;
	public GameObject store_tut_panel;
	private int weapon_no;
	private int my_weapon_no = -1;

	// Use this for initialization
	void Start () 
		{

			activate_equip_btn();

		}
		
		// Update is called once per frame
		void Update (){
		
		}
		
		void OnEnable(){
			activate_equip_btn();
		}
		
		
		public void activate_equip_btn(){
			
			get_weapons_number();
			
			// The play button appears only when this weapon is the one stored as equipped.
			if (weapon_no == my_weapon_no){
				equiped_btn_obj.SetActive(true);
				equip_btn_obj.SetActive(false);
				play_button.SetActive(true);
			}
			else{
				equip_btn_obj.SetActive(true);
				equiped_btn_obj.SetActive(false);
				play_button.SetActive(false);
			}
		}
		
		
		public void btn_equip(){
			// This runs before activate_equip_btn, so the comparison sees the newly stored weapon
			// number.
			set_data_values();
			activate_equip_btn();
				Camera.main.SendMessage("Click");

		}
		
		public void set_data_values(){
			
			weapon_selection weapons = (weapon_selection)FindObjectOfType(typeof(weapon_selection));
			weapons.SendMessage("set_game_data_values");
			
			
		}
		
		public void get_weapons_number(){
			
			weapon_no = game_data.Instance.get_ist_weapon_no();
			my_weapon_no = GetComponent<guns>().this_weapon_no;
			
		}
}
