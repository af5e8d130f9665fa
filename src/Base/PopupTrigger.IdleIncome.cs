/*
 * Adds the idle income popup priority constant, next to the admin gift (50) and newsletter reward
 * (40) values.
 */
namespace MelleVel.Base
{
	public partial class PopupTrigger
	{
		public static partial class Priorities
		{
			public const int IdleIncome = 60;
		}
	}
}
