using UnityEngine;

/// <summary>
/// Turns toward the "Player" object, covering 10% of the remaining angle each frame, so the speed
/// depends on frame rate.
/// </summary>
public class look_at_player : MonoBehaviour {
	Transform player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {

		Quaternion wantedRotation = Quaternion.LookRotation(player.position - transform.position);
		transform.rotation = Quaternion.Slerp( transform.rotation, wantedRotation, .1f);
	}
}
