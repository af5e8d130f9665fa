// Stands in for UnityEngine's coroutine types: Coroutine, YieldInstruction, WaitForSeconds (game time)
// and WaitForEndOfFrame. Any other yielded value waits one frame; a yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator routine;
		internal readonly string method;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		int lastStepFrame = -1;
		float resumeAt;
		Coroutine waitFor;

		internal Coroutine(IEnumerator routine, string method)
		{
			this.routine = routine;
			this.method = method;
			stack.Push(routine);
		}

		internal void Step()
		{
			if (done || lastStepFrame == Time.frameCount || (waitFor != null && !waitFor.done) || Time.time + 1e-4f < resumeAt)
			{
				return;
			}
			lastStepFrame = Time.frameCount;
			waitFor = null;
			resumeAt = 0;
			while (stack.Count > 0)
			{
				var top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (done)
				{
					return;
				}
				if (!moved)
				{
					stack.Pop();
					continue;
				}
				switch (top.Current)
				{
					case WaitForSeconds wait:
						resumeAt = Time.time + wait.seconds;
						return;
					case Coroutine other:
						waitFor = other;
						return;
					case IEnumerator nested:
						stack.Push(nested);
						continue;
					// A yielded WaitForEndOfFrame also lands here and resumes at the next frame's
					// step, whereas Unity resumes it at the end of the same frame.
					default:
						return;
				}
			}
			done = true;
		}
	}
}
