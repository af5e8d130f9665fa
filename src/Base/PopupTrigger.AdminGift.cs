/*
 * Adds the admin gift reward's popup priority constant; idle income uses 60 and the newsletter
 * reward uses 40.
 */
namespace MelleVel.Base
{
	public partial class PopupTrigger
	{
		public static partial class Priorities
		{
			public const int AdminGiftReward = 50;
		}
	}
}
