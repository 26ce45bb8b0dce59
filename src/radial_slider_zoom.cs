/*
 * Turns a vertical finger drag that begins on this UI element into a zoom value from 0 to about
 * 100. The value is shown as a radial bar and knob and sent to the "gun" object. OnPointerDown
 * arms tracking; LateUpdate then follows one finger, tells the "first_person" object to ignore
 * that finger while dragging, and lets it move again when the finger lifts. A tutorial step is
 * completed the first time the value passes 47.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class radial_slider_zoom : MonoBehaviour, IPointerDownHandler
{
    public Image _bar;
    public RectTransform button;
    public float _value;

    private int slider_finger_id = -1;
    bool can_save_value;
    float start_pos_val;
    float final_change;
    /// <summary>
    /// Set by the first tracked touch and never cleared here, so later drags keep the first
    /// start_pos_val.
    /// </summary>
    bool touch_start;
    GameObject player_obj;
    bool once;

    // Use this for initialization
    void Start()
    {
        player_obj = GameObject.FindGameObjectWithTag("first_person");
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Only arms tracking; the finger id and start height come from a Began touch in
        // LateUpdate.
        can_save_value = true;

    }
    // Update is called once per frame
    void LateUpdate()
    {
        if (can_save_value)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                {
                    if (!touch_start)
                    {
                        if (t.phase == TouchPhase.Began && slider_finger_id == -1)
                        {
                            slider_finger_id = t.fingerId;
                            start_pos_val = t.position.y;
                            touch_start = true;
                            player_obj.SendMessage("do_not_move", slider_finger_id);
                        }
                    }
                    else if (touch_start && t.phase == TouchPhase.Began && slider_finger_id == -1)
                    {
                        // A later drag claims the finger but keeps the earlier start height.
                        slider_finger_id = t.fingerId;
                        player_obj.SendMessage("do_not_move", slider_finger_id);

                    }

                    if (t.phase == TouchPhase.Moved)
                    {
                        if (slider_finger_id == t.fingerId)
                        {
                            // The value is the drop below the start height as a percentage of that
                            // height; temp works out to start_pos_val. Starting at y 400 and
                            // moving to 200 gives (400 - 200) * 100 / 400 = 50, and moving above
                            // the start gives a negative value.
                            final_change = start_pos_val + (-t.position.y);
                            _value = final_change * 100;
                            float temp = Screen.height - (Screen.height - start_pos_val);
                            _value = _value / temp;
                            value_change(_value);
                            // The gun receives the value even when value_change ignores it for
                            // being out of range.
                            GameObject.FindGameObjectWithTag("gun").SendMessage("fov_radial_slider_value", _value);
                            if (_value > 47f && !once && PlayerPrefs.GetInt("tut") == 3)
                            {
                                once = true;
                                GameObject.FindGameObjectWithTag("tutorial").SendMessage("zoom_slider_tut_complete");
                            }
                        }
                    }
                    // Lifting or cancelling the tracked finger ends tracking; a new OnPointerDown
                    // is needed to start again.
                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        if (slider_finger_id == t.fingerId)
                        {
                            can_save_value = false;
                            slider_finger_id = -1;
                            player_obj.SendMessage("now_move");
                        }
                    }
                }
            }
            else
            {
                // With no touches at all, tracking is reset the same way.
                can_save_value = false;
                slider_finger_id = -1;
                player_obj.SendMessage("now_move");
            }
        }
    }

    /// <summary>
    /// Maps values from 0 up to 100 onto a 155 degree arc: 50 gives a fill of 50/100 * 155/360 ≈
    /// 0.215 and turns the knob -77.5 degrees. Values below 0 or from 100 up leave the bar
    /// unchanged.
    /// </summary>
    public void value_change(float _value)
    {
        if (_value >= 100)
        {
            return;
        }
        if (_value < 0)
        {
            return;
        }
        float temp = (_value / 100) * 155 / 360;
        _bar.fillAmount = temp;
        float val = temp * 360;
        button.localEulerAngles = new Vector3(0, 0, -val);
    }

    public void not_move_at_this_id(int id)
    {
    }
}
