/*
 * Shared game settings reached through game_data.Instance, built on Singleton. The first-weapon
 * choice is stored in PlayerPrefs under "weapon_sel_1".
 */
using UnityEngine;

public class game_data : Singleton<game_data> {

	public static bool is_game_end = false;

    public int ist_clip_size = 1;
    public int ist_damage = 1;
    public int zoom = 1;

    public static game_data Instance
    {
        get { return Singleton<game_data>.mInstance as game_data; }
        set { Singleton<game_data>.mInstance = value; }
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {
	
	}

	/// <summary>
	/// Writes the default 1 on the first read, so later reads and HasKey checks see a stored value.
	/// </summary>
	public int get_ist_weapon_no(){
		int temp_no = 1;

		if (!PlayerPrefs.HasKey ("weapon_sel_1")) {
			
			PlayerPrefs.SetInt ("weapon_sel_1", temp_no);
		}

		temp_no = PlayerPrefs.GetInt ("weapon_sel_1");


		return temp_no;



	}


	public void set_ist_weapon_no(int weapon_number){

		PlayerPrefs.SetInt ("weapon_sel_1", weapon_number);
	}
}
