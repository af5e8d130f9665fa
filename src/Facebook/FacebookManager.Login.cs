namespace MelleVel.Facebook
{
	/// <summary>
	/// The player's social sign-in (the gift goals need it).
	/// </summary>
	public partial class FacebookManager
	{
		public bool IsLoggedIn { get; protected set; }
	}
}
