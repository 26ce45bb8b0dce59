using UnityEngine;

/// <summary>
/// On the menu's main camera: plays the click sound for every menu button.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class click_sound : MonoBehaviour {

	public AudioClip click_clip;

	public void Click()
	{
		GetComponent<AudioSource>().PlayOneShot(click_clip, GameManager1.sound_volume);
	}
}
