using UnityEngine;

public class fade : MonoBehaviour {
	Animation anim;
	public string anim_name = "";
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs an Animation component and a clip called anim_name.
	/// </summary>
	public void fade_in()
	{
		anim.CrossFade(anim_name);
	}

}
