/*
 * Runs a first-person weapon whose Update drives an integer state machine: 0 is normal, 1 is
 * cooldown, 2 is bolt, 3 starts a reload, 4 is reloading, and 100 matches no case. Each state
 * picks legacy Animation clips, refills ammo and shows or hides the remote zoom and shoot buttons.
 * Shoot is called from outside and only fires in state 0. It raycasts from the screen centre,
 * sorts the hit by tag, spawns a bullet or golden-bullet object carrying the damage, and moves the
 * gun to cooldown or reload. Zoom flips the static Zooming flag and swaps panels, while Update
 * maps the radial slider value to camera FOV every frame. run parks the state machine at 100, and
 * stop and OnEnable restart it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The AudioSource is fetched in Start for every fire, bolt and reload sound, and its pitch is made
/// to follow Time.timeScale at the end of Update.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Gun : MonoBehaviour
{
    /// <summary>
    /// gun params
    /// depend gun, player has different gun 
    /// </summary>
    public bool Active = true;
    public GameObject big_cross;
    public GameObject small_cross;
    /// <summary>
    /// These flags pick the variant: a machine gun spins its rotate child and gets a larger clip, a
    /// rocket launcher gets a one-round clip fed from the saved rocket_count, and an assault gun
    /// shows shoot_btn_assult and leaves the animator's zooming bool alone.
    /// </summary>
    public bool is_machine_gun;
    public bool is_rocket_launcher;
    public bool is_assult;

    //these buttons are not on the gun  but to remote control from the ingame panel
    public GameObject zoom_btn;
    /// <summary>
    /// In normal play exactly one of the two shoot buttons is active, chosen by is_assult; the
    /// reload state hides both.
    /// </summary>
    public GameObject shoot_btn;
    public GameObject shoot_btn_assult;

    //-------------------------------------
    public Transform MissileOuter;
    public GameObject Bullets;
    public GameObject Shell;
    public Transform ShellSpawn;
	
	/// <summary>
	/// Seconds before the fallback Bullets object, spawned when the ray hits nothing, is destroyed.
	/// </summary>
	public float LifeTimeBullet = 5;
    /// <summary>
    /// Minimum seconds between shots, checked in Shoot against timefire; the cooldown state also
    /// has to end before the next shot.
    /// </summary>
    public float FireRate = 0.2f;
    public float KickPower = 10;
    public float CooldownTime = 0.8f; //Waiting gun idle pose
    /// <summary>
    /// Compared against the bolt clip's normalizedTime, so it is a fraction of the clip (0 to 1),
    /// not seconds; past it one shell is ejected.
    /// </summary>
    public float BoltTime = 0.35f; //Duration the gun in bolt pose
    public bool HideGunWhileZooming = true;
    public Camera NormalCamera;
    public Camera enemy_rendering_cam;
    //Bolt mean is the animation where the gun back to the original pose after shoot
    public float MouseSensitive = 1;
    public bool InfinityAmmo = true;
    public int BulletNum = 1;
    /// <summary>
    /// Start overwrites Clip, ClipSize and AmmoIn from game_data, so their inspector values are
    /// replaced at runtime; AmmoPack only shrinks when InfinityAmmo is false.
    /// </summary>
    public int Clip = 30; //inventory clip
    public int ClipSize = 30; // size of clip
    /// <summary>
    /// Rounds that can be fired before the next bolt or reload; a bolt refills it to
    /// clip_size_bullets.
    /// </summary>
    public int AmmoIn = 1; //Amount of ammo in a gun / amount of bullet can be shot
    public int AmmoPack = 90; //Amount of ammo in inventory
    public int AmmoPackMax = 90;
    /// <summary>
    /// Recomputed from ZoomFOVLists on every zoomed frame and handed to FPSmotor as its sensitivity
    /// multiplier.
    /// </summary>
    private float MouseSensitiveZoom = 0.5f;
    /// <summary>
    /// 100 matches no switch case, so the gun stays idle until OnEnable sets 0; run sets it back to
    /// 100 to park the gun.
    /// </summary>
    private int gunState = 100;
    private float gun_assign_speed;
    private rotate rot;
    // Zoom Settings
    public float[] ZoomFOVLists;
    /// <summary>
    /// Static, so it is shared by every Gun; Start and SetActive reset it to 0.
    /// </summary>
    public static int IndexZoom = 0;
    public string IdlePose = "Idle";
    public string ShootPose = "Shoot";
    public string ReloadPose = "Reload";
    public string BoltPose = "Bolt";
    public string Run_anim = "Run";
    public AudioClip SoundGunFire;
    public AudioClip SoundBoltEnd;
    public AudioClip SoundBoltStart;
    public AudioClip SoundReloadStart;
    public AudioClip SoundReloadEnd;
    /// <summary>
    /// Static and shared by every Gun; Update reads it for sensitivity, FOV and hiding the gun.
    /// </summary>
    public static bool Zooming = false;
    //-------------------------------------------
    public int max_bullet_threshold = 5;
    /// <summary>
    /// Set once a shell has been ejected during the current bolt so later frames do not spawn more;
    /// Shoot clears it.
    /// </summary>
    private bool boltout = false;
    private float timefire;
    private AudioSource audiosource;
    /// <summary>
    /// Arms once the zoom slider passes 5%, so releasing it below 5% sends the zoom messages once
    /// per pull.
    /// </summary>
    private bool called = false;

    public bool SemiAuto = false;
    [HideInInspector]
    public float fovTemp;
    private float cooldowntime = 0;
    private Quaternion rotationTemp;
    private Vector3 positionTemp;
    [HideInInspector]
    public FPSController FPSmotor;
    public bool gun_with_animator = true;
    private bool zoom_temp_bool;
    public GameObject zoom_panel;
    public GameObject non_zoom_panel;

    private enemy_damage enemy_damage_script;

    /// <summary>
    /// Cached in Start and used as the screen point the aim ray passes through.
    /// </summary>
    private float screen_width_mid;
    private float screen_height_mid;
    /// <summary>
    /// Blend factor from 0 to 1 for the machine gun's spin speed, rising while F is held or a shot
    /// is fired and falling otherwise.
    /// </summary>
    private float lerper = 0;

    private int bullet_missed;
     /// <summary>
     /// Static; the first enemy hit sets it and alarms every enemy_soldier, and it also enables the
     /// miss penalty. active_panel clears it.
     /// </summary>
     public static bool flag_alarmed = false;

     /// <summary>
     /// Turns true once the shoot clip is past 90% and is cleared by each shot.
     /// </summary>
     private bool can_bolt;
    
    //used for penalisation
    private int cons_bullet_miss;

    //radial value 
    private float value_radial_slider;

    /// <summary>
    /// for golden bullet
    /// </summary>
    public Transform golden_bullet_pos;
    public GameObject golden_bullet_obj;
    public Slider zoom_slider;
    /// <summary>
    /// Degrees of FOV removed at full slider, so the zoomed FOV ranges from 40 down to 40 minus
    /// this value.
    /// </summary>
    private float zoom_threshold;
    /// <summary>
    /// Rounds restored to AmmoIn by each bolt, or by each shot for semi-auto guns.
    /// </summary>
    private int clip_size_bullets;

    //testing purpose 
    public GameObject clip_size_panel;

    public GameObject head_shot_obj;
    public GameObject ingame_music;
    /// <summary>
    /// Set by Zoom so Update waits for the animator's state1 clip to finish before setting
    /// zoom_temp_bool.
    /// </summary>
    private bool zoom_pressed;
    public float gun_damage;
	public GameObject player_bullet;
    private Animator anim_controller;
    bool once = false;
    /// <summary>
    /// Static count of head shots; Start resets it to 0.
    /// </summary>
    public static int head_shot_count;
    private string tag_target;
    public bool hide_zoom = false;
    public Transform muzzle;
    /// <summary>
    /// rocket
    /// </summary>
    public GameObject gun_view,move_gun,original_pos;
    private Transform gun_start_pos;
    public Transform projectile;
    public Transform projectilePos;
    public GameObject rocket;
    private array_start_pos env_script;
    private InGameGUI in_game_gui;
    /// <summary>
    /// State saved by run for guns without an animator, so stop can tell whether a reload was
    /// interrupted.
    /// </summary>
    private int temp_gun_state;
    /// <summary>
    /// Local position that active_panel restores to gun_view after run moved it.
    /// </summary>
    private Vector3 temp_gun_view_original_pos;
    /// <summary>
    /// Runs after Awake, so in_game_gui is already set when the rocket count is sent. Start resets
    /// the shared statics, shows the right shoot button, sizes the clip from game_data and caches
    /// the values needed for aiming and zoom.
    /// </summary>
    void Start()
    {
        if (is_assult)
        {
            shoot_btn.SetActive(false);
            shoot_btn_assult.SetActive(true);
        }
        else
        {
            shoot_btn.SetActive(true);
            shoot_btn_assult.SetActive(false);
        }
        temp_gun_view_original_pos = new Vector3(-0.114f, 0.156f, -0.311f);
        head_shot_count = 0;
        flag_alarmed = false;
        IndexZoom = 0;
        GetComponent<Animation>().cullingType = AnimationCullingType.AlwaysAnimate;
        FPSmotor = transform.root.GetComponentInChildren<FPSController>();
        Zooming = false;
        zoom_panel.SetActive(false);
        if (GetComponent<AudioSource>()){
            audiosource = GetComponent<AudioSource>();
        }
        if (NormalCamera){
            fovTemp = NormalCamera.GetComponent<Camera>().fieldOfView;    
        }

        if (AmmoIn > 1){
            AmmoIn = 1;
        }

        // Example with ist_clip_size 3: a machine gun gets 300 rounds, another semi-auto
        // infinite-ammo gun gets 10 + 75 = 85, and any other gun gets 3.
        if (SemiAuto&&InfinityAmmo){
            if (is_machine_gun){
                clip_size_bullets = game_data.Instance.ist_clip_size*100;
            }else{
                clip_size_bullets = 10+game_data.Instance.ist_clip_size*25;
            }
        }else {
            clip_size_bullets = game_data.Instance.ist_clip_size;
        }
        // All three start equal; for a non-semi-auto gun AmmoIn counts rounds per bolt and Clip
        // counts the bolts left.
        AmmoIn = clip_size_bullets;
        Clip = AmmoIn;
        ClipSize = Clip;

        // With Clip 0, emptying the single round sends state 0 straight to reload (state 3), which
        // draws the next rocket from AmmoPack.
        if (is_rocket_launcher)
        {
            Clip = 0;
            ClipSize = 1;
            clip_size_bullets = 1;
            AmmoIn = 1;
            AmmoPack = PlayerPrefs.GetInt("rocket_count");
            in_game_gui.SendMessage("update_rocket_value", AmmoPack);
        }

        // Integer division, so an odd width such as 1081 gives 540.
        screen_width_mid = Screen.width / 2;
        screen_height_mid = Screen.height / 2;

        int zoom_level = game_data.Instance.zoom;
        // On level 1 the lowest zoom upgrade is lifted one step.
        if (GameManager.level_no==1&&zoom_level == 1)
        {
            zoom_level = 2;
        }
        // The upgrade level widens the zoom range by 5 degrees per step: zoom level 2 gives 20 + 10 = 30
        // degrees of travel below the base FOV of 40.
        zoom_threshold = 20 + (zoom_level * 5);

        // gun_assign_speed is the top spin speed that lerper scales for the rotate child.
        if (is_machine_gun)
        {
            rot = GetComponentInChildren<rotate>();
            gun_assign_speed = 500;
        }

        anim_controller = gameObject.GetComponent<Animator>();

        if (hide_zoom)
        {
            zoom_btn.GetComponent<Image>().enabled = false;
        }
        else 
        {
            zoom_btn.GetComponent<Image>().enabled = true;
        }
        env_script = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
        // Only hits on objects with this tag can trigger the golden bullet in Shoot.
        tag_target = "enemy_soldier";
    }

    /// <summary>
    /// Awake runs before OnEnable and Start, so in_game_gui is ready when either of them reports
    /// the rocket count; the local pose is captured here before anything moves the gun.
    /// </summary>
    void Awake()
    {
        rotationTemp = transform.localRotation;
        positionTemp = transform.localPosition;
        in_game_gui = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        bullet_missed = 0;
    }
    
    /// <summary>
    /// Rereads rocket_count from PlayerPrefs, which gives 0 if the key is missing, and pushes it to
    /// the GUI.
    /// </summary>
    public void update_rocket()
    {
        if (is_rocket_launcher)
        {
            AmmoPack = PlayerPrefs.GetInt("rocket_count");
            in_game_gui.SendMessage("update_rocket_value", AmmoPack);
        }
    }
    /// <summary>
    /// Each time the gun is enabled, the buttons and normal panel are restored and gunState is set
    /// to 0, which restarts the state machine.
    /// </summary>
    void OnEnable()
    {
        zoom_btn.SetActive(true);
        if (is_assult)
        {
            shoot_btn.SetActive(false);
            shoot_btn_assult.SetActive(true);
        }
        else
        {
            shoot_btn.SetActive(true);
            shoot_btn_assult.SetActive(false);
        }
        non_zoom_panel.SetActive(true);
        if (!is_rocket_launcher)
        {
        }
        if (is_rocket_launcher)
        {
            AmmoPack = PlayerPrefs.GetInt("rocket_count");
            in_game_gui.SendMessage("update_rocket_value", AmmoPack);
        }
        //remote called
        gunState = 0;
        gun_view.GetComponent<Camera>().enabled = true;
    }

    /// <summary>
    /// Besides toggling the object, which raises OnEnable or OnDisable, this drops any zoom and
    /// snaps the FOV back to fovTemp instead of easing it.
    /// </summary>
    public void SetActive(bool active){
        Active = active;
        gameObject.SetActive(active);
        Zooming = false;
        zoom_panel.SetActive(false);
        IndexZoom = 0;
        if (NormalCamera){
            NormalCamera.GetComponent<Camera>().fieldOfView = fovTemp;
        }
    }

    void FixedUpdate(){
       if(!FPSmotor || !Active)
            return;
    }

    /// <summary>
    /// Update multiplies this by 0.01, so it expects 0 to 100; for example, 50 becomes 0.5 of the
    /// zoom range.
    /// </summary>
    public void fov_radial_slider_value(float recieve)
    {
        value_radial_slider = recieve;
    }
    /// <summary>
    /// The crosshair, empty-rocket check, gun hiding and animation-end checks run before the Active
    /// test, so they still run while inactive. The state machine, sensitivity, FOV and pitch
    /// updates run after it.
    /// </summary>
    void Update()
    {
        //assling small mid
        if (is_assult){small_cross.SetActive(true);big_cross.SetActive(false);}else{small_cross.SetActive(false);}


        // With no rockets left and no loaded rocket showing, the GUI is told every frame and
        // nothing below runs, including zoom and the state machine.
        if (is_rocket_launcher && AmmoPack == 0 && !rocket.activeSelf)
        {
            in_game_gui.rocket_finished();
            return;
        }

        if (HideGunWhileZooming && FPSmotor && NormalCamera.GetComponent<Camera>().enabled){
            FPSmotor.HideGun(!Zooming);
        }

        // normalizedTime above 0.9 means the clip is in its last tenth.
        if (GetComponent<Animation>()[ShootPose].normalizedTime > 0.9f && !can_bolt){
            can_bolt = true;
        }

        // Near the end of the bolt clip the zoom and shoot buttons come back.
        if (GetComponent<Animation>()[BoltPose].normalizedTime > 0.9f)
        {
            zoom_btn.SetActive(true);
            if (is_assult)
            {
                shoot_btn.SetActive(false);
                shoot_btn_assult.SetActive(true);
            }
          else
            {
                shoot_btn.SetActive(true);
                shoot_btn_assult.SetActive(false);
            }
        }

        // The loaded rocket model reappears 40% of the way through the reload, but only if rockets
        // remain.
        if (GetComponent<Animation>()[ReloadPose].normalizedTime >= 0.4f && AmmoPack > 0 && is_rocket_launcher)
        {
            rocket.SetActive(true);
        }

        // After a zoom press, zoom_temp_bool is set once the animator's state1 has played through
        // (normalizedTime >= 1); once blocks repeats until Zoom turns zooming off.
        if (zoom_pressed)
        {
            if (anim_controller != null)
            {
                if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName("state1"))
                {
                    if (anim_controller.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f && !once)
                    {
                        zoom_temp_bool = true;
                        once = true;
                        zoom_pressed = false;
                    }
                }
            }
        }

        if (!GetComponent<Animation>() || !Active)
            return;

        
        // Holding F raises lerper at 50 per second, so full speed arrives within about 0.02 s, and
        // releasing lowers it at 1 per second. rot.speed uses the previous frame's lerper, so
        // lerper 0.5 gives speed 250.
        if (is_machine_gun)
        {
            if (Input.GetKey(KeyCode.F))
            {
                rot.speed = Mathf.Lerp(0, gun_assign_speed, lerper);
                lerper = Mathf.MoveTowards(lerper, 1, 50 * Time.deltaTime);
            }
            else
            {
                rot.speed = Mathf.Lerp(0, gun_assign_speed, lerper);
                lerper = Mathf.MoveTowards(lerper, 0, 1 * Time.deltaTime);
            }
        }


        switch (gunState){
            case 0://Normal
               
                 // Semi-auto infinite-ammo guns crossfade to the shoot pose in the normal state;
                 // all other guns crossfade to idle.
                 if (SemiAuto && InfinityAmmo)
                 {
                     GetComponent<Animation>().clip = GetComponent<Animation>()[ShootPose].clip;
                     GetComponent<Animation>().CrossFade(ShootPose, 1,PlayMode.StopAll);
                 }
                else 
                 {
                     GetComponent<Animation>().clip = GetComponent<Animation>()[IdlePose].clip;
                     GetComponent<Animation>().CrossFade(IdlePose, 1,PlayMode.StopAll);
                 }
                 
                 
                 
                 
                // Out of rounds: with Clip left the gun bolts (state 2) and spends one Clip, so
                // AmmoIn 0 with Clip 2 bolts and leaves Clip 1; with Clip 0 it goes to reload.
                if (AmmoIn <= 0){
                    if (Clip > 0){
                        if (is_rocket_launcher)
                        {
                        }
                        
                        GetComponent<Animation>().clip = GetComponent<Animation>()[BoltPose].clip;
                        GetComponent<Animation>().CrossFade(BoltPose, 0.5f,PlayMode.StopAll);
                        
                        gunState = 2;
                        // While zoomed the bolt rolls the camera 20 degrees and briefly stuns the
                        // view.
                        if (FPSmotor && Zooming){
                            FPSmotor.CameraForceRotation(new Vector3(0, 0, 20));
                            FPSmotor.Stun(0.2f);
                        }

                        if (SoundBoltStart && audiosource != null)
                            audiosource.PlayOneShot(SoundBoltStart);
                        
                        Clip--;
                    }
                    else {
                        gunState = 3;
                    }
                }
                break;
            case 1://Cooldown
                // Example: a shot at t = 10.0 with CooldownTime 0.8 returns the gun to state 0 at
                // t >= 10.8, because Shoot records cooldowntime.
                if (Time.time >= cooldowntime + CooldownTime){
                    gunState = 0;
                }
                break;
            case 2://Bolt
                GetComponent<Animation>().Play();

                // The shell is ejected when the bolt clip passes BoltTime, and only if both Shell
                // and ShellSpawn are set.
                if (GetComponent<Animation>()[BoltPose].normalizedTime > BoltTime
                    && Shell && ShellSpawn){

                    if (!boltout){
                        GameObject Temp = (GameObject)Instantiate(Shell, ShellSpawn.position, ShellSpawn.rotation);
                        Temp.GetComponent<Rigidbody>().AddForce(ShellSpawn.transform.right * 2);
                        Temp.GetComponent<Rigidbody>().AddTorque(Random.rotation.eulerAngles * 10);
                        Destroy(Temp, 5);
                        boltout = true;

                        if (FPSmotor && Zooming){
                            FPSmotor.CameraForceRotation(new Vector3(0, 0, -5));
                            FPSmotor.Stun(0.1f);
                        }
                    }
                }
                
                // The bolt is done near the clip end: AmmoIn is refilled to clip_size_bullets and
                // the gun returns to normal.
                if (GetComponent<Animation>()[BoltPose].normalizedTime > 0.9f){
                    gunState = 0;
                    zoom_btn.SetActive(true);
                    if (is_assult)
                    {
                        shoot_btn.SetActive(false);
                        shoot_btn_assult.SetActive(true);
                    }
                    else
                    {
                        shoot_btn.SetActive(true);
                        shoot_btn_assult.SetActive(false);
                    }
                    AmmoIn = clip_size_bullets;

                    bullet_fired();
                    GetComponent<Animation>().CrossFade(IdlePose);

                    if (SoundBoltEnd && audiosource != null)
                        audiosource.PlayOneShot(SoundBoltEnd);
                }
                break;
            case 3://Reload
                // When the gun was zoomed, the double flip leaves Zooming true so that Zoom()
                // turns it off and swaps the panels back.
                Zooming = !Zooming;
                if (!Zooming){
                    Zooming = !Zooming;
                    Zoom();
                }
                //-------------------------------
                if (is_rocket_launcher && AmmoPack == 0 && !rocket.activeSelf)
                {
                    zoom_btn.SetActive(true);
                    if (is_assult)
                    {
                        shoot_btn.SetActive(false);
                        shoot_btn_assult.SetActive(true);
                    }
                    else
                    {
                        shoot_btn.SetActive(true);
                        shoot_btn_assult.SetActive(false);
                    }
                }
                else
                {
                    // During a reload the zoom button and both shoot buttons are hidden.
                    zoom_btn.SetActive(false);
                    if (is_assult)
                    {
                        shoot_btn.SetActive(false);
                        shoot_btn_assult.SetActive(false);
                    }
                    else
                    {
                        shoot_btn.SetActive(false);
                        shoot_btn_assult.SetActive(false);
                    }
                }
             //-------------------------------------------
                
                if (GetComponent<Animation>()[ReloadPose] && AmmoPack > 0){
                    // A reload only starts with ammo in the pack; with AmmoPack 0 the gun stays in
                    // state 3 and checks again every frame.
                    GetComponent<Animation>().clip = GetComponent<Animation>()[ReloadPose].clip;
                    GetComponent<Animation>().CrossFade(ReloadPose, 1, PlayMode.StopAll);
                    gunState = 4;
                    Zooming = false;
                    if (SoundReloadStart && audiosource != null)
                        audiosource.PlayOneShot(SoundReloadStart);
                }
                break;
            case 4: // reloading state 
                // The reload counts as finished once its clip is 90% played.
                if (GetComponent<Animation>()[ReloadPose] && GetComponent<Animation>()[ReloadPose].normalizedTime >= 0.9f){
                   
                    if (SemiAuto && InfinityAmmo)
                    {
                        zoom_btn.SetActive(true);
                        if (is_assult)
                        {
                            shoot_btn.SetActive(false);
                            shoot_btn_assult.SetActive(true);
                        }
                        else
                        {
                            shoot_btn.SetActive(true);
                            shoot_btn_assult.SetActive(false);
                        }
                    }
                   
                    // AmmoIn is not refilled here: back in state 0, AmmoIn 0 with Clip above 0
                    // triggers a bolt, and the bolt refills AmmoIn.
                    gunState = 0;
                    if (InfinityAmmo){
                        Clip = ClipSize;
                    } else {
                        // Example with ClipSize 30: a pack of 90 gives Clip 30 and leaves 60,
                        // while a pack of 20 gives Clip 20 and leaves 0. A rocket launcher
                        // (ClipSize 1) with 3 rockets loads 1 and reports 2.
                        if (AmmoPack >= ClipSize){
                            Clip = ClipSize;
                            AmmoPack -= ClipSize;
                        } else {
                            Clip = AmmoPack;                    
                            AmmoPack = 0;
                        }

                        if (is_rocket_launcher)
                        {
                            int rocket_count = AmmoPack;
                            in_game_gui.update_rocket_value(rocket_count);
                        }
                    }
                    if (Clip > 0){
                                               
                    }   
                }
                break;
        }

        // Zoomed aiming uses the smaller zoom sensitivity and turns on camera noise.
        if (FPSmotor){
            if (Zooming){
                FPSmotor.sensitivityXMult = MouseSensitiveZoom;
                FPSmotor.sensitivityYMult = MouseSensitiveZoom;
                FPSmotor.Noise = true;
            } else {
                FPSmotor.sensitivityXMult = MouseSensitive;
                FPSmotor.sensitivityYMult = MouseSensitive;
                FPSmotor.Noise = false;
            }
        }

        if (Zooming){
            if (ZoomFOVLists.Length > 0){
                // Example: MouseSensitive 1 and a list entry of 20 give 1 * 0.16 / 10 * 20 = 0.32.
                // The value is set after the sensitivity is applied above, so FPSmotor gets it on
                // the next frame.
                MouseSensitiveZoom = MouseSensitive * 0.16f / 10 * ZoomFOVLists[IndexZoom];
                NormalCamera.fieldOfView += (ZoomFOVLists[IndexZoom] - NormalCamera.fieldOfView) / 10;

                //zoom slider value 
                if (zoom_slider.value >= 0.05f && !called)
                {
                }
                else if (zoom_slider.value <= 0.05f)
                {

                }
                //taking value for zoom slider
                float temp_zoom_slider_value = value_radial_slider;
                temp_zoom_slider_value = temp_zoom_slider_value * 0.01f;

                // Pushing the slider past 5% arms called. Dropping back to 5% or below while armed
                // sends zoom_pressed up the hierarchy and now_move to the first_person object,
                // then disarms.
                if (temp_zoom_slider_value >= 0.05f && !called)
                {
                       called = true;
                }
                else if (temp_zoom_slider_value <= 0.05f && called)
                {
                    gameObject.SendMessageUpwards("zoom_pressed");
                    GameObject.FindGameObjectWithTag("first_person").SendMessage("now_move");
                    called = false;
                }



                //linking value in slider for FOV 
                float zoomed_fov = 40 - (temp_zoom_slider_value * zoom_threshold);
                // Example: slider 50 (0.5) with zoom_threshold 30 gives 40 - 15 = 25 degrees, and
                // 100 gives 10. The enemy camera gets the same FOV so both views stay aligned.
                NormalCamera.fieldOfView = zoomed_fov;
                enemy_rendering_cam.fieldOfView = zoomed_fov;
                // Machine guns swap panels here while zoomed; Zoom does not swap them for machine
                // guns.
                if (is_machine_gun)
                {
                    non_zoom_panel.SetActive(false);
                    zoom_panel.SetActive(true);
                }
            }
        }
        else {
            // Each frame closes a tenth of the gap, so FOV 25 heading to 60 becomes 28.5; the
            // speed depends on frame rate.
            NormalCamera.fieldOfView += (fovTemp - NormalCamera.fieldOfView )/ 10;
            enemy_rendering_cam.fieldOfView += (fovTemp - enemy_rendering_cam.fieldOfView ) / 10;
        }

        //Pauser Test
        if(audiosource != null){
            // Sound slows with time scale but never drops below half pitch: a time scale of 0.2 or
            // 0 gives 0.5.
            audiosource.pitch = Time.timeScale;
            if (audiosource.pitch < 0.5f){
                audiosource.pitch = 0.5f;
            }
        }
    }

    /// <summary>
    /// Keeps IndexZoom within 0 and Length - 1; with an empty list Length - 1 is -1, so the index
    /// stays 0.
    /// </summary>
    public void ZoomDelta(int plus){
        if (!Active)
            return;
        if (plus > 0){
            if (IndexZoom < ZoomFOVLists.Length-1){
                IndexZoom++;
            }
        } else if (IndexZoom > 0){
            IndexZoom--;
        }
    }

    /// <summary>
    /// Reload is only accepted from the normal state, so a request during cooldown, bolt or reload
    /// is ignored.
    /// </summary>
    public void Reload(){
        if (!is_assult)
        {
            anim_controller.SetBool("zooming", false);
        }
        if (gunState == 0){
            gunState = 3;
        }
    }

    /// <summary>
    /// Turning zoom on swaps panels only for non-machine guns and shows zoom_panel only for guns
    /// that are neither semi-auto nor rocket launchers. Turning it off resets the flags that
    /// Update's state1 wait depends on.
    /// </summary>
    public void Zoom(){
        Zooming = !Zooming;
        
        
        if (Zooming)
        {
            if (!is_assult)
            {
                anim_controller.SetBool("zooming", true);
            }
            zoom_pressed = true;
            if (!is_machine_gun)
            {
                non_zoom_panel.SetActive(false);
                if (!SemiAuto && !is_rocket_launcher)
                {
                    zoom_panel.SetActive(true);
                }
               
            }
            
        }
        else if (!Zooming)
        {
            zoom_pressed = false;
            once = false;
            zoom_temp_bool = false;
            if (!is_assult)
            {
                anim_controller.SetBool("zooming", false);
            }
            zoom_panel.SetActive(false);
            non_zoom_panel.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the muzzle flash for 0.05 s of scaled time.
    /// </summary>
    IEnumerator flash_the_muzzel()
    {
        muzzle.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        muzzle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Coroutines stop when the object is disabled, so a flash cut short here would stay visible
    /// without this.
    /// </summary>
    void OnDisable()
    {
        if (!is_rocket_launcher)
        {
            muzzle.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Leaves zoom, parks gunState at 100 so Update's switch does nothing, and hides the in-game
    /// panel. A gun without an animator saves its state and moves gun_view up to 5 units toward
    /// move_gun in this single call.
    /// </summary>
    public void run()
    {
        if (anim_controller != null && !is_assult)
        {
                anim_controller.SetBool("zooming", false);
        }
        
        if(Zooming){
             Zoom();
        }

        if (gun_with_animator)
        {
            if (anim_controller != null )
            {
             }
        }
        else
        {
            temp_gun_state = gunState;
            gun_start_pos = gun_view.transform;
            gun_view.transform.position = Vector3.MoveTowards(gun_view.transform.position, move_gun.transform.position, 5);
        }
        
        gunState = 100;
        in_game_gui.deactive_ingame_panel();
        
    }

    /// <summary>
    /// Resumes from run: a gun parked mid-reload (state 4) restarts at state 3, and any other
    /// resumes at 0. temp_gun_state is only written by run when gun_with_animator is false.
    /// </summary>
    public void stop()
    {
        gun_with_animator = gameObject.GetComponent<Gun>().gun_with_animator;
        if (temp_gun_state == 4)
        {
            gunState = 3;
        }
        else {
            gunState = 0;
        }
    }

    /// <summary>
    /// Clearing flag_alarmed lets the next enemy hit alarm all enemies again; guns without an
    /// animator snap gun_view back to its stored local position.
    /// </summary>
    public void active_panel()
    {
        in_game_gui.activeate_ingame_panel();
        flag_alarmed = false;
        if (gun_with_animator)
        {
        }
        else
        {
            gun_view.transform.localPosition = temp_gun_view_original_pos;  
        }
    }

    public void Shoot()
    {
        if (!Active)
            return;
        if (golden_effect_controller.is_golden_bullet)
        {
            return;
        }
        // Example: with FireRate 0.2 and the last shot at 3.0, a call fires only after t = 3.2,
        // and only in state 0 with rounds loaded.
        if (timefire + FireRate < Time.time && gunState == 0 && AmmoIn > 0)
        {
            if (FPSmotor)
            {
                FPSmotor.Stun(KickPower);
            }

            if (SoundGunFire && audiosource != null) { 
                    audiosource.PlayOneShot(SoundGunFire);
            }
                
            if (is_rocket_launcher)
            {
                rocket.SetActive(false);
                in_game_gui.rocket_used();
            }

            if (Shell && ShellSpawn)
            {
                GameObject shells = (GameObject)Instantiate(Shell, ShellSpawn.position, ShellSpawn.rotation);
                shells.GetComponent<Rigidbody>().AddForce(ShellSpawn.transform.right * 2);
                shells.GetComponent<Rigidbody>().AddTorque(Random.rotation.eulerAngles * 10);
                Destroy(shells, 5);   
            }

            StartCoroutine(flash_the_muzzel());
            
            // Layer mask for every layer except 8.
            int ignorelayer = 1 << 8;
            ignorelayer = ~ignorelayer;

            Vector3 hitpoint = Vector3.zero; 
            // The aim ray goes through the screen centre cached in Start and can hit up to 1500
            // units away.
            Ray ray = NormalCamera.ScreenPointToRay(new Vector3(screen_width_mid, screen_height_mid,0));
            
            GameObject hitobject;
            Transform hit_transform = null;
            RaycastHit ray_hit ;
            if(Physics.Raycast(ray.origin,ray.direction*1000,out ray_hit, 1500, ignorelayer))
            {
                
                hitpoint = ray_hit.point;
                hitobject = ray_hit.transform.gameObject;
                hit_transform = ray_hit.transform;
            }
            else
            {
                hitobject = null;
            }

            if(hitobject!=null)
            {
                bool go_golden_true = false;

                float damage_enemy = 0.0f;

                // A head hit adds 100 damage, counts a head shot, and replaces the hit with its
                // root so the tag checks below see the enemy itself.
                if (hitobject.tag == "head")
                {
                    if (head_shot_obj != null)
                    {
                        head_shot_count++;
                        head_shot_obj.SetActive(true);

                        //playing sound
                        GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_head_shot");
                    
                    }
                    else {
                        Debug.Log("head shot blip is missing");
                    }

                    hitobject = hitobject.transform.root.gameObject;
                    damage_enemy = damage_enemy + 100;
                    cons_bullet_miss = 0;
                }
                else
                {
                    hitobject = hitobject.transform.root.gameObject;
                }
                // Tags are now read from the root object; blockers count as a miss.
                if (hitobject.tag == "blocker")
                {
                    bullet_missed++;
                    cons_bullet_miss++;
                }
                else if (bullet_manager.Instance.should_golden_bullet() && hitobject.tag == tag_target && !is_rocket_launcher)
                {
                    // Golden bullet: every enemy_soldier is told to stop its navmesh agent, and
                    // the golden bullet object receives the hit point and the root. The normal
                    // bullet below is skipped and the computed damage is not passed on.
                    GameObject[] all_enemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
                    if (all_enemies.Length > 0)
                    {
                        foreach (GameObject enemies in all_enemies)
                        {
                            if (enemies != null)
                            {
                                enemies.SendMessage("golden_shot_stop_navmesh_agent", SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                    
                    go_golden_true = true;

                    if (is_rocket_launcher)
                    {
                        go_golden_true = false;
                    }
                    
                    GameObject gb = (GameObject)Instantiate(golden_bullet_obj, golden_bullet_pos.position, Quaternion.identity);
                    gb.SendMessage("set_final_target",ray_hit.point);
                    gb.SendMessage("set_final_gb",hitobject);
                    cons_bullet_miss = 0;
                }
                else if (hitobject.tag == "Enemy"||hitobject.tag=="enemy_soldier")
                {
                    // Adds gun_damage to any head bonus, so a head shot with gun_damage 40 carries
                    // 140. The first such hit alarms all enemies.
                    damage_enemy += gun_damage;
                    hitobject = hitobject.transform.root.gameObject;

                    if (!flag_alarmed)
                    {
                        
                        flag_alarmed = true;
                        alarm_enemies();
                    }
                    cons_bullet_miss = 0;
                    
                    //----------------------------------------
                }
                else
                {
                    // Any other tag counts as a miss.
                    bullet_missed++;
                    cons_bullet_miss++;
                    if ((GameObject.FindGameObjectWithTag("interactive_sound") != null) && bullet_missed != 1)
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                        }   
                    }
                }

                // The normal bullet starts at MissileOuter and carries the root, the damage and
                // the hit transform. Its aim point is jittered up to 0.35 on each axis; a hit
                // point of exactly zero aims 150 units ahead instead.
                if(go_golden_true == false)
                {
                     //----------------------------------------
                    GameObject temp = (GameObject)Instantiate(player_bullet, MissileOuter.transform.position, Quaternion.identity);
                    player_bullet_mover temp_script = temp.GetComponent<player_bullet_mover>();
                    if (hitobject != null)
                    {
                        temp_script.target_object = hitobject;
                        temp_script.damage_is = damage_enemy;
                        temp_script.hit_transform = hit_transform;
                    }
                    if (hitpoint != Vector3.zero)
                    {
                        temp_script.target = new Vector3(hitpoint.x + Random.Range(-0.35F, 0.35f), hitpoint.y + Random.Range(-0.35F, 0.35f), hitpoint.z + Random.Range(-0.35f, 0.35f));
                    }
                    else {
                        temp_script.target = NormalCamera.transform.position + transform.forward * 150;
                    }
                }
                // Two misses in a row after the alarm damage the player by 12 below level 8, or 6
                // from level 8 on, but only for non-machine, non-semi-auto, infinite-ammo guns.
                // The counter resets either way.
                if (cons_bullet_miss == 2 && flag_alarmed)
                {
                    //penalise here for cons miss
                    cons_bullet_miss = 0;
                    float damage_taken = 12.0f;
                    if (GameManager.level_no < 8)
                    {
                         damage_taken = 12.0f;
                    }
                    else
                    {
                        damage_taken = 6.0f;
                    }
                    if (!is_machine_gun && !SemiAuto && InfinityAmmo)
                    {
                        GameObject.FindGameObjectWithTag("first_person").SendMessage("make_damage", damage_taken);
                    }
                   
                }
            }
            else
            {
                if(Bullets)
                {
                   // A ray that hits nothing spawns the Bullets object at the screen's bottom-left
                   // corner on the near plane, facing along the camera. This counts toward
                   // bullet_missed but not toward the consecutive-miss penalty.
                   Vector3 pos = NormalCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0,0,NormalCamera.GetComponent<Camera>().nearClipPlane));
                    
                    GameObject bullet = (GameObject)Instantiate(Bullets, pos, NormalCamera.gameObject.transform.rotation);
                     bullet.transform.forward = NormalCamera.transform.forward;
                    Destroy(bullet,LifeTimeBullet);
                }
                bullet_missed++;
            }

            // Every shot also pushes the machine gun's spin toward full speed.
            if (is_machine_gun)
            {
                rot.speed = Mathf.Lerp(0, gun_assign_speed, lerper);
                lerper = Mathf.MoveTowards(lerper, 1, 50 * Time.deltaTime);
            }

            if (is_assult)
            {
            }
                
            // The shoot clip is restarted, and both the fire-rate clock and the cooldown clock are
            // set to now.
            boltout = false;
            GetComponent<Animation>().Stop();
            GetComponent<Animation>().Play(ShootPose, PlayMode.StopAll);
            timefire = Time.time;
            cooldowntime = Time.time;
            can_bolt = false;
            // Non-semi-auto guns use one round and enter cooldown. Semi-auto guns stay in state 0,
            // refill AmmoIn and spend one Clip per shot, so Clip 85 becomes 84; with Clip 0 they
            // go straight to reload.
            if (!SemiAuto)
            {
                gunState = 1;
                AmmoIn--; //One shoot, decrease one ammo
            }
            else if(Clip>0)
            {
                AmmoIn = clip_size_bullets;
                bullet_fired();
                Clip--;
            }
            else{
                gunState = 3;
            }
            bullet_fired();
        }
    }
   
    /// <summary>
    /// DontRequireReceiver avoids errors for tagged objects that have no alarmed_me handler.
    /// </summary>
    public void alarm_enemies()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy_soldier"))
        {
            enemy.SendMessage("alarmed_me", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void bullet_fired()
    {
      
    }

    public void go_for_bolt()
    {
    }
}
