using UnityEngine;
using System.Collections;

public class force_to_rigidbody : MonoBehaviour {

	public float force = 5F;
	// Use this for initialization
	void Start () {
		// The Inspector value is always overridden with -7.
		force = -7F;
		GetComponent<Rigidbody> ().AddRelativeForce (force * Vector3.left);
		// isKinematic is set 4 s after the start.
		StartCoroutine (make_kinematics ());
	}
	
	IEnumerator make_kinematics(){
		yield return new WaitForSeconds(4F);
		this.GetComponent<Rigidbody> ().isKinematic = true;
	}

	// Update is called once per frame
	void Update () {
		GetComponent<Rigidbody> ().AddRelativeForce (force * Vector3.left);
	}
}
