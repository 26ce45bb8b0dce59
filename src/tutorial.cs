/*
 * Runs the in-game tutorial as a chain of steps, with progress stored in the PlayerPrefs integer
 * "tut". Start begins the first part at 0 by storing 1, resumes the second part at 6 by storing 7,
 * and hides the object from 9 on. Each completion method stores the next number and swaps the
 * prompt objects. Step 4 is finished by Update, once a ray from the screen centre hits a root
 * object tagged enemy_soldier. is_tut_running is static so that other scripts can read it.
 */
using UnityEngine;

public class tutorial : MonoBehaviour 
{
	public static bool is_tut_running = false;

	public Camera main_camera;

	public MouseLook mouse_look_script;
	public GameObject camera_move;
	public GameObject zoom_btn_tut;
	public GameObject zoom_slider_tut;

	public GameObject aim_to_soldier;

	public GameObject shoot_btn_tut;
	public GameObject airstrike_tut;

	public GameObject medic_tut;

	void Start () 
	{
		// A missing key reads as 0, so a first run starts here. Values 1 to 5, 7 and 8 leave
		// is_tut_running unchanged and the object active.
		if(PlayerPrefs.GetInt("tut")==0)
			{
			    PlayerPrefs.SetInt ("tut", 1);
                is_tut_running = true;
			}
		else if(PlayerPrefs.GetInt("tut")==6)
		{
			is_tut_running = true;
			PlayerPrefs.SetInt ("tut", 7);
		}
		else if(PlayerPrefs.GetInt("tut")>=9)
		{
			is_tut_running = false;
			gameObject.SetActive (false);


		}
	}

	void Update()
	{
		if(PlayerPrefs.GetInt("tut")==4)
		{

			float x_co_ordinate = (Screen.width/2);
			float y_co_ordinate = (Screen.height/2);
				
			// Layer 8 is left out of the raycast, and every other layer can be hit.
			int layerMask = 1 << 8;
			layerMask = ~layerMask;
			Ray ray= new Ray();
			RaycastHit hit;
			
			
			ray = main_camera.ScreenPointToRay (new Vector3 (x_co_ordinate, y_co_ordinate, 0));
			GameObject obj;
			
			if(Physics.Raycast(ray.origin, ray.direction*1000, out hit,1500.0f,layerMask))
			{
				obj = hit.transform.gameObject;
				// The root object is checked, so hitting any child collider of a soldier counts.
				obj = obj.transform.root.gameObject;
				
			}
			else
			{
					obj = null;
			}
		if(obj != null && obj.tag=="enemy_soldier")
			{

				// Mouse look and that soldier's enemy_movement2 are switched off before moving to
				// step 5. make_mouse_look_true switches mouse look back on.
				mouse_look_script.enabled = false;
				obj.GetComponent<enemy_movement2> ().enabled = false;

				aim_tut_complete();
			}

		}
	}

//set mouse look false
		public void off_mouse_look_script()
		{
			mouse_look_script.enabled = false;
		}

		public void camera_move_tut()
		{
		
			camera_move.SetActive (true);
		}

		public void camera_move_tut_complete()
		{
				PlayerPrefs.SetInt ("tut", 2);
				camera_move.SetActive (false);
				zoom_btn_tut.SetActive (true);

		}

		public void zoom_btn_tut_complete()
		{
				zoom_btn_tut.SetActive (false);
				PlayerPrefs.SetInt ("tut", 3);
				zoom_slider_tut.SetActive (true);

		}

		public void zoom_slider_tut_complete()
		{
				PlayerPrefs.SetInt ("tut", 4);
				zoom_slider_tut.SetActive (false);
				aim_to_soldier.SetActive (true);
		}


		public void aim_tut_complete()
		{
				PlayerPrefs.SetInt ("tut", 5);
				aim_to_soldier.SetActive (false);
				shoot_btn_tut.SetActive (true);
		}
		public void shoot_btn_complte()
		{
			
				// Storing 6 lets Start pick up the second part of the tutorial on a later load.
				PlayerPrefs.SetInt ("tut", 6);
				shoot_btn_tut.SetActive (false);
				is_tut_running = false;
				gameObject.SetActive (false);
		}

		public void airstirke_tut()
		{
				airstrike_tut.SetActive (true);
		}

		public void airstrike_tut_complete()
		{
				// At 8, Start takes no branch, so the tutorial stays active until the medic step
				// stores 9.
				PlayerPrefs.SetInt ("tut", 8);
				airstrike_tut.SetActive (false);
		}

		public void medic_tut_()
		{
				medic_tut.SetActive (true);
		}

		public void medic_btn_complte()
		{
			
				PlayerPrefs.SetInt ("tut", 9);
				medic_tut.SetActive (false);
				is_tut_running = false;
				gameObject.SetActive (false);
		}


public void make_mouse_look_true()
{
	mouse_look_script.enabled = true;
}
}
