// Stand-in for Invector's third-person controller package: the input component and its controller,
// reduced to what the game reads (the controller's grounded flag and its Animator).
using UnityEngine;

namespace Invector.CharacterController
{
	public class vThirdPersonController : MonoBehaviour
	{
		public bool isGrounded = true;
	}

	public class vThirdPersonInput : MonoBehaviour
	{
		public vThirdPersonController cc;

		void Awake()
		{
			cc = GetComponent<vThirdPersonController>();
			if (cc == null)
				cc = gameObject.AddComponent<vThirdPersonController>();
		}
	}
}
