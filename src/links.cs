using UnityEngine;

/// <summary>
/// Store and web pages the menu opens.
/// </summary>
public class links : MonoBehaviour {

	public static string rate_us_link = "market://details?id=sniper";
	public static string more_games_link = "market://search?q=sniper";
	public static string more_games_link1 = "market://search?q=shooting";
	public static string privacy_link = "https://localhost/privacy";
}
