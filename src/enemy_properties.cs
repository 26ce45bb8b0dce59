/*
 * Holds the spawn id received through my_spawn_id in a private field.
 */
using UnityEngine;

public class enemy_properties : MonoBehaviour {

	int my_id;
	void Start () {
	}
	public void my_spawn_id (int id)
	{
		my_id = id;
	}

}
