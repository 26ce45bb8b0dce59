/*
 * Points out enemies in the early levels. custom_start finds the main camera and, on levels 3 and
 * below, sends a hint from the camera to every enemy soldier; stop_help deactivates the object.
 */
using UnityEngine;

public class tut_manager : MonoBehaviour {

	bool should_show_help;
	GameObject main_camera_obj;

	public Texture2D circle_tex;
	public Rect circle_texR;
	public GameObject enemy_hint_obj;

	public void custom_start(){
		if (Camera.main != null) {
			main_camera_obj = Camera.main.gameObject;
		} else {
			// Falls back to the "MainCamera" tag when Camera.main is null.
			main_camera_obj = GameObject.FindGameObjectWithTag ("MainCamera");
		}
		if (GameManager.level_no <= 3) {
			send_hint_effect ();
		}

	}

	public void stop_help(){
		should_show_help = false;
		this.gameObject.SetActive (false);
	}

	public void send_hint_effect(){
		GameObject[] all_enemies = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		foreach (GameObject _enemy in all_enemies) {
			if (_enemy != null) {
				// Each soldier is shown by a hint that flies to it from the camera.
				GameObject hint = (GameObject)Instantiate (enemy_hint_obj, main_camera_obj.transform.position, Quaternion.identity);
				// The target is handed over through get_enemy_obj, the method hint_mover uses to
				// set what it flies toward.
				hint.SendMessage ("get_enemy_obj", _enemy);
			}
		}
	}

}
