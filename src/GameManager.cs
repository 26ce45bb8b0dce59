using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level state on the ingamegui object. The counters start at 0 with each level; once
/// waves_completed is set the level ends: the player plays the win animation and the next level is
/// unlocked.
/// </summary>
public class GameManager : MonoBehaviour {

	public static int level_no;
	public static bool waves_completed;
	public static int soldier_killed;
	public static int humvee_destroyed;
	public static int heli_destroyed;
	public static int weapon_upgrade_no;

	bool level_ended;

	void Awake()
	{
		waves_completed = false;
		soldier_killed = 0;
		humvee_destroyed = 0;
		heli_destroyed = 0;
	}

	void Update()
	{
		if (waves_completed && !level_ended)
		{
			level_ended = true;
			game_data.is_game_end = true;
			GameObject breath = GameObject.FindGameObjectWithTag("breath");
			breath.SendMessage("this_is_level_com");
			breath.SendMessage("switch_to_3rd_person");
			if (PlayerPrefs.GetInt("levels_unlocked") <= level_no)
			{
				PlayerPrefs.SetInt("levels_unlocked", level_no + 1);
			}
		}
	}

	// The HUD's menu button: back to the menu, which opens level selection.
	public void menu_btn_pressed()
	{
		GameManager1.ingame = true;
		GameManager1.make_weapon_selection = true;
		SceneManager.LoadScene("main_menu");
	}
}
