// Stands in for Fabric (the audio middleware): what a sound event does.
namespace Fabric
{
	public enum EventAction
	{
		PlaySound,
		StopSound
	}
}
