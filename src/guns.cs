/*
 * Shows either the locked or the unlocked object for weapon this_weapon_no, based on its
 * PlayerPrefs unlock flag, and checks again each time the object is enabled.
 */
using UnityEngine;

public class guns : MonoBehaviour {

	public GameObject locked_obj;
	public GameObject unlocked_obj;
	private string weapon_string;
	public int this_weapon_no = 1;
	private int max_upgrade_limit = 5;
	
	void Awake()
	{
		
		weapon_string = this_weapon_no.ToString ();
		set_player_prefs ();
		
	}
	

	void Start () {
		
	}
	
	void OnEnable(){
		
		activate_lock_unlock();
		
		
	}
	
	public void set_player_prefs()
	{
	}

	public void activate_lock_unlock()
	{
		// weapon_selection stores 1 under "weapons_unlocked_<n>" for each weapon it unlocks.
		bool unlocked = PlayerPrefs.GetInt ("weapons_unlocked_" + weapon_string) == 1;
		// A missing key reads as 0 and counts as locked.
		locked_obj.SetActive (!unlocked);
		unlocked_obj.SetActive (unlocked);
	}

}
