/*
 * Plays the AudioSource's assigned clip at start. The first change_music call switches to clip2
 * and sets the static is_alarm flag; later calls do nothing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ingame_music : MonoBehaviour {
	public static bool is_alarm = false;
	public AudioClip clip1;
	public AudioClip clip2;
	bool flag_alarm;

	GameManager game_manager_script;

	// Use this for initialization
	void Start () {
		game_manager_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<GameManager> ();
		GetComponent<AudioSource> ().Play();
	}

	public void change_music(){

		if (!flag_alarm) {
			is_alarm = true;
			flag_alarm = true;
			GetComponent<AudioSource> ().Stop ();
			GetComponent<AudioSource> ().clip = clip2;
			GetComponent<AudioSource> ().Play ();
		} else {
			return;
		}
	}
	
	
}
