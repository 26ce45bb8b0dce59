using UnityEngine;

/// <summary>
/// Hands the game's store link to the device's share sheet.
/// </summary>
public class Share : MonoBehaviour {

	public void share_game()
	{
		DeviceShare.Share(links.rate_us_link);
	}
}
