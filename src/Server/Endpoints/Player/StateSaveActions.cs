namespace MelleVel.Server.Endpoints.Player
{
	/// <summary>
	/// How a conflict between the sent state and the server's is settled; sent lower-cased.
	/// </summary>
	public enum StateSaveActions
	{
		Save,
		Load,
	}
}
