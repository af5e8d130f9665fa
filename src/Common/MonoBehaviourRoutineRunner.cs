using UnityEngine;

namespace MelleVel.Common
{
	public class MonoBehaviourRoutineRunner : MonoBehaviour
	{
		/// <summary>
		/// Runs the routine as a coroutine of this behaviour.
		/// </summary>
		protected void ExecuteRoutine(Routine routine)
		{
			StartCoroutine(routine);
		}
	}
}
