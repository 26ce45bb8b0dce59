using UnityEngine;

/// <summary>
/// A weapon pickup: its weapon number and how long it stays after being picked up.
/// </summary>
public class my_weapon_no : MonoBehaviour {

	public int id = 1;
	public float destroy_time = 0.5f;
}
