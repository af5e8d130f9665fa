using System;
using UniRx;
using UnityEngine;

namespace MelleVel.State
{
	public partial class PlayerStateManager
	{
		protected readonly BoolReactiveProperty InternetReachable = new BoolReactiveProperty(true);

		/// <summary>
		/// Whether the device can reach the internet; tells its subscribers each change.
		/// </summary>
		public IObservable<bool> IsConnectedToInternetReactive
		{
			get { return InternetReachable; }
		}

		/// <summary>
		/// Reads the device's reachability (InternetReachabilityManager does so every frame).
		/// </summary>
		public void CheckInternetReachability()
		{
			InternetReachable.Value = Application.internetReachability != NetworkReachability.NotReachable;
		}
	}
}
