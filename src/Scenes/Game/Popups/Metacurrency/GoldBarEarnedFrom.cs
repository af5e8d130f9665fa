namespace MelleVel.Scenes.Game.Popups.Metacurrency
{
	/// <summary>
	/// Where gold bars came from; sent to analytics as "Placement".
	/// </summary>
	public enum GoldBarEarnedFrom
	{
		None
	}
}
