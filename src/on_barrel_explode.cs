/*
 * Blows up a barrel or a building when it is hit. It spawns each destroy_prefab, and on the next
 * frame kills enemy soldiers within 6 units. It then plays a sound, switches the in-game music and
 * destroys itself. explode_barrel removes 100 health per call and needs 15 hits before a building
 * goes off, while a barrel goes off on the first call. explode_barrel_rocket ignores health.
 */
using UnityEngine;
using System.Collections;

public class on_barrel_explode : MonoBehaviour {

	public bool is_building;
	public  GameObject[] destroy_prefab = new GameObject[2];
	float max_explode_distance = 6;
	float min_explode_distance = 6;
	float health = 1500F;
	// Use this for initialization
	void Start () {

	}


	public void explode_barrel(){
		

		// A building starts at 1500, so the 15th hit brings it to 0 and it explodes.
		health -=100;
		if(is_building && health<=0){
			foreach (GameObject go in destroy_prefab) {
				Instantiate (go, this.transform.position, this.transform.rotation);
			}
			// One strike for all the prefabs, so nearby soldiers are struck once.
			StartCoroutine (check_and_strike ());
		}else if(!is_building){
		
			foreach (GameObject go in destroy_prefab) {

				// Barrel effects spawn turned -90 degrees about x, not with the barrel's rotation.
				Instantiate (go, this.transform.position , Quaternion.Euler(new Vector3(-90,0,0)));

			}
			StartCoroutine (check_and_strike ());
		}
	}

	public void explode_barrel_rocket(){
	

		// Health is not checked here, so a rocket destroys a building on the first hit.
		if(is_building){
			foreach (GameObject go in destroy_prefab) {
				Instantiate (go, this.transform.position, this.transform.rotation);
			}
			StartCoroutine (check_and_strike ());
		}else if(!is_building){

			foreach (GameObject go in destroy_prefab) {

				Instantiate (go, this.transform.position , Quaternion.Euler(new Vector3(-90,0,0)));
			}
			StartCoroutine (check_and_strike ());
		}
	}



	IEnumerator check_and_strike(){
		// The strike runs one frame after the explosion call.
		yield return null;
		GameObject[] all_soldiers = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		foreach(GameObject g in all_soldiers){
			if (g != null) {
				float distance = Vector3.Distance (g.transform.position, this.transform.position);
				// Soldiers closer than 6 units die, by building or by barrel, depending on
				// is_building.
				if (distance < min_explode_distance && g != null) {
					if (is_building) {
						g.SendMessage ("die_with_building");
					} else {
						g.SendMessage ("die_with_barrel_explosion");
					}
				} else if (distance < max_explode_distance && g != null) {
					g.SendMessage ("damage_is", 50F);
				}
				// Every soldier found gets "start_shooting", even when it is out of range.
				g.SendMessage ("start_shooting");
			}

		}


		if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
			if (is_building) {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("building_blast_sound");
			} else {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("barrel_shot_sound");
			}
		}

		if (GameObject.FindGameObjectWithTag ("ingame_music") != null) {
			// Passes 2 to the music object's change_music.
			GameObject.FindGameObjectWithTag ("ingame_music").SendMessage ("change_music" , 2);
		}
		Destroy (this.gameObject);
	}


}
