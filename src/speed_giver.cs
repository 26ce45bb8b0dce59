using UnityEngine;

/// <summary>
/// Flags of one waypoint of the player's walk, read on arrival by SmoothPlayerMovement_FN. The
/// rotation limits are handed to the first-person look at a sniping spot.
/// </summary>
public class speed_giver : MonoBehaviour {

	public Vector2 rot_x_limits = new Vector2(-30f, 30f);
	public Vector2 rot_y_limits = new Vector2(-60f, 60f);
	public bool is_stab_walk;
	public bool is_stab;
	public bool is_action_point;
	public bool is_tank_action_point;
	public bool is_change_chunk;
	public int chunk_to_change_numeber;
	public bool is_reached_chunk;
}
