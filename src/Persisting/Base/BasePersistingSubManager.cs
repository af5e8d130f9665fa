using UnityEngine;

namespace MelleVel.Persisting.Base
{
	/// <summary>
	/// A manager that lives for the whole game; the start calls OnGameStarted on each, lowest
	/// EventExecutionOrder first, once the game scene is built.
	/// </summary>
	public class BasePersistingSubManager : MonoBehaviour
	{
		public virtual int EventExecutionOrder { get { return 0; } }

		public virtual void OnGameStarted()
		{
		}
	}
}
