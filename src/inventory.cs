/*
 * Drives one upgrade track, named by inventory_name, for one weapon on the upgrade screen. The
 * level is kept in PlayerPrefs under "weapon_<n>_<inventory_name>". fill_bar and activate_blips
 * redraw from it on enable, and upgrade_pressed spends coins and writes the next level.
 * zoom_pressed, stab_pressed and clip_pressed preview the next blip through Animator bools and set
 * a static flag. back_from_all later reads that flag to play the animation in reverse. OnEnable
 * needs a "Weapon_Upgrade_panel" object with weapons_upgrade in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventory : MonoBehaviour
{
	
		public string inventory_name;
		public int weapon_number = 1;
		public Text upgrade_price_text;
		public GameObject upgrade_btn;
		public GameObject not_enough_coinobj;
		public GameObject[] blips;
		public Image bar_image;
		public Image bar_image2;
	
		public int[] upgrade_prices;
		private string weapon_name;
		public int initial_value = 1;
		public int final_value = 3;

		private int next_invent_no;
		private int current_item;
		private bool upgrade;
		public bool is_upgraded;
		private weapons_upgrade sel_obj;

		/// <summary>
		/// These flags are shared by every inventory instance. moveCamera reads them to pick which
		/// object gets back_from_all.
		/// </summary>
		public static bool is_zoom = false;
		public static bool is_stab = false;
		public static bool is_clip = false;

	
		// Use this for initialization
		void Awake ()
		{
		
				weapon_name = "weapon_" + weapon_number.ToString () + "_" + inventory_name;
		}
		
		void OnEnable ()
		{
				// sel_obj supplies the back button that is hidden during a preview and the coin
				// display that is refreshed after a purchase.
				sel_obj = GameObject.Find ("Weapon_Upgrade_panel").GetComponent<weapons_upgrade> ();
		
				is_upgraded = false;
				upgrade_btn.SetActive (false);
				fill_bar ();
				activate_blips ();
		
		}
	
		public void fill_bar () //fill the bars in the weapon panel
		{
				// A missing key reads as 0, and each level fills a fifth of both bars. With level
				// 1 and final_value 3, the label shows upgrade_prices[2] and next_invent_no
				// becomes 2.
				int level = PlayerPrefs.GetInt (weapon_name);
				bar_image.fillAmount = level * 0.2f;
				bar_image2.fillAmount = level * 0.2f;
				if (level < final_value) {
					
						level++;
						upgrade_price_text.text = upgrade_prices [level].ToString ();
				} else { 
					
						// At final_value, next_invent_no keeps the current level, and is_upgraded
						// records that no higher level is offered.
						is_upgraded = true;
					
						upgrade_btn.SetActive (false);
						upgrade_price_text.text = "UPGRADED";
				
				}
				next_invent_no = level;
		}
	
		public void activate_blips ()
		{
				
				int current_level = PlayerPrefs.GetInt (weapon_name);
				// current_item holds the stored level and is the blip index that the preview
				// methods animate from.
				current_item = PlayerPrefs.GetInt (weapon_name);
				if (blips != null)
				{
						for (int i = 1; i < blips.Length; i++) {
				if (i <= current_level) {
										if (i == current_level) {
												blips [i].SetActive (true);
										} else {
												blips [current_level-i].SetActive (false);
										}
								} else {
										blips [i].SetActive (false);
								}
						}
				}

		}
	
		public void zoom_pressed ()
		{
				sel_obj.back_btn.SetActive (false);
				is_zoom = true;
				// The next blip exists only while current_item is below the last index of blips.
				// Otherwise no preview plays and the upgrade button stays hidden.
				if (current_item < blips.Length - 1) {
						upgrade_btn.SetActive (true);
						blips [current_item].GetComponent<Animator> ().SetBool ("scope_down", false);
                        blips[current_item].GetComponent<Animator>().SetBool("scope_up", true);
					

						blips [current_item + 1].SetActive (true);
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("scope_down", true);
                        blips[current_item + 1].GetComponent<Animator>().SetBool("scope_up", false);
						
				}
				
		}
	
		public void stab_pressed ()
		{
				sel_obj.back_btn.SetActive (false);
				is_stab = true;
				if (current_item < blips.Length - 1) {
						upgrade_btn.SetActive (true);
						blips [current_item].GetComponent<Animator> ().SetBool ("silencer_backward", false);
                        blips[current_item].GetComponent<Animator>().SetBool("silencer_forward", true);
						
						blips [current_item + 1].SetActive (true);
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("silencer_backward", true);
                        blips[current_item + 1].GetComponent<Animator>().SetBool("silencer_forward", false);
				}
				
		}
	
		public void clip_pressed ()
		{
				sel_obj.back_btn.SetActive (false);
				is_clip = true;
				if (current_item < blips.Length - 1) {
						
						upgrade_btn.SetActive (true);
						blips [current_item].GetComponent<Animator> ().SetBool ("clip_down", true);
                        blips[current_item].GetComponent<Animator>().SetBool("clip_up", false);

						blips [current_item + 1].SetActive (true);
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("clip_down", false);
                        blips[current_item + 1].GetComponent<Animator>().SetBool("clip_up", true);
				}
				
				
		}
	
		public void back_from_all ()
		{
		// upgrade is set only by a successful purchase. After a purchase activate_blips has raised
		// current_item to the new level, so the previous level's blip sits at current_item - 1.
		if (upgrade) 
		{
				if(is_zoom)
				{

					blips [current_item - 1].GetComponent<Animator> ().SetBool ("scope_down", false);
				}
				else if(is_stab)
				{
					blips [current_item - 1].GetComponent<Animator> ().SetBool ("silencer_backward", false);
					
				}
				else if(is_clip)
				{

				blips [current_item-  1].GetComponent<Animator> ().SetBool ("clip_down", false);
				}
				upgrade = false;
				
		}
				else if(is_upgraded)
				{
					// When fully upgraded, only the current blip's bools are set back.
					if(is_zoom)
					{

					blips [current_item].GetComponent<Animator> ().SetBool ("scope_up", false);
					blips [current_item].GetComponent<Animator> ().SetBool ("scope_down", true);
					}
					else if(is_stab)
					{

					blips [current_item].GetComponent<Animator> ().SetBool ("silencer_forward", false);
					blips [current_item].GetComponent<Animator> ().SetBool ("silencer_backward", true);
					}
					else if(is_clip)
					{

					blips [current_item ].GetComponent<Animator> ().SetBool ("clip_up", false);
					blips [current_item ].GetComponent<Animator> ().SetBool ("clip_down", true);
					}

				}
				else if (is_zoom) 
				{
						// No purchase was made, so the preview is reversed on both the current and
						// the next blip.
						blips [current_item].GetComponent<Animator> ().SetBool ("scope_down", true);
						blips [current_item].GetComponent<Animator> ().SetBool ("scope_up", false);
						
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("scope_down", false);
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("scope_up", true);
						is_zoom = false;
				} 
				else if (is_stab) 
				{
						blips [current_item].GetComponent<Animator> ().SetBool ("silencer_backward", true);
						blips [current_item].GetComponent<Animator> ().SetBool ("silencer_forward", false);
						
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("silencer_backward", false);
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("silencer_forward", true);
						is_stab = false;
				} 
				else if (is_clip) 
				{
						blips [current_item].GetComponent<Animator> ().SetBool ("clip_down", false);
						blips [current_item].GetComponent<Animator> ().SetBool ("clip_up", true);
						
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("clip_down", true);
						blips [current_item + 1].GetComponent<Animator> ().SetBool ("clip_up", false);
						is_clip = false;
				}
				
				// Clearing every flag here means a later return to the overview does not send
				// back_from_all again for this preview.
				is_zoom = is_stab = is_clip = false;
				sel_obj.back_btn.SetActive (true);
		}
	
		public void upgrade_pressed ()
		{		//change the blip on pressed
				// Coins default to 0 when the key is missing. The price is parsed from the label
				// that fill_bar wrote, so the label must hold a plain integer while the button is
				// shown.
				int coins = PlayerPrefs.GetInt ("total_coins", 0);
				upgrade_btn.SetActive (false);
				int price = int.Parse (upgrade_price_text.text);
				
				if (coins >= price) {
						upgrade = true;
						// The new level is saved before activate_blips and fill_bar read it again,
						// which moves current_item and next_invent_no on one level. With 500 coins
						// and a price of 200, the level is stored and 300 coins are saved.
						PlayerPrefs.SetInt (weapon_name, next_invent_no);
						activate_blips ();
						fill_bar ();
						coins -= price;
						PlayerPrefs.SetInt ("total_coins", coins);

						sel_obj.show_total_coins ();
				} else if (not_enough_coinobj != null) {
						// With too few coins, nothing is stored and upgrade stays false.
						not_enough_coinobj.SetActive (true);
				}
				
		}
}
