using System.Runtime.Serialization;

namespace MelleVel.State
{
	public partial class PlayerState
	{
		/// <summary>
		/// The player's Facebook friends and when each last got a gift.
		/// </summary>
		public FriendsState Friends { get; set; } = new FriendsState();

		[OnDeserialized]
		internal void OnFriendsDeserialized(StreamingContext context)
		{
			Friends.OnAfterLoaded();
		}
	}
}
