using UnityEngine;

/// <summary>
/// A tower soldier standing guard; start_action hands it over to its attack. Paratroopers (is_para)
/// wait for their landing instead.
/// </summary>
public class enemy_movement_tower : MonoBehaviour {

	public bool is_para;

	public void start_action()
	{
		enabled = false;
		enemy_attacking_tower attack = GetComponent<enemy_attacking_tower>();
		attack.enabled = true;
		attack.start_attack();
	}
}
