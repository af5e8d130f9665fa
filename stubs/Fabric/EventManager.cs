// Stand-in for the Fabric audio middleware's event manager: posting an event prints it instead of playing sound.
using System;
using UnityEngine;

namespace Fabric
{
	public class EventManager
	{
		public static EventManager Instance { get; } = new EventManager();

		public bool PostEvent(string eventName, EventAction eventAction, GameObject parentGameObject)
		{
			Console.WriteLine("Sound " + eventName + " " + eventAction);
			return true;
		}
	}
}
