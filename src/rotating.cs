/*
 * Lets the player spin the weapon with the first touch while isrotating is true. Otherwise it
 * eases the weapon back to the identity rotation at up to 100 degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class rotating : MonoBehaviour
{

	public bool isrotating;
		private Transform gunTransform;
	public Text showPos;
		private float rotSpeed = 0.1f;
		private Quaternion _targetRotation = Quaternion.identity;

		void Start ()
		{
			isrotating = true;
				_targetRotation = Quaternion.Euler (0, 0, 0);//initial rotation
		}

		void Update ()
		{
				
				if (Input.touchCount>0 && isrotating) {
        
						// Touch movement is scaled by rotSpeed and Deg2Rad. A horizontal drag
						// turns the weapon about the world up axis and a vertical drag turns it
						// about the right axis.
						float xRot =Input.GetTouch(0).deltaPosition.x * rotSpeed * Mathf.Deg2Rad; 
        float yRot = Input.GetTouch(0).deltaPosition.y * rotSpeed * Mathf.Deg2Rad; 
        		transform.RotateAround (Vector3.up, -xRot);
        		transform.RotateAround (Vector3.right, yRot); 
    				
				}
				if(!isrotating)
				{	
						transform.rotation = Quaternion.RotateTowards(
						transform.rotation, 
						_targetRotation, 
						100f * Time.deltaTime);

				}


		}
}
