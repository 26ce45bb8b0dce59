/*
 * Switches the player between a third-person view, a first-person shooting view and a tank,
 * turning cameras, player objects, UI buttons and tutorial steps on and off to match.
 * switch_to_ist_person and switch_to_3rd_person work as a pair: the first enables remove_parent on
 * the "pos" object and applies the spot's aim limits, the second re-parents "pos" and either
 * resumes the route or, once this_is_level_com has run, plays the win animation. After
 * switch_to_tank, the is_tank flag blocks any return to third person. The class also drives night
 * vision, the stab sequence and screen fades.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class player_switcher : MonoBehaviour
{
    public GameObject Image_of_fade;
    public GameObject[] shoot_btn;
    public GameObject[] tank_obj;
    /// <summary>
    /// Static, so other scripts can read it without a reference; switch_to_tank sets it and nothing
    /// here clears it.
    /// </summary>
    public static bool tank_action_started = false;
    public GunHanddle gun_handdler_script;
    public GameObject tutorial_panel;
    public GameObject cam_obj;
    public Camera cam_ist_person;
    public GameObject cam_3rd_person_cam;
    public GameObject cam_3rd_peson;
    public GameObject ist_peson_player;
    public GameObject ingame_panel;
    /// <summary>
    /// Set by this_is_level_com; decides whether switch_to_3rd_person resumes play or plays the win
    /// sequence.
    /// </summary>
    bool level_com;
    array_start_pos env_script;
    store_item_controller store_controller;
    /// <summary>
    /// Makes the level 4 and 7 airstrike in switch_to_ist_person fire only on the first switch.
    /// </summary>
    bool once_for_airstrike;
    /// <summary>
    /// Set by switch_to_tank; once true, switch_to_3rd_person returns at once.
    /// </summary>
    private bool is_tank;
    // Use this for initialization
    void Start()
    {
        // These tag lookups replace whatever was assigned to the two public fields in the
        // Inspector.
        cam_3rd_person_cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam_3rd_peson = GameObject.FindGameObjectWithTag("Player");
        // The in-game panel stays hidden until the first switch to first person or to the tank.
        ingame_panel.SetActive(false);
        env_script = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
        store_controller = GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Moves the first-person player to the spot given by temp and activates the shooting view.
    /// temp must carry a speed_giver, whose rotation limits are sent to the "first_person" object
    /// so aiming stays within that spot's range.
    /// </summary>
    public void switch_to_ist_person(Transform temp)
    {
        ingame_panel.SetActive(true);
        // Button 0 is the on-foot shooting button; button 1 is the one switch_to_tank shows
        // instead.
        shoot_btn[0].SetActive(true);
        shoot_btn[1].SetActive(false);

        // The "tut" preference holds the current tutorial step; steps 1, 7 and 8 each trigger a
        // different tutorial message here.
        if (PlayerPrefs.GetInt("tut") == 1)
        {
            tutorial_panel.SendMessage("camera_move_tut");
        }
        if (PlayerPrefs.GetInt("tut") == 7)
        {
            tutorial_panel.SendMessage("airstirke_tut");
        }
        if (PlayerPrefs.GetInt("tut") == 8)
        {
            tutorial_panel.SendMessage("medic_tut_");
        }

        // Lifts the player 1 unit above the spot, e.g. a spot at (10, 0, 5) puts the player at
        // (10, 1, 5).
        Vector3 temp_pos = new Vector3(temp.position.x, temp.position.y + 1.0f, temp.position.z);
        ist_peson_player.transform.position = temp_pos;
        cam_3rd_person_cam.SetActive(false);
        ist_peson_player.SetActive(true);

        // switch_to_3rd_person turns this component off again and re-parents "pos" under the
        // first-person object.
        GameObject.FindGameObjectWithTag("pos").GetComponent<remove_parent>().enabled = true;
        GameObject.FindGameObjectWithTag("first_person").SendMessage("new_limits_x", temp.GetComponent<speed_giver>().rot_x_limits);
        GameObject.FindGameObjectWithTag("first_person").SendMessage("new_limits_y", temp.GetComponent<speed_giver>().rot_y_limits);
        if (cam_3rd_peson.activeSelf)
        {
            cam_3rd_peson.SetActive(false);
        }

        cam_ist_person.enabled = true;

        // Each switch to first person asks the enemy target manager for a new wave.
        GameObject.FindGameObjectWithTag("target_manager_for_enemy").SendMessage("new_wave_gen");

        if (GameManager.level_no == 4 || GameManager.level_no == 7)
        {
            if (!once_for_airstrike)
            {
                // The panel is hidden before the store controller's airstrike is started.
                ingame_panel.SetActive(false);
                once_for_airstrike = true;
                store_controller.bombard_enemies_shaskha();
            }
        }
    }
    /// <summary>
    /// Leaves first person. Both branches hide the first-person player and camera and bring back
    /// the third-person camera and player; they differ only in what happens next.
    /// </summary>
    public void switch_to_3rd_person()
    {
        if (is_tank)
        {
            return;
        }
        GameObject.FindGameObjectWithTag("pos").transform.parent = GameObject.FindGameObjectWithTag("first_person").transform;
        GameObject.FindGameObjectWithTag("pos").GetComponent<remove_parent>().enabled = false;
        // Night vision is switched off on every exit from first person.
        off();
        if (!level_com)
        {

            ingame_panel.SetActive(false);
            ist_peson_player.SetActive(false);
            cam_ist_person.enabled = false;
            cam_3rd_person_cam.SetActive(true);
            cam_3rd_peson.SetActive(true);
            // Asks the third-person player for its next position so the route continues.
            cam_3rd_peson.SendMessage("give_next_pos");


        }
        else if (level_com)
        {


            ingame_panel.SetActive(false);
            ist_peson_player.SetActive(false);
            cam_ist_person.enabled = false;
            cam_3rd_person_cam.SetActive(true);
            cam_3rd_peson.SetActive(true);
            // Movement is disabled so the win animation plays in place, with the child
            // "win_anim_cam" turned on.
            cam_3rd_peson.GetComponent<SmoothPlayerMovement_FN>().enabled = false;
            //First find the object
            GameObject win_anim_cam_obj = cam_3rd_peson.transform.Find("win_anim_cam").gameObject;
            win_anim_cam_obj.SetActive(true);
            cam_3rd_peson.GetComponent<Animator>().SetBool("win_anim", true);
            // The victory sound is sent only when an "interactive_sound" object exists.
            if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
            {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_victory_sound");
            }

        }
    }
    /// <summary>
    /// Puts the player in the tank at the first transform of the "heli_dest_pos" object. Requires
    /// at least two tank objects and three shooting buttons.
    /// </summary>
    public void switch_to_tank()
    {
        tank_action_started = true;
        is_tank = true;
        cam_3rd_person_cam.SetActive(false);
        foreach (GameObject _obj in tank_obj)
        {
            _obj.SetActive(true);
        }
        tank_obj[0].transform.position = GameObject.FindGameObjectWithTag("heli_dest_pos").GetComponent<class_of_trans>().trasn[0].transform.position;
        tank_obj[0].transform.rotation = GameObject.FindGameObjectWithTag("heli_dest_pos").GetComponent<class_of_trans>().trasn[0].transform.rotation;
        // The tank camera receives the start point's yaw in degrees.
        tank_obj[1].GetComponent<RTCCamera>().value_to_add = GameObject.FindGameObjectWithTag("heli_dest_pos").GetComponent<class_of_trans>().trasn[0].transform.eulerAngles.y;
        ingame_panel.SetActive(true);
        shoot_btn[0].SetActive(false);
        // Only the tank's shooting button stays visible.
        shoot_btn[2].SetActive(false);
        shoot_btn[1].SetActive(true);
        if (cam_3rd_peson.activeSelf)
        {
            cam_3rd_peson.SetActive(false);
        }
    }
    public void this_is_level_com()
    {
        level_com = true;
    }
    /// <summary>
    /// Turns night vision on: every enemy soldier's off_on_emission child gets "on", and the camera
    /// filter is enabled.
    /// </summary>
    public void on()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
        foreach (GameObject _enemy in enemies)
        {

            _enemy.GetComponentInChildren<off_on_emission>().SendMessage("on");
           
        }
        cam_ist_person.GetComponent<CameraFilterPack_Oculus_NightVision3>().enabled = true;
    }
    public void off()
    {
        cam_ist_person.GetComponent<CameraFilterPack_Oculus_NightVision3>().enabled = false;
        // Also clears the static flag in night_vision_effect_on_off, which on does not set.
        night_vision_effect_on_off.night_vision_effect = false;
    }

    public void die_start()
    {


    }

    /// <summary>
    /// Ends the stab walk now; one second later send_call switches the animator from hostage to
    /// stab.
    /// </summary>
    public void stab_enemy_die()
    {
        cam_3rd_peson.GetComponent<Animator>().SetBool("stab_walk", false);
        Invoke("send_call", 1f);
    }
    public void send_call()
    {
        cam_3rd_peson.GetComponent<Animator>().SetBool("hostage", false);
        cam_3rd_peson.GetComponent<Animator>().SetBool("stab", true);
    }
    public void fade_in_call()
    {
        Image_of_fade.GetComponent<Fade_Manager_F>().Fade(true, 1.25f);
    }
    public void fade_out_call()
    {
        Image_of_fade.GetComponent<Fade_Manager_F>().Fade(false, 3.25f);
    }
    public void fade_out_call_val(float val)
    {
        Image_of_fade.GetComponent<Fade_Manager_F>().Fade(false,val);
    }
}
