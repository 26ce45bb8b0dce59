using UnityEngine;

/// <summary>
/// Lights a soldier's body for night vision; the light goes out once night vision is off.
/// </summary>
public class off_on_emission : MonoBehaviour {

	public bool is_on;

	public void on()
	{
		is_on = true;
		night_vision_effect_on_off.night_vision_effect = true;
		GetComponent<Renderer>().material.SetFloat("_Emission", 1f);
	}

	void Update()
	{
		if (is_on && !night_vision_effect_on_off.night_vision_effect)
		{
			is_on = false;
			GetComponent<Renderer>().material.SetFloat("_Emission", 0f);
		}
	}
}
