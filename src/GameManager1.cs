using UnityEngine;

/// <summary>
/// Settings and menu flags shared between the menu and the game.
/// </summary>
public class GameManager1 : MonoBehaviour {

	public static bool make_weapon_selection;
	public static bool ingame;
	public static float music_volume = 0.5f;
	public static float sound_volume = 0.5f;
}
