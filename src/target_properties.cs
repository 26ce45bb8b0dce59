/*
 * Marks a target as a pillar or blocker and returns the Transform set in pillar_new_destination.
 */
using UnityEngine;

public class target_properties : MonoBehaviour {

	public bool is_pillar;
	public bool is_blocker;
	public Transform pillar_new_destination;

	// Use this for initialization
	void Start () {
	
	}

	public Transform get_pillar_new_destination(){
		return pillar_new_destination;
		}
	
}
