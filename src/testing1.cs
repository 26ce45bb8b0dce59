/*
 * While can_vibrate is set, moves the object back and forth along x between 3 units left and 3
 * units right of its start, at 10 units per second.
 */
using UnityEngine;

public class testing1 : MonoBehaviour {
	 float intial_x;
	float start_x ;
	float final_x ;
	bool flag_reached;
	Vector3 start;
	Vector3 end;
	public bool can_vibrate;

	// Use this for initialization
	void Start () {
		
		// For example, starting at x 5 the object swings between 2 and 8, taking 0.6 seconds per
		// leg.
		intial_x = transform.position.x;
		start_x = intial_x - 3f;
		final_x = intial_x + 3f;
		start = new Vector3 (start_x, transform.position.y, transform.position.z);
		end = new Vector3 (final_x, transform.position.y, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		if (can_vibrate) {
			vibrate ();
		}
	}

	public void vibrate(){
		transform.position = Vector3.MoveTowards (transform.position, end, 10 * Time.deltaTime);
		// MoveTowards lands exactly on end, so the exact x test works. Reaching final_x flips end
		// to start_x, and flag_reached keeps this from firing again until start_x is reached; y
		// and z are re-read at each flip.
		if (transform.position.x == final_x && flag_reached == false) {
			flag_reached = true;
			start = new Vector3 (final_x, transform.position.y, transform.position.z);
			end = new Vector3 (start_x, transform.position.y, transform.position.z);
		}
		if (flag_reached) {
			if (transform.position.x == start_x) {
				flag_reached = false;
				start = new Vector3 (start_x, transform.position.y, transform.position.z);
				end = new Vector3 (final_x, transform.position.y, transform.position.z);
			}
		}
	}

	public void allow_vibrate(){
		can_vibrate = true;
	}

	public void disallow_vib(){
		can_vibrate = false;
	}
}
