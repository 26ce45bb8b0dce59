using UnityEngine;

/// <summary>
/// An enemy bullet or rocket: flies to target and is gone on arrival.
/// </summary>
public class enemy_bullet_mover : MonoBehaviour {

	public Vector3 target;
	public float speed = 80f;

	void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target)
		{
			Destroy(gameObject);
		}
	}
}
