/*
 * Keeps the Parachute component off at start. When start_shooting is called, it enables
 * enemy_attacking_tower and turns Parachute off again, skipping any component that is missing.
 */
using UnityEngine;

public class start_shooting_script : MonoBehaviour {

    void Start()
    {
		if (GetComponent<Parachute> () != null) {
			GetComponent<Parachute> ().enabled = false;
		}

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void start_shooting()
    {
		if (GetComponent<enemy_attacking_tower> () != null) {
			GetComponent<enemy_attacking_tower> ().enabled = true;

		}


		if (GetComponent<Parachute> () != null) {
			GetComponent<Parachute> ().enabled = false;
		}
    }
}
