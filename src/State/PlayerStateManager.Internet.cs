using System;
using UniRx;
using UnityEngine;

namespace MelleVel.State
{
	public partial class PlayerStateManager
	{
		protected readonly BoolReactiveProperty InternetReachable = new BoolReactiveProperty(true);

		/// <summary>
		/// The grow location the player is in; the home location (the player's own state) is the
		/// only one kept.
		/// </summary>
		public GrowLocationState CurrentLocationState
		{
			get { return State; }
		}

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
