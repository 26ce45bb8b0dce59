using UnityEngine;

/// <summary>
/// A hostage, tagged public: when time runs out and the soldiers open fire it is warned and
/// cowers.
/// </summary>
public class hostage : MonoBehaviour {

	public void fire_has_been_called()
	{
		GetComponentInChildren<Animator>().SetBool("scared", true);
	}
}
