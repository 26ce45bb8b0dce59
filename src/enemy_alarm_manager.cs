using UnityEngine;

/// <summary>
/// Counts alarmed soldiers and enemy shots, on the object tagged alarm_manager. The first enemy
/// shot turns the level music to the alarm.
/// </summary>
public class enemy_alarm_manager : MonoBehaviour {

	public static int enemy_alarmed;
	public static int bullets_count_enemy;

	public void check_for_sound()
	{
		if (!ingame_music.is_alarm && GameObject.FindGameObjectWithTag("ingame_music") != null)
		{
			GameObject.FindGameObjectWithTag("ingame_music").SendMessage("change_music");
		}
	}
}
