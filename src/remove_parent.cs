using UnityEngine;

/// <summary>
/// Turned on, it detaches its object from its parent, keeping the world position.
/// </summary>
public class remove_parent : MonoBehaviour {

	void OnEnable()
	{
		transform.parent = null;
	}
}
