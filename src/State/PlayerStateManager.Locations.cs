namespace MelleVel.State
{
	public partial class PlayerStateManager
	{
		/// <summary>
		/// The player's state holds the one location kept, the current one; null for any other.
		/// </summary>
		public GrowLocationState GetLocationState(string location)
		{
			return location == CurrentLocationID ? State : null;
		}
	}
}
