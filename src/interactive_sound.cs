/*
 * Plays the level's sound effects through one AudioSource. Each of the seven public methods hands
 * its own clip field to play, which uses PlayOneShot, so a new effect does not cut off one already
 * playing.
 */
using UnityEngine;

/// <summary>
/// The level's sound effects, on the object tagged interactive_sound: each message plays its clip.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class interactive_sound : MonoBehaviour {

	public AudioClip head_shot;
	public AudioClip victory;
	public AudioClip enemy_hit;
	public AudioClip fire;
	public AudioClip request_air_support;
	public AudioClip building_blast;
	public AudioClip barrel_shot;

	void play(AudioClip clip)
	{
		GetComponent<AudioSource>().PlayOneShot(clip);
	}

	public void play_head_shot()
	{
		play(head_shot);
	}

	public void play_victory_sound()
	{
		play(victory);
	}

	public void play_enemy_hit_sound()
	{
		play(enemy_hit);
	}

	public void play_fire_sound()
	{
		play(fire);
	}

	public void play_request_air_support()
	{
		play(request_air_support);
	}

	public void building_blast_sound()
	{
		play(building_blast);
	}

	public void barrel_shot_sound()
	{
		play(barrel_shot);
	}
}
