using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health: missed shots and enemies hurt it, a medic kit restores it. hide_gun hides
/// the gun the player holds.
/// </summary>
public class player_health : MonoBehaviour {

	public float max_health = 100f;
	public float health = 100f;
	public Image health_bar;
	public GameObject gun_obj;

	public void make_damage(float damage)
	{
		health = Mathf.Max(0f, health - damage);
		show();
	}

	public void use_medic_kit()
	{
		health = max_health;
		show();
	}

	public void hide_gun()
	{
		gun_obj.SetActive(false);
	}

	void show()
	{
		health_bar.fillAmount = health / max_health;
	}
}
