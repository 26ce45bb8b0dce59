using UnityEngine;

/// <summary>
/// Whether night vision is on; off_on_emission lights the soldiers while it is.
/// </summary>
public class night_vision_effect_on_off : MonoBehaviour {

	public static bool night_vision_effect;
}
