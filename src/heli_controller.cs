/*
 * Keeps a helicopter's health and handles its destruction. Only damage_is changes any state. When
 * health drops below zero, it counts the kill in GameManager, passes the same damage to each
 * soldier listed in enemy_in_tower, and plays the blast sound. It then untags the helicopter and
 * destroys its parent object.
 */
using UnityEngine;

public class heli_controller : MonoBehaviour {

    private Transform player; //player transfrom tp know posotiuon 
    private bool flying;
    private int counter;

    //Rotation
    private bool need_rotation;
    private bool is_destroyed;
    private Transform temp_target;
    
    /// <summary>
    /// Soldiers carried by this helicopter. On destruction each one gets the same damage_is call.
    /// </summary>
    public GameObject[] enemy_in_tower = new GameObject[0];
   private int enemy_count;

    public int total_health =999;
    private int my_pos_id = -1;
    // Use this for initialization
    void Start()
    {
        enemy_count = enemy_in_tower.Length;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void explode()
    {
    }

    public void damage_is(int damage_amount)
    {

        // Later hits after destruction are ignored, so GameManager.heli_destroyed goes up once per
        // helicopter.
        if (is_destroyed)
        {
            return;
        }

        //reduce health
        total_health -= damage_amount;
        // The check is strictly below zero. From 999, hits of 500 leave 499 and then -1, so it
        // takes 1000 damage in total to destroy.
        if (total_health < 0 && !is_destroyed)
        {

            is_destroyed = true;
            GameManager.heli_destroyed++;

			foreach(GameObject go in enemy_in_tower){
				if(go != null){
					go.SendMessage ("damage_is" , damage_amount);
				}
			}
            //play the blast sound
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("building_blast_sound");
			// Untagging means lookups by the old tag no longer find the wreck. Without a parent
			// the object itself is not destroyed.
			this.gameObject.tag = "Untagged";
			if (this.gameObject.transform.parent != null) {
				Destroy (this.gameObject.transform.parent.gameObject);	
			}
        }
    }


    public void my_spawn_id(int id)
    {
        // Gets the spawn-point index that enemy_spawner.make_heli sends.
        my_pos_id = id;
    }

}
