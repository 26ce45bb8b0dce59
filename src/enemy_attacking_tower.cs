using UnityEngine;

/// <summary>
/// A tower soldier's attack: once turned on, start_attack makes it fire.
/// </summary>
public class enemy_attacking_tower : MonoBehaviour {

	public void start_attack()
	{
		GetComponent<gangster_firing_script>().enabled = true;
	}
}
