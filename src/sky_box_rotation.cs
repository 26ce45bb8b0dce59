using UnityEngine;

/// <summary>
/// The shared skybox material is turned at a random speed between -3.5 and 3.5 degrees per second.
/// </summary>
public class sky_box_rotation : MonoBehaviour {
	Material skybox;
	public float  speed;
	// Use this for initialization
	void Start () {
		skybox = RenderSettings.skybox;
		speed = Random.Range (-3.5f, 3.5f);




	}
	
	// Update is called once per frame
	void Update () {
		skybox.SetFloat("_Rotation", Time.time * speed);
	}
}
