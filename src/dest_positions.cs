using UnityEngine;

/// <summary>
/// The attacking spots on the dest_pos object.
/// </summary>
public class dest_positions : MonoBehaviour {

	public Transform[] dest_pos;
}
