using System.Collections.Generic;
using UnityEngine;

namespace MelleVel.Persisting
{
	/// <summary>
	/// The game's analytics: events and their properties go to Amplitude; the device is named by the engine.
	/// </summary>
	public class AnalyticsManager
	{
		public static string DeviceID
		{
			get { return SystemInfo.deviceUniqueIdentifier; }
		}

		public static string DeviceName
		{
			get { return SystemInfo.deviceName; }
		}

		public void SendEvent(string EventName, Dictionary<string, object> Properties)
		{
			Amplitude.Instance.logEvent(EventName, Properties);
		}
	}
}
