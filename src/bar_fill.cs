/*
 * Shows one stored upgrade level for a weapon as a fill bar. Awake builds the PlayerPrefs key and
 * seeds it with initial_value if it is missing, and each enable reads that key to set the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class bar_fill : MonoBehaviour {
	public string inventory_name;
	public Image bar_image;
	private string weapon_name;
	public int weapon_number =1;
	public int initial_value = 1;
	public int final_value = 3;
	

	
	// Use this for initialization
	void Awake () {
		
		weapon_name = "weapon_" + weapon_number.ToString () + "_" + inventory_name;
		set_player_prefs ();
		
	}
	void Start()
	{

	}

	void OnEnable(){

		fill_bar ();
		
	}
	
	public void set_player_prefs()
	{
		if (! PlayerPrefs.HasKey (weapon_name)) {
			PlayerPrefs.SetInt (weapon_name, initial_value);	
		}
	}

	public void fill_bar()
	{
		int current_level = PlayerPrefs.GetInt (weapon_name);
		// Each level fills a fifth of the bar, so level 3 gives 0.6.
		bar_image.fillAmount = current_level * 0.2f ;
		
		if (current_level < final_value) 
		{
			current_level ++;
		}
	}
}
