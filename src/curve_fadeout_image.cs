using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades its Image along curve each time it is shown; incrementStep runs from 0 to 1.
/// </summary>
public class curve_fadeout_image : MonoBehaviour {

	public AnimationCurve curve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
	public float speed = 1f;
	public float incrementStep;

	void OnEnable()
	{
		incrementStep = 0f;
	}

	void Update()
	{
		if (incrementStep >= 1f)
			return;
		incrementStep = Mathf.Min(1f, incrementStep + speed * Time.deltaTime);
		Image image = GetComponent<Image>();
		Color color = image.color;
		color.a = curve.Evaluate(incrementStep);
		image.color = color;
	}
}
