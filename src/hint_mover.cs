/*
 * Flies a hint toward the enemy given by get_enemy_obj at 25 units per second, spinning 100
 * degrees per second about x. It destroys itself on arrival or once the enemy is gone.
 */
using UnityEngine;

public class hint_mover : MonoBehaviour {
	GameObject enemy_player;
	float speed = 25f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (enemy_player == null) {
			Destroy (this.gameObject);
			return;
		}
		transform.position = Vector3.MoveTowards (transform.position, enemy_player.transform.position, speed*Time.deltaTime);
		transform.Rotate (100f*Time.deltaTime,0f,0f);
		// MoveTowards lands exactly on the target once it is within one step, so this equality
		// test does end the flight.
		if (transform.position == enemy_player.transform.position) {
			Destroy (this.gameObject);
		}
	}

	public void get_enemy_obj(GameObject enemy_to_reach){
		enemy_player = enemy_to_reach;
	}
}
