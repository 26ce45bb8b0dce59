using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades its Image in (to opaque) or out (to clear) over the time given; a finished fade out hides
/// the object.
/// </summary>
public class Fade_Manager_F : MonoBehaviour {

	public void Fade(bool fade_in, float time)
	{
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(fading(fade_in, time));
	}

	IEnumerator fading(bool fade_in, float time)
	{
		Image image = GetComponent<Image>();
		Color color = image.color;
		float from = fade_in ? 0f : 1f;
		float step = 0f;
		while (step < 1f)
		{
			step = Mathf.Min(1f, step + Time.deltaTime / time);
			color.a = Mathf.Lerp(from, 1f - from, step);
			image.color = color;
			yield return null;
		}
		if (!fade_in)
			gameObject.SetActive(false);
	}
}
