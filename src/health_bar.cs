using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A soldier's health bar: change_health shows the health left out of 100.
/// </summary>
public class health_bar : MonoBehaviour {

	public Image bar;

	public void change_health(int health)
	{
		bar.fillAmount = Mathf.Clamp01(health / 100f);
	}
}
