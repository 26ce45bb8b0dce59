// Stand-in for ParagonAI's health script: it takes a test enemy's damage (nothing in the game reads
// the health the package keeps).
using UnityEngine;

namespace ParagonAI
{
	public class HealthScript : MonoBehaviour
	{
		public void Damage(float amount)
		{
		}
	}
}
