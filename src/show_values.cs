using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A menu counter: shows the stored value of key (coins, or an item count) on its Text.
/// </summary>
public class show_values : MonoBehaviour {

	public string key = "total_coins";

	// A counter on a panel opened later shows the value stored by then.
	void OnEnable()
	{
		show();
	}

	public void show()
	{
		GetComponent<Text>().text = PlayerPrefs.GetInt(key).ToString();
	}
}
