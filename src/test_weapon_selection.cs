/*
 * Draws IMGUI test buttons that open the weapon selection menu or load the "weapon_selection" or
 * "test_weapon_selection" scene. They are hidden while weapon_selection.is_weapon_selection is
 * set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class test_weapon_selection : MonoBehaviour {


	public GameObject weapon_sel_menu;
	void Start () {
	
	}
	
	void OnGUI () 
	{
		if (weapon_selection.is_weapon_selection) {
			return ;		
			}

		if (GUI.Button (new Rect (0, 0, 100, 100), "select_weapon_selection")) 
		{
			weapon_sel_menu.SetActive (true);
		}
		if (GUI.Button (new Rect (0, 150, 100, 100), "load_prev scene")) 
		{
			SceneManager.LoadScene("weapon_selection");
		}
		if (GUI.Button (new Rect (0, 250, 100, 100), "next scene")) 
		{
			SceneManager.LoadScene("test_weapon_selection");
		}
	
	}
	
	}
