/*
 * Works like heli_controller, with two additions. Start sends "start_firing" to the weapon object,
 * so the helicopter begins firing as soon as it spawns. On destruction it also destroys the
 * wandering_points_to_destroy object. Damage below zero health counts the kill and passes the same
 * damage to each soldier in enemy_in_tower. It then plays the blast sound, untags the helicopter,
 * and destroys its parent.
 */
using UnityEngine;



public class heli_controller_1 : MonoBehaviour
{

    private Transform player; //player transfrom tp know posotiuon 
	public GameObject weapon;

	public GameObject wandering_points_to_destroy;

    private bool flying;
    private int counter;

    //Rotation
    private bool need_rotation;
    private bool is_destroyed;
    private Transform temp_target;


    public  GameObject[] enemy_in_tower = new GameObject[0];
    private int enemy_count;


    public int total_health =999;
    private int my_pos_id = -1;
    // Use this for initialization
    void Start()
    {
        enemy_count = enemy_in_tower.Length;
		// A weapon with enemy_weapon_controller sets can_fire from this message, skipping its own
		// distance check.
		weapon.SendMessage ("start_firing");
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

        // Destruction happens once. Later hits return here, before the counter and the Destroy
        // calls.
        if (is_destroyed)
        {
            return;
        }

        //reduce health
        total_health -= damage_amount;
        // Below zero only. The default of 999 health needs 1000 damage in total.
        if (total_health < 0 && !is_destroyed)
        {
			// Removes the object this helicopter was given to destroy, before the kill is counted.
			Destroy (wandering_points_to_destroy);

            is_destroyed = true;
            GameManager.heli_destroyed++;

			foreach(GameObject go in enemy_in_tower){
				if(go != null){
					// Each carried soldier takes the damage that destroyed the helicopter, not a
					// fixed amount.
					go.SendMessage ("damage_is" , damage_amount);
				}
			}
            //play the blast sound
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("building_blast_sound");
			this.gameObject.tag = "Untagged";
			if (this.gameObject.transform.parent != null) {
				// Destroying the parent removes the helicopter together with its siblings. Without
				// a parent only the tag changes.
				Destroy (this.gameObject.transform.parent.gameObject);	
			}
        }
    }


    public void my_spawn_id(int id)
    {
        my_pos_id = id;
    }

}
