using UnityEngine;

/// <summary>
/// Destroys this object destroy_time seconds after Start.
/// </summary>
public class destroy_after : MonoBehaviour {

	public int destroy_time = 2;

	// Use this for initialization
	void Start () {

		Destroy (this.gameObject , destroy_time);
	}
	
	
}
