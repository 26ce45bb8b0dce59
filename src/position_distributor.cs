/*
 * Hands out wandering and attacking positions to enemies so no two hold the same one. Each list
 * has a parallel bool array where true means taken. An enemy asks for a new spot, passing the
 * index it holds or -1 for none, and gets a Transform and its index back through a method on its
 * script. Start must run before any request, because it builds the arrays. The release methods
 * free a spot without taking another.
 */
using UnityEngine;
using System.Collections;

public class position_distributor : MonoBehaviour
{
    public Transform[] wandering_pos;

    /// <summary>
    /// True marks a wandering position as taken; indices match wandering_pos.
    /// </summary>
    [HideInInspector]
    public bool[] pos_free_lock_wand;

    int counter_wand;
    Transform[] attacking_positions;
    /// <summary>
    /// True marks an attacking position as taken; indices match attacking_positions.
    /// </summary>
    bool[] attacking_free_poses;
    int counter_attack_pos;
    int counter;
    // Use this for initialization
    void Start()
    {
        pos_free_lock_wand = new bool[wandering_pos.Length];
        for (int i = 0; i < pos_free_lock_wand.Length; i++)
        {
            pos_free_lock_wand[i] = false;
        }

        // The attacking positions are copied from the "dest_pos" object's dest_pos array.
        dest_positions temp_dest_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();
        attacking_positions = new Transform[temp_dest_script.dest_pos.Length];
        int j = 0;
        foreach (Transform _temp in temp_dest_script.dest_pos)
        {
            attacking_positions[j] = _temp;
            j++;
        }
        attacking_free_poses = new bool[attacking_positions.Length];
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void get_random_position(enemy_movement1 move_script, int recieve)
    {
        counter_wand = Random.Range(0, wandering_pos.Length);
        // Redraws until an untaken index comes up, so it returns only while at least one wandering
        // position is free.
        while (pos_free_lock_wand[counter_wand])
        {
            counter_wand = Random.Range(0, wandering_pos.Length);
        }
        // The caller's old spot is freed only after the new one is drawn, so it cannot be picked
        // again. For example, among three spots, a caller holding 1 while 0 is taken can only land
        // on 2.
        if (recieve != -1)
        {
            pos_free_lock_wand[recieve] = false;
        }


        pos_free_lock_wand[counter_wand] = true;
        move_script.set_next_firing_pos(wandering_pos[counter_wand], counter_wand);
    }


    /// <summary>
    /// Same as get_random_position, but answers an enemy_movement2 through next_pos_is.
    /// </summary>
    public void get_random_pos_2(enemy_movement2 move_script, int recieve)
    {
        counter_wand = Random.Range(0, wandering_pos.Length);
        while (pos_free_lock_wand[counter_wand])
        {
            counter_wand = Random.Range(0, wandering_pos.Length);
        }
        if (recieve != -1)
        {
            pos_free_lock_wand[recieve] = false;
        }
        pos_free_lock_wand[counter_wand] = true;
        move_script.next_pos_is(wandering_pos[counter_wand], counter_wand);
    }



    /// <summary>
    /// Up to four random tries; when all of them find the spot taken the request goes through the
    /// coroutine.
    /// </summary>
    public void get_random_attacking_pos_2(enemy_attacking_1 attack_script, int recieve)
    {
        // One draw plus up to four redraws while the spot is taken. If the fourth redraw is made,
        // counter ends at 5 and the coroutine takes over even if that last draw was free.
        counter_attack_pos = Random.Range(0, attacking_positions.Length);
        counter = 1;
        while (attacking_free_poses[counter_attack_pos] && counter <= 4)
        {
            counter++;
            counter_attack_pos = Random.Range(0, attacking_positions.Length);
        }
        if (counter > 4)
        {
            StartCoroutine(give_position(attack_script, recieve));
            return;
        }
        if (recieve != -1)
        {
            attacking_free_poses[recieve] = false;
        }

        attacking_free_poses[counter_attack_pos] = true;
        attack_script.next_pos_is(attacking_positions[counter_attack_pos], counter_attack_pos);
    }

    /// <summary>
    /// Waits a frame, then redraws once per frame until a free attacking position comes up, and
    /// finishes the same way as the direct path.
    /// </summary>
    public IEnumerator give_position(enemy_attacking_1 attack_script, int recieve)
    {
        yield return null;
        counter_attack_pos = Random.Range(0, attacking_positions.Length);
        while (attacking_free_poses[counter_attack_pos])
        {
            counter_attack_pos = Random.Range(0, attacking_positions.Length);
            yield return null;
        }
        if (recieve != -1)
        {
            attacking_free_poses[recieve] = false;
        }

        attacking_free_poses[counter_attack_pos] = true;
        attack_script.next_pos_is(attacking_positions[counter_attack_pos], counter_attack_pos);

    }

    public void release_wand_pos(int no)
    {
        // Out-of-range indices, including -1, are ignored.
        if (no >= pos_free_lock_wand.Length || no < 0)
        {
            return;
        }
        pos_free_lock_wand[no] = false;
    }

    public void release_attacking_pos(int no)
    {
        if (no >= attacking_free_poses.Length || no < 0)
        {
            return;
        }
        attacking_free_poses[no] = false;
    }
}
