// Stand-in for ParagonAI's health script: a soldier's health that damage lowers.
using UnityEngine;

namespace ParagonAI
{
	public class HealthScript : MonoBehaviour
	{
		public float health = 100f;

		public void Damage(float amount)
		{
			health -= amount;
		}
	}
}
