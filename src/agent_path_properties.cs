using UnityEngine;

/// <summary>
/// Holds per-point flags only; nothing in this class reads them.
/// </summary>
public class agent_path_properties : MonoBehaviour {

	public bool is_action_point;
	public bool last_point;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
