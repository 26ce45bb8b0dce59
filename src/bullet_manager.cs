using UnityEngine;

/// <summary>
/// Decides when a shot becomes the golden bullet: the shot at the last soldier standing.
/// </summary>
public class bullet_manager : Singleton<bullet_manager> {

	public static bullet_manager Instance
	{
		get { return Singleton<bullet_manager>.mInstance as bullet_manager; }
	}

	public bool should_golden_bullet()
	{
		return GameObject.FindGameObjectsWithTag("enemy_soldier").Length == 1;
	}
}
