/*
 * Every three seconds, spawns a copy of obj at this object's x and z, starting at height -1.39 and
 * one unit higher each time.
 */
using UnityEngine;
using System.Collections;

public class testing_ins : MonoBehaviour {
	public GameObject obj;
	float y_pos = -1.39f;

	// Use this for initialization
	void Start () {

		StartCoroutine (create_obj ());

	}

	IEnumerator create_obj (){
		yield return new WaitForSeconds (3f);
		Instantiate (obj, new Vector3 (transform.position.x, y_pos ,transform.position.z),Quaternion.identity);
		y_pos += 1f;
		// Each run starts the next, so spawning repeats for as long as this object stays active.
		StartCoroutine (create_obj ());
	}
}
