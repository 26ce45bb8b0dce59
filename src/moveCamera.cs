/*
 * Glides the upgrade-screen camera toward one of zooming_position and tells the matching upgrade
 * track to preview or to go back. Indexes 1, 2 and 3 stop the weapon's rotation and send
 * zoom_pressed, stab_pressed or clip_pressed to objects found by name. Any other index shows all
 * buttons again, sends back_from_all to the track whose static flag is set, and lets rotation
 * resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class moveCamera : MonoBehaviour {
	public float speed = 1.5f;
	public Transform[] zooming_position;
	private bool start_move;	
	private rotating rotatingGameobjectClass;
	private Transform target;

	void OnEnable () {
		transform.position =  zooming_position[0].position;
		
		rotatingGameobjectClass = GameObject.FindGameObjectWithTag("weapon").GetComponent<rotating>();

	}	

	void Update () 
	{
		if (start_move) 
		{
			
			// Each frame covers the fraction speed * deltaTime of the remaining distance, so the
			// camera slows as it nears the target.
			transform.position = Vector3.Lerp (transform.position, target.position,speed * Time.deltaTime);
		}
		
	}
	public void new_target_is(int position_index)
	{
		target = zooming_position[position_index];
		start_move = true;
		if(position_index==1)
		{
				rotatingGameobjectClass.isrotating = false;	
				GameObject.Find("zoom").SendMessage("zoom_pressed");

		}
		else if(position_index==2)
		{
			rotatingGameobjectClass.isrotating = false;	


				GameObject.Find("stabilizer").SendMessage("stab_pressed");
		}
		else if(position_index==3)
		{
			rotatingGameobjectClass.isrotating = false;	

				GameObject.Find("Clip_size").SendMessage("clip_pressed");
		}
		else
		{
				
				GameObject.FindGameObjectWithTag("upgrade_gun").GetComponent<buttons_on_off>().all_active_btns();

				if(inventory.is_zoom)
				{
						GameObject.Find("zoom").SendMessage("back_from_all");
				}
				else if(inventory.is_stab)
				{
							GameObject.Find("stabilizer").SendMessage("back_from_all");
				}
				else if(inventory.is_clip)
				{
						GameObject.Find("Clip_size").SendMessage("back_from_all");
				}

				rotatingGameobjectClass.isrotating = true;	

		}
	}

}
