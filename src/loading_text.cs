/*
 * Loads a scene in the background while showing progress. Update cycles the LOADING dots, and the
 * load coroutine writes a percentage until the scene is ready. It then holds at 99% for a few
 * frames before letting the scene activate. OnEnable clears the loaded flag and hides the listed
 * objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loading_text : MonoBehaviour {
	public Text loading_string;
	int changer = 0;
	public  GameObject[] objs;
	int looper = 0;
	bool loaded;
	bool next_pressed;
	int counter;


	public Text percentage_loaded;
	public Image loading_bar;
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable()
	{
		loaded = false;
		if(objs.Length > 0)
		{
			foreach( GameObject go in objs)
			{
				if(go!=null)
				   go.SetActive(false);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		looper++;
		// The dot count steps every 8 frames, so a full cycle of the three strings takes 24
		// frames.
		if(looper >= 8)
		{
			looper = 0;
			changer++;
			assign_string();
		}
	}


	public void start_loading(string scene_name)
	{
		StartCoroutine(AsynchronousLoad(scene_name));
	}

	public void start_loading_loaded()
	{
		string name = SceneManager.GetActiveScene().name;
			 
		StartCoroutine(AsynchronousLoad(name));
	}
	IEnumerator AsynchronousLoad(string scene)
	{
		yield return null;
		AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
		// While activation is held back, progress stops at 0.9 instead of 1, which is why it is
		// divided by 0.9. For example, 0.45 shows as 50%.
		ao.allowSceneActivation = false;

		while (! ao.isDone && !loaded )
		{
			// [0, 0.9] > [0, 1]
			float progress = Mathf.Clamp01(ao.progress / 0.9f);
			float progress_float = progress * 100.0f;

			int percentage = (int)progress_float;

			if(ao.progress == 0.9f)
			{ 
				// Shows 99% for 15 more frames, then sets loaded, which ends the loop and freezes
				// the dot text.
				if(counter >= 15)
				{
					loaded = true;
					percentage_loaded.text = "Done";
					ao.allowSceneActivation = true;
				}
				else
				{
					counter ++;
					percentage_loaded.text = "99%";
				}
				
			}
			else
			{ 
				percentage_loaded.text = percentage.ToString()+"%";
			}
			yield return null;
		}
	}
	 
	public void onlick_next_pressed()
	{
		if(loaded)
		{
			next_pressed = true;
		}
	}

	public void assign_string()
	{
		if(!loaded)
		{
		if(changer%3 == 0)
		{
			loading_string.text = "LOADING ...";
		}
		else if(changer%3 == 1)
		{
			loading_string.text = "LOADING .";
		}
		else
		{
			loading_string.text = "LOADING ..";
		}
		}
		else
		{
		}
	}
}
