/*
 * Shows a weapon's clip size level as lit blips and offers the price of the next level. Awake
 * seeds "weapon_<n>_clipsize" in PlayerPrefs with initial_value when it is missing, and each
 * enable redraws the blips and the price from that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class clip_size_controller : MonoBehaviour 
{


	public Text upgrade_price_text;
	public GameObject upgrade_btn;
	public GameObject[] blips;
	public int[] upgrade_prices;
	private string weapon_name;
	public int weapon_number =1;
	public int initial_value = 1;
	public int final_value = 3;

	void Awake()
	{
		weapon_name = weapon_number.ToString ();
		set_player_prefs ();
	}

	void Start () {

	}
	
	void OnEnable(){
		
		activate_blips ();
		
	}

	public void set_player_prefs()
	{
		if (! PlayerPrefs.HasKey ("weapon_" + weapon_name + "_clipsize")) {
						PlayerPrefs.SetInt ("weapon_" + weapon_name + "_clipsize", initial_value);	
				}
	}

	public void activate_blips()
	{
				int current_item = PlayerPrefs.GetInt ("weapon_" + weapon_name + "_clipsize");

				// Index 0 is skipped, and blips 1 up to the stored level are shown; level 2 lights
				// blips 1 and 2 and hides the rest.
				for (int i=1; i<blips.Length; i++) {
						if (i <= current_item) {
								blips [i].SetActive (true);
						} else {
								blips [i].SetActive (false);
						}
				}

				if (current_item < final_value) {
						upgrade_btn.SetActive (true);
						current_item++;
						// The price is the one for the next level, so upgrade_prices must have
						// more than final_value entries.
						upgrade_price_text.text = upgrade_prices [current_item].ToString ();
				} else {
						upgrade_btn.SetActive (false);
						upgrade_price_text.text = string.Empty;
				}
		}
		
	}
