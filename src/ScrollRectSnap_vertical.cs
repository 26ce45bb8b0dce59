using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnap_vertical : MonoBehaviour {

	public RectTransform panel;
	public Button[] bttn;
	public RectTransform center;

	public float[] distance;
	public float[] distReposition;
	private bool dragging = false;
	private int bttnDistance;
	private int minButtonNum;
	private int bttnLength;

	// Use this for initialization
	void Start () {
		bttnLength = bttn.Length;
		distance = new float[bttnLength];
		distReposition = new float[bttnLength];
		// Spacing between the first two buttons, so at least two buttons must be assigned or Start
		// throws.
		bttnDistance = (int)Mathf.Abs(bttn[1].GetComponent<RectTransform>().anchoredPosition.y - bttn[0].GetComponent<RectTransform>().anchoredPosition.y);
	}

	// Update is called once per frame
	void Update () {
		for(int i = 0; i < bttn.Length; i++)
		{
			distReposition[i] = center.GetComponent<RectTransform>().position.y - bttn[i].GetComponent<RectTransform>().position.y;
			distance[i] = Mathf.Abs(distReposition[i]);
		}

		float minDistance = Mathf.Min(distance);
		for(int a = 0; a < bttn.Length; a++)
		{
			// Exact float comparison holds because minDistance is taken from this same array; on a
			// tie the last index wins.
			if (minDistance == distance[a])
			{
				minButtonNum = a;
			}
		}

		if (!dragging)
		{
			// When not dragging, the panel is eased back to the first or last button's mirrored
			// position once it moves past it, and else to the button nearest the centre.
			if (panel.anchoredPosition.y < -bttn[0].GetComponent<RectTransform>().anchoredPosition.y)
			{
				LerpToBttn(-bttn[0].GetComponent<RectTransform>().anchoredPosition.y);
			}else if (panel.anchoredPosition.y > -bttn[bttn.Length - 1].GetComponent<RectTransform>().anchoredPosition.y)
			{
				LerpToBttn(-bttn[bttn.Length - 1].GetComponent<RectTransform>().anchoredPosition.y);
			}else
			{
				LerpToBttn(minButtonNum * bttnDistance);
			}
		}
		
	}

	void LerpToBttn (float position)
	{
		// Frame-rate dependent easing: at 60 fps each frame closes 15/60 = 25% of the remaining
		// gap.
		float newY = Mathf.Lerp(panel.anchoredPosition.y, position, Time.deltaTime * 15f);
		Vector2 newPosition = new Vector2 (panel.anchoredPosition.x, newY);

		panel.anchoredPosition = newPosition;
	}

	/// <summary>
	/// Hook StartDrag and EndDrag to the scroll view's drag events so the easing does not act
	/// during a drag.
	/// </summary>
	public void StartDrag ()
	{
		dragging = true;
	}
	

	public void EndDrag ()
	{
		dragging = false;
	}


}
