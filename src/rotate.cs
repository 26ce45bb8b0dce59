/*
 * Spins the object every frame about the axis named by rotate_along: "y", "-y", "x", "-x", "z" or
 * "-z". Any other string does nothing.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

	public string rotate_along = "y";
    public float speed = 10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // The y cases turn speed degrees per frame, while the x and z cases scale by
        // Time.deltaTime and so turn speed degrees per second.
        if(rotate_along == "y")
        {
            transform.Rotate(0.0f, speed, 0.0f);
        }
        else if (rotate_along == "-y")
        {
            transform.Rotate(0.0f, -speed, 0.0f);
        }
		else if (rotate_along == "x")
        {
            transform.Rotate(speed*Time.deltaTime, 0.0f, 0.0f);
        }
		else if (rotate_along == "z")
        {
            transform.Rotate(0.0f, 0.0f, speed*Time.deltaTime);
        }
		else if (rotate_along == "-z")
        {
            transform.Rotate(0.0f, 0.0f, -speed*Time.deltaTime);
        }
		else if (rotate_along == "-x")
		{
			transform.Rotate(-speed*Time.deltaTime, 0.0f, 0.0f);
		}
        else 
        {
            return;
        }

    }
}
