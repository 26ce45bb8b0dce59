/*
 * Forwards a texture index to obj's change_tex handler, such as the one in change_textures.
 */
using UnityEngine;

public class texture_no : MonoBehaviour {
    public GameObject obj;

	// Use this for initialization
	void Start () {
	
	}

    public void texture_is(int no)
    {
        obj.SendMessage("change_tex", no);
    }
	
}
