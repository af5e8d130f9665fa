using System.Collections;

namespace MelleVel.Common
{
	/// <summary>
	/// A coroutine that tells when it has run to its end.
	/// </summary>
	public class Routine : IEnumerator
	{
		private readonly IEnumerator Steps;

		public bool IsCompleted { get; private set; }

		public Routine(IEnumerator steps)
		{
			Steps = steps;
		}

		public object Current
		{
			get
			{
				return Steps.Current;
			}
		}

		public bool MoveNext()
		{
			IsCompleted = !Steps.MoveNext();
			return !IsCompleted;
		}

		public void Reset()
		{
			Steps.Reset();
			IsCompleted = false;
		}
	}
}
