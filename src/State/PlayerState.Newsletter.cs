using UniRx;

namespace MelleVel.State
{
	public partial class PlayerState
	{
		/// <summary>
		/// The newsletter subscriber's ID once the player signed up.
		/// </summary>
		public ReactiveProperty<string> NewsletterPlayerID { get; set; } = new ReactiveProperty<string>();

		public bool NewsletterRewardAwarded { get; set; }
	}
}
