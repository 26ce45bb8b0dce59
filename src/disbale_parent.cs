using UnityEngine;

/// <summary>
/// Detaches this object from its parent at Start, keeping its world position.
/// </summary>
public class disbale_parent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.parent = null;
	}
	
}
