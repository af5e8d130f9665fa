namespace MelleVel.Persisting
{
	/// <summary>
	/// Game Center is there on iOS only. This build is the Android one (its requests say
	/// "android"), so no Game Center player is signed in and the ID stays null.
	/// </summary>
	public class GameCenterManager
	{
		public string GameCenterID { get; protected set; }
	}
}
