/*
 * Gives a skinned mesh a random texture from textures at start, unless not_random is set, and lets
 * other code pick a texture by index.
 */
using UnityEngine;

public class change_textures : MonoBehaviour {

	public bool not_random;
    public Texture[] textures;

	// Use this for initialization
	void Start () {
        if (not_random)
        {
            return;
        }

		// Random.Range with ints excludes the upper bound, so the index runs from 0 to Length - 1.
		int temp_rand = Random.Range(0,textures.Length);
        SkinnedMeshRenderer rend = this.gameObject.GetComponent<SkinnedMeshRenderer>();
		rend.material.mainTexture = textures [temp_rand];

		// The chosen index is stored in the root's enemy_damage text_no, when that component
		// exists.
		if(transform.root.gameObject.GetComponent<enemy_damage>() != null){
			transform.root.gameObject.GetComponent<enemy_damage> ().text_no = temp_rand;
		}


	}

	// Update is called once per frame
	void Update () {
	
	}

	public void change_tex(int no){
		SkinnedMeshRenderer rend = this.gameObject.GetComponent<SkinnedMeshRenderer>();
		rend.material.mainTexture = textures [no];
	}

}
