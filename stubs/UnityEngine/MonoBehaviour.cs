// Stands in for UnityEngine.MonoBehaviour: the lifecycle state the engine stand-in keeps (Awake once,
// OnEnable/OnDisable paired, Start before the first Update) and coroutines by routine and by name.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool enableCalled;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Begin(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var method = Engine.FindMethod(GetType(), methodName);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			return Begin((IEnumerator)method.Invoke(this, null), methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(routine, methodName);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in coroutines)
			{
				if (c.method == methodName)
				{
					c.done = true;
				}
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in coroutines)
			{
				if (c.routine == routine)
				{
					c.done = true;
				}
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines)
			{
				c.done = true;
			}
		}

		internal void StepCoroutines()
		{
			foreach (var c in coroutines.ToArray())
			{
				c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
