using Fabric;

namespace MelleVel.Sound
{
	/// <summary>
	/// Injected sound service: plays the game's named sound events through Fabric.
	/// </summary>
	public class SoundManager
	{
		public void TriggerEvent(string EventName, EventAction Action = EventAction.PlaySound)
		{
			EventManager.Instance.PostEvent(EventName, Action, null);
		}
	}
}
