/*
 * Shows one entry of games_panels at a time, moving to the next each time Start or OnEnable runs.
 */
using UnityEngine;

public class more_games : MonoBehaviour {
	public GameObject[] games_panels;
	/// <summary>
	/// Static, so the rotation carries across instances and wraps to 0 past the last panel.
	/// </summary>
	static int counter = 0;
	// Use this for initialization
	void Start () {
		if(counter>=games_panels.Length){
			counter = 0;
		}
		disbable_all_games_panels();
			games_panels[counter].SetActive(true);
		counter++;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnEnable()
	{
		if(counter>=games_panels.Length ){
			counter = 0;
		}
		disbable_all_games_panels();
		
			games_panels[counter].SetActive(true);
		counter ++;
	}
	public void disbable_all_games_panels()
	{
		for(int i = 0; i < games_panels.Length ; i++)
		{
			games_panels[i].SetActive(false);
		}
	}
}
