using UnityEngine;

public class popup_scaling : MonoBehaviour {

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
    bool sound_depended;
    public AudioClip hit_sound;
    AudioSource sound_player;
    float sound_time;
    public GameObject sound_end_effect;

    bool first_time = true;

    public float instantiate_z_pos = -22;
    // Use this for initialization
    void OnEnable()
    {
        // Unity calls OnEnable before Start on the first activation, so that first call is skipped
        // and Start does the setup; later re-enables replay the pop-in here.
        if(first_time)
        {
            return;
        }
        once = false;
        is_sound_depended = sound_depended;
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
                
                
                // A sound-driven pop only runs when sound volume is above zero; otherwise
                // sound_time keeps its old value and the speed path below is used.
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
        sound_depended = is_sound_depended;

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

            // Start repeats the OnEnable setup for the first activation, which OnEnable skipped.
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
       
        //Once the increment is complete the next objects are shown and nothing else is done
        if (incrementStep >= 1.0f)
        {
            // The follow-up objects are activated once per pop-in, on the first frame the step
            // reaches 1.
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
            return;
        }

       
            

        // When the game is paused or nearly so, Time.deltaTime is near zero, so the step advances
        // a fixed 0.03 per frame, reaching 1 in about 34 frames.
        if (Time.timeScale <= 0.1f)
        {
            incrementStep += 0.03f;
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
        }
        //From the increment step, we used the AnimationCurve instead of transform.localPosition so that we could customize how the object moved
        if (is_sound_depended && GameManager1.sound_volume > 0)
        {
            // In sound mode the whole pop lasts one clip length: a 0.5 s clip adds deltaTime/0.5
            // per frame.
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
            incrementStep += Time.deltaTime/sound_time;
            
             // At 30% of the clip the hit sound replays and the end effect spawns at this object's
             // x and y with a fixed z.
             if( incrementStep >= 0.3f && !once )
             {
                if(sound_player != null)
                    sound_player.PlayOneShot(hit_sound);

                   if(sound_end_effect!= null)
                       Instantiate(sound_end_effect, new Vector3(transform.position.x, transform.position.y, instantiate_z_pos), Quaternion.identity);

                    // Clearing the flag switches the rest of the animation to the speed path and
                    // stops the effect from repeating; the next enable sets it again.
                    is_sound_depended = false;
           }
           
        }
        else
        { 
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
            // With speed 1 the pop takes one second; speed 0.5 takes two.
            incrementStep += speed * Time.deltaTime;
        }
    }
}
