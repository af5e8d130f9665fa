using System;
using MelleVel.Extensions;
using UnityEngine;

namespace MelleVel.Scenes.Bootup.Loaders.Base
{
	/// <summary>
	/// One step of the bootup: StartLoader begins it, it reports progress (0..1) and completion.
	/// Weight is its share of the bootup's progress bar.
	/// </summary>
	public abstract class BaseLoader : MonoBehaviour
	{
		public Action<BaseLoader> OnProgressCallBack;
		public Action<BaseLoader> OnCompleteCallBack;

		public float Progress { get; private set; }

		public bool IsCompleted { get; private set; }

		public abstract float Weight { get; }

		public abstract void StartLoader();

		protected void TriggerProgress(float progress)
		{
			Progress = progress;
			OnProgressCallBack.Trigger(this);
		}

		protected void TriggerComplete()
		{
			Progress = 1;
			IsCompleted = true;
			OnCompleteCallBack.Trigger(this);
		}
	}
}
