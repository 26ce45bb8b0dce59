using UnityEngine;

/// <summary>
/// Touch look for the first-person player: a finger dragged across the screen turns the view, kept
/// within the sniping spot's limits. The finger held by the zoom slider is ignored until now_move.
/// </summary>
public class MouseLook : MonoBehaviour {

	public float sensitivity = 0.1f;
	public Vector2 limits_x = new Vector2(-60f, 60f);
	public Vector2 limits_y = new Vector2(-180f, 180f);
	float rot_x;
	float rot_y;
	int held_finger = -1;

	void Update()
	{
		foreach (Touch t in Input.touches)
		{
			if (t.fingerId == held_finger || t.phase != TouchPhase.Moved)
				continue;
			rot_y += t.deltaPosition.x * sensitivity;
			rot_x -= t.deltaPosition.y * sensitivity;
			apply();
		}
	}

	void apply()
	{
		rot_x = Mathf.Clamp(rot_x, limits_x.x, limits_x.y);
		rot_y = Mathf.Clamp(rot_y, limits_y.x, limits_y.y);
		transform.localEulerAngles = new Vector3(rot_x, rot_y, 0f);
	}

	public void new_limits_x(Vector2 limits)
	{
		limits_x = limits;
		apply();
	}

	public void new_limits_y(Vector2 limits)
	{
		limits_y = limits;
		apply();
	}

	public void do_not_move(int finger_id)
	{
		held_finger = finger_id;
	}

	public void now_move()
	{
		held_finger = -1;
	}
}
