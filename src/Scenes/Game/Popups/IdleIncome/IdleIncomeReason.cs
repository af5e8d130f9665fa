/*
 * Tells whether idle income comes from bootup (0) or resume (1).
 */
namespace MelleVel.Scenes.Game.Popups.IdleIncome
{
	public enum IdleIncomeReason
	{
		Bootup = 0,
		Resume,
	}
}
