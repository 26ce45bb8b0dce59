/*
 * Holds a list of transforms; with for_this_player_moving set, Start refills it from the
 * "heli_spawn_pos" object, whose own transform comes first, then its children.
 */
using UnityEngine;

public class class_of_trans : MonoBehaviour {
	public Transform [] trasn;
	public bool for_this_player_moving;

	// Use this for initialization
	void Start () {
		if (for_this_player_moving) {
			trasn = GameObject.FindGameObjectWithTag ("heli_spawn_pos").GetComponentsInChildren<Transform> ();

		}
	}

}
