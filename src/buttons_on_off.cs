using UnityEngine;
using UnityEngine.UI;

public class buttons_on_off : MonoBehaviour {

	public GameObject[] buttons;
	public GameObject[] upgrade_buttons;
	public GameObject[] upgrade_price;

	// Use this for initialization
	void Start () {

		// Index 0 is skipped; each array needs at least four entries, with slots 1 to 3 used.
		for (int i = 1; i<4; i++)
		{
			upgrade_buttons[i].SetActive(false);
			upgrade_price[i].SetActive(false);
		}
		
	}
	
	public void active_on(int num)
	{
		
		for (int i = 1; i<4; i++)
		{
			// Only the chosen slot stays visible; the others are hidden and their parent Button
			// turned off until all_active_btns.
			if (i==num)
			{
				buttons[i].SetActive(true);

				upgrade_price[i].SetActive(true);
			}
			else
			{

				buttons[i].SetActive(false);

				buttons[i].GetComponentInParent<Button>(true).enabled = false;


				upgrade_buttons[i].SetActive(false);
				upgrade_price[i].SetActive(false);
			}
		}

		// Numbers 1 to 3 move the camera to that upgrade; anything else returns it to the
		// overview, where all_active_btns shows every button again.
		GameObject.Find("UI_Camera").GetComponent<moveCamera> ().new_target_is (num);
	}

	public void all_active_btns()
	{
		for (int i = 1; i<4; i++)
		{
				

					buttons[i].SetActive(true);
					buttons[i].GetComponentInParent<Button>().enabled = true;
					upgrade_buttons[i].SetActive(false);
					upgrade_price[i].SetActive(false);
			
		}
	}



}
