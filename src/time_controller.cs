/*
 * Runs the level countdown, taking its length from the "env" object's array_start_pos. The
 * remaining time goes to InGameGUI once per whole second, stands still while a golden bullet is
 * active, and can be extended with add_time. At zero, every enemy soldier switches from moving to
 * attacking, and two seconds later each "public" object gets fire_has_been_called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class time_controller : MonoBehaviour {
	InGameGUI gui_script;
	array_start_pos env_meta_script;

	float init_time, end_time;

	float time_change_at;
	bool time_stop = true;
	
	float total_time = 90f;


	// Use this for initialization
	void Start () {

		env_meta_script = GameObject.FindGameObjectWithTag ("env").GetComponent<array_start_pos> ();
		
		time_stop = false;
		init_time = Time.time;

		if (GameObject.FindGameObjectWithTag ("ingamegui") != null) {
			gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		}
		total_time = env_meta_script.total_time;
		end_time = init_time + total_time;
		// Next threshold for a GUI update; e.g. 90 seconds gives updates at 89, 88 and so on.
		time_change_at = total_time - 1;



	}
	
	// Update is called once per frame
	void Update () {

		// Pushing end_time forward by each frame's duration freezes the countdown.
		if (golden_effect_controller.is_golden_bullet) {
			end_time += Time.deltaTime;
			return;
		}

		if (time_stop) {
			return;
		}
		
		total_time = (end_time) - Time.time;

		if (total_time <= time_change_at) {
			if (gui_script != null) {
				gui_script.time_remain = total_time;
				gui_script.update_time_gui ();
			}
			// Only one threshold passes per frame, so after a long frame the GUI catches up over
			// the following frames.
			time_change_at--;
		}

		if (total_time <= 0) {
			time_stop = true;
			time_finished ();
		}



	}

	public void time_finished(){
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
		if (enemies.Length > 0)
		{
			
			foreach (GameObject _enemy in enemies)
			{

				_enemy.GetComponent<enemy_movement2>().enabled = false;
				_enemy.GetComponent<enemy_attacking_1>().enabled = true;
			}
		}
		Invoke ("alert_public", 2f);
	
	}

	public void alert_public(){
		GameObject[] public_ = GameObject.FindGameObjectsWithTag ("public");
		if (public_.Length > 0) {
			foreach (GameObject _public in public_) {
				_public.SendMessage ("fire_has_been_called");

			}
		}
	}
	public void add_time(float time_to_add)
	{
		end_time += time_to_add;
		total_time = end_time - Time.time;

		if (gui_script != null) {
			gui_script.time_remain = total_time;
			gui_script.update_time_gui();
		}
		// Resets the threshold from the new remaining time so updates keep a one-second step.
		time_change_at = total_time - 1;
	}

}
