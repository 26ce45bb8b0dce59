using UnityEngine;
using System.Collections;

public class force_to_rigidbody : MonoBehaviour {

	public float force = 5F;
	// Use this for initialization
	void Start () {
		// The Inspector value is always overridden with -7.
		force = -7F;
		GetComponent<Rigidbody> ().AddRelativeForce (force * Vector3.left);
		// Invoke does not run a coroutine method, so isKinematic is not set by this call.
		Invoke ("make_kinematics", 2.5F);
	}
	
	IEnumerator make_kinematics(){
		yield return new WaitForSeconds(1.5F);
		this.GetComponent<Rigidbody> ().isKinematic = true;
	}

	// Update is called once per frame
	void Update () {
		GetComponent<Rigidbody> ().AddRelativeForce (force * Vector3.left);
	}
}
