namespace MelleVel.DestinationEvent
{
	/// <summary>
	/// Injected into popups that call nothing on it; destination events are not part of this build.
	/// </summary>
	public class DestinationEventManager
	{
	}
}
