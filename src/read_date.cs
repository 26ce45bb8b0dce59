using UnityEngine;

/// <summary>
/// Release build flag: menu ads are only asked for in a release build.
/// </summary>
public class read_date : MonoBehaviour {

	public static bool dev_release = true;
}
