/*
 * Shows the weapon upgrade view. On enable it turns on quad, puts the canvas in overlay mode,
 * gives UI_camera a perspective view, hides the sparks, and shows only the gun numbered
 * GameManager.weapon_upgrade_no before enabling moveCamera. On disable it hides the quad, makes
 * the camera orthographic and shows the sparks again. back_pressed hides the guns, disables
 * moveCamera, reopens the selection panel and sets the canvas back to camera space.
 */
using UnityEngine;
using UnityEngine.UI;

public class weapons_upgrade : MonoBehaviour{
	public GameObject quad;
	public Camera UI_camera;

	public GameObject sparks_particles;
	private int current_weapon;

	public GameObject back_btn;
	public GameObject[] guns;
	public Canvas m_canvas;
	public GameObject weapons_selection_panel;
	public static bool is_weapon_selection = false;

	void OnEnable () {
		quad.SetActive (true);
		m_canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		UI_camera.orthographic = false;
		sparks_particles.SetActive (false);
		activate_weapon (GameManager.weapon_upgrade_no);
		
	}
	void OnDisable () {
		quad.SetActive (false);
		UI_camera.orthographic = true;
		sparks_particles.SetActive (true);
	}
	
	public void activate_weapon(int weapon_no)
	{
		for (int i=0; i<guns.Length; i++) {
			if (i == weapon_no) {
				if (weapon_no < guns.Length) {
					guns [weapon_no].SetActive (true);
				} else {
					weapon_no = 1;
					guns [weapon_no].SetActive (true);
					Debug.Log("guns number is wrongly selected");
				}
				
			} else {
				guns [i].SetActive (false);
			}
		}
		// A number outside the array matches no index, so every gun is hidden and current_weapon
		// keeps that number.
		current_weapon = weapon_no;
				
				UI_camera.GetComponent<moveCamera> ().enabled = true;
	}
		public void show_total_coins()
			{
					show_values[] all_inv_text = FindObjectsOfType(typeof(show_values)) as show_values[];
						foreach(show_values one_text in all_inv_text)
							{
									one_text.show();
						}


			}
	public void disable_all()
	{
		for (int i=1; i<guns.Length; i++) {
			if( guns[i] != null)
				{
					guns [i].SetActive (false);
				}
			
			
		}
	}
	public void back_pressed()
	{
		disable_all ();

		gameObject.SetActive (false);

		((moveCamera)GameObject.Find("UI_Camera").GetComponent ("moveCamera")).enabled = false;

	
		weapons_selection_panel.SetActive (true);
	    Camera.main.SendMessage("Click");
		// The canvas mode changes after this object is deactivated, so OnDisable has already run
		// by this point.
		m_canvas.renderMode = RenderMode.ScreenSpaceCamera;
	
	}
}
