using UnityEngine;

public class diable_after : MonoBehaviour {
	//disables this gameobject some time after it is enabled
	public float disable_after = 1.5f;

	void OnEnable () 
	{
			// Runs again on every enable, so reopening restarts the delay.
			Invoke("disable",disable_after);
	}
	
	public void disable () 
	{
		gameObject.SetActive(false);

	}
}
