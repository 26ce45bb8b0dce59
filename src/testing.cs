/*
 * Spins the object 100 degrees about y every frame while can_rotate is set; allow_rotate and
 * disallow_rotate toggle it. The create_obj coroutine only waits three seconds.
 */
using UnityEngine;
using System.Collections;

public class testing : MonoBehaviour {
	bool can_rotate;
	public GameObject obj;
	float y_pos;

	// Use this for initialization
	void Start () {

		StartCoroutine (create_obj ());

	}

	IEnumerator create_obj (){
		yield return new WaitForSeconds (3f);
	}
	
	// Update is called once per frame
	void Update () {
		if (can_rotate) {
			rotate ();
		}
	}

	public void rotate(){
		transform.Rotate (0f, 100f, 0f);
	}

	public void allow_rotate(){
		can_rotate = true;
	}

	public void disallow_rotate(){
		can_rotate = false;
	}
}
