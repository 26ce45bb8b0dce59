/*
 * Unlocks mission buttons from saved progress: each mission whose index is at most the number of
 * whole 20-level blocks unlocked is shown as open.
 */
using UnityEngine;
 
 
public class mission_sel_locking : MonoBehaviour {
	public GameObject[] mission_locked;
	public GameObject[] mission_unlocked;
	int levels_unlocked = 1;
	public static int levels_in_mission = 20;
	void OnEnable()
	{
		levels_unlocked = PlayerPrefs.GetInt ("levels_unlocked");
	 

			int value = levels_unlocked/levels_in_mission;

			// Covers two missions; 25 unlocked gives value 1, so both open.
			for(int i = 0; i< 2; i++)
			{
				if(i<=value)
				{
					mission_unlocked[i].SetActive(true);
					mission_locked[i].SetActive(false);
				}else{
					mission_locked[i].SetActive(true);
				}
			}
			Camera.main.SendMessage("Click");
		
	}

}
