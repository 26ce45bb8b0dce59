/*
 * Shows which levels of the selected mission are open. It compares the saved unlocked count with
 * the mission picked in the main menu, then switches each level's unlocked or locked object on.
 */
using UnityEngine;

public class level_selection_locking : MonoBehaviour {
	int mission_selected;
	int levels_unlocked = 1;
	public GameObject[] unlocked_levels;
	public GameObject[] locked_levels;
	void OnEnable()
	{
		levels_unlocked = PlayerPrefs.GetInt ("levels_unlocked");

		mission_selected = main_menu_1.mission_no;

		int open_levels;

		// With 20 levels per mission and 25 unlocked, mission 1 opens 5 levels, mission 0 opens
		// all of them, and mission 2 opens none.
		if(levels_unlocked/mission_sel_locking.levels_in_mission == mission_selected)
		{
			open_levels = levels_unlocked%mission_sel_locking.levels_in_mission;
		}
		else if(levels_unlocked/mission_sel_locking.levels_in_mission < mission_selected)
		{
			open_levels = 0;
		}
		else{
			open_levels = levels_unlocked;
		}
		// Levels are indexed from 1, so both arrays need levels_in_mission + 1 entries, and entry
		// 0 is not touched.
		for(int i = 1; i<= mission_sel_locking.levels_in_mission; i++)
		{
			if(i<=open_levels)
			{
			unlocked_levels[i].SetActive(true);
				unlocked_levels[i].GetComponent<Animator>().SetBool("unlocked",true);
			}
			else
				unlocked_levels[i].SetActive(false);


			if(i>open_levels)
			{
				locked_levels[i].SetActive(true);
			}
			else
				locked_levels[i].SetActive(false);

			 
		}
		Camera.main.SendMessage("Click");
	}
}
