using UnityEngine;

/// <summary>
/// A paratrooper's chute: turning this off drops the chute; rotate_para tips it over when its
/// soldier dies.
/// </summary>
public class Parachute : MonoBehaviour {

	public GameObject para;

	void OnDisable()
	{
		para.SetActive(false);
	}

	public void rotate_para()
	{
		para.transform.Rotate(0f, 0f, 90f);
	}
}
