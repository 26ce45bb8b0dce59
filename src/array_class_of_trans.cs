using UnityEngine;

public class array_class_of_trans : MonoBehaviour {

	/// <summary>
	/// Filled in the Inspector; Start and Update are empty, so this class only holds data.
	/// </summary>
	public class_of_trans [] class_of_trans_array;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
