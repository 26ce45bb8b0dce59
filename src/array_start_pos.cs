using UnityEngine;

/// <summary>
/// Level data on the env object: the enemy start points and the level's time limit.
/// </summary>
public class array_start_pos : MonoBehaviour {

	public Transform[] array_enemy_pos;
	public float total_time = 90f;
}
