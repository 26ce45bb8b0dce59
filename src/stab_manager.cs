/*
 * testing plays the death animation of the "public"-tagged object, enables its destroy_after, and
 * sends stab_enemy_die to the "breath" object. The other two methods play the knife and scream
 * clips.
 */
using UnityEngine;

public class stab_manager : MonoBehaviour {
	public GameObject knife;
	public AudioClip knife_cutting;
	public AudioClip man_screaming;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void testing(){
		GameObject.FindGameObjectWithTag ("public").GetComponentInChildren<Animator>().SetBool ("die", true);
		GameObject.FindGameObjectWithTag ("public").GetComponent<destroy_after> ().enabled = true;
		GameObject.FindGameObjectWithTag ("breath").SendMessage ("stab_enemy_die");
	}

	public void play_audio(){
		GetComponent<AudioSource> ().PlayOneShot (knife_cutting);
	}
	public void play_trying_sound(){
		// The knife is shown before the scream; PlayOneShot lets clips overlap on one source.
		knife.SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (man_screaming);
	}
}
