/*
 * At start, sends allow_rotate to player1, which a testing component there answers by starting to
 * spin. The coroutine only waits three seconds.
 */
using UnityEngine;
using System.Collections;

public class tester1 : MonoBehaviour {

	public GameObject player1;
	public GameObject player2;
	// Use this for initialization
	void Start () {
		player1.SendMessage ("allow_rotate");
		StartCoroutine (change_routine());

	}

	IEnumerator change_routine(){
		yield return new WaitForSeconds (3f);

	}
}
