using UnityEngine;

public class popup_scaling_disable : MonoBehaviour {

    //You can change the curve to define how the GameObject scales (equal to Graph http://docs.unity3d.com/ScriptReference/Animation.html)
    public AnimationCurve curve ;

    private Vector3 targetToReach;
    private Vector3 currentPosition;

    [HideInInspector]
    public float incrementStep;
    private Transform thisTransform;

    public GameObject[] next_obj;
    bool once;


    //Change here to set how long it takes the GameObject to Slide to its target position. IMPORTANT!!!!, it must be between 0
    [Range(0,1)]
    public float speed = 1;
    public bool QuickSlideOnEnable = true;
    public Vector3 quickSlideDistance = new Vector3(-200,0,0);


    Vector3 start_scale;
    Vector3 final_scale;
    public float initial_scale_factor;
    public float final_scale_factor;

    public bool is_sound_depended;
    public AudioClip hit_sound;
    AudioSource sound_player;
    float sound_time;
    public GameObject sound_end_effect;

    bool first_time = true;
    public float instantiate_x_pos = -22;
    public float instantiate_y_pos = -22;
    public float instantiate_z_pos = -22;
    // Use this for initialization
    void OnEnable()
    {
        // OnEnable runs before Start on the first activation, so that call is skipped; later
        // re-enables restart the pop-in here.
        if(first_time)
        {
            return;
        }
        once = false;
        if (next_obj.Length > 0)
        {
            foreach(GameObject obj in next_obj)
            {
                obj.SetActive(false);
           
            }
        }
        thisTransform = GetComponent<Transform>();

        //We get the current position to reach so that we can restore it later on
        targetToReach = thisTransform.position;
        //In quick slide on enable, we slide the UI to some distance then we move it to its target position
        if (QuickSlideOnEnable)
        {
             
                // The pop-in always restarts from initial_scale_factor, whatever scale the object
                // had when it was last disabled.
                transform.localScale = new Vector3(initial_scale_factor, initial_scale_factor, initial_scale_factor);
                incrementStep = 0;
                
                
                // Sound mode needs sound volume above zero; otherwise the speed path runs.
                if (is_sound_depended && GameManager1.sound_volume > 0)
                {
                    sound_player = GetComponent<AudioSource>();
                    sound_player.PlayOneShot(hit_sound);
                    sound_time = hit_sound.length;
                    once = false;
                }
            
        }

    }

    void Start()
    {
        first_time = false;


        once = false;
        if (next_obj.Length > 0)
        {
            foreach (GameObject obj in next_obj)
            {
                obj.SetActive(false);
            
            }
        }
        //In quick slide on enable, we slide the UI to some distance then we move it to its target position
        if (QuickSlideOnEnable)
        {

            // Start does the first-activation setup that OnEnable skipped.
            transform.localScale = new Vector3(initial_scale_factor, initial_scale_factor, initial_scale_factor);
            incrementStep = 0;
            if (is_sound_depended && GameManager1.sound_volume > 0)
            {
                sound_player = GetComponent<AudioSource>();
                sound_player.PlayOneShot(hit_sound);
                sound_time = hit_sound.length;
            }
        }
    }

    void Update()
    {
        //Halfway through the increment the next objects are shown
        if (incrementStep >= 0.5f)
        {
            if (!once)
            {
                once = true;
                if (next_obj.Length > 0)
                {
                    foreach (GameObject obj in next_obj)
                    {
                        obj.SetActive(true);
                    }
                }
            }
        }
        if (incrementStep >= 1.0f)
        {
             
            return;
        }

        // With time scale near zero, deltaTime barely moves, so a fixed 0.03 is added per frame.
        if (Time.timeScale <= 0.1f)
        {
            incrementStep += 0.03f;
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
        }
        //From the increment step, we used the AnimationCurve instead of transform.localPosition so that we could customize how the object moved
        if (is_sound_depended && GameManager1.sound_volume > 0)
        {
             
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
            // The step scales with the clip length, so the pop lasts as long as the hit sound.
            incrementStep += Time.deltaTime / sound_time;
            
             // Setting once here also blocks the activation at 0.5, so in sound mode next_obj are
             // not activated.
             if (incrementStep >= 0.3f && !once)
            {
                once = true;
                // The effect spawns at fixed world coordinates, not at this object's position.
                if (sound_end_effect != null)
                    Instantiate(sound_end_effect, new Vector3(instantiate_x_pos, instantiate_y_pos, instantiate_z_pos), Quaternion.identity);
           }
           
        }
        else
        {
           

            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
            incrementStep += speed * Time.deltaTime;
        }
    }
}
