/*
 * Draws the texture above this object while at least one enemy soldier exists in the scene.
 */
using UnityEngine;

public class on_screen_pointer : MonoBehaviour {
	public Texture tex;
	void OnGUI(){


		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		if (enemies.Length <= 0) {
			return;
		}
				Vector2 pos = Camera.main.WorldToScreenPoint (transform.position);
					// GUI y runs down from the top of the screen, so screen y is flipped. For
					// example, on a 1080-pixel screen a point at y = 300 is drawn at 1080 - 300 -
					// 40 = 740, in a 15 by 15 box.
					GUI.DrawTexture (new Rect (pos.x - 10, Screen.height - pos.y - 40,15,15), tex);
	

	}

}
