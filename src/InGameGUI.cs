using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD on the ingamegui object: time left, soldiers killed, item and rocket counts.
/// </summary>
public class InGameGUI : MonoBehaviour {

	public static bool is_airstrike_start;

	public UIMode Mode = UIMode.Game;
	public GameObject ingame_panel;
	public GameObject rockets_finished_obj;
	public Text time_text;
	public Text soldier_killed_text;
	public Text air_strike_text;
	public Text medic_text;
	public Text shield_text;
	public Text rocket_text;
	public Text rocket_value_text;

	public float time_remain;
	public int total_level_rockets;

	void Update()
	{
		// An air strike lasts while its jet is in the air.
		is_airstrike_start = FindObjectOfType(typeof(air_strike_movement)) != null;
		Mode = game_data.is_game_end ? UIMode.End : UIMode.Game;
	}

	public void update_time_gui()
	{
		time_text.text = Mathf.Max(0, (int)time_remain).ToString();
	}

	public void update_soldier_killed()
	{
		soldier_killed_text.text = GameManager.soldier_killed.ToString();
	}

	public void set_items_gui_values(int air_strike_count, int medic_pack_count, int shield_count, int rocket_count)
	{
		air_strike_text.text = air_strike_count.ToString();
		medic_text.text = medic_pack_count.ToString();
		shield_text.text = shield_count.ToString();
		rocket_text.text = rocket_count.ToString();
	}

	public void update_rocket_value(int rocket_value)
	{
		rocket_value_text.text = rocket_value.ToString();
	}

	/// <summary>
	/// A fired rocket is taken from the stored count.
	/// </summary>
	public void rocket_used()
	{
		GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>().consume_rocket();
	}

	public void rocket_finished()
	{
		rockets_finished_obj.SetActive(true);
	}

	public void deactive_ingame_panel()
	{
		ingame_panel.SetActive(false);
	}

	public void activeate_ingame_panel()
	{
		ingame_panel.SetActive(true);
	}
}
