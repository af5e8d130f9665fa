/*
 * Pairs a current Currency amount with a doubled amount; nothing here computes either value.
 */
using MelleVel.DataTypes;

namespace MelleVel.Scenes.Game.Popups.IdleIncome
{
	public class IdleIncomeDouble
	{
		public Currency CurrentAmount;
		public Currency DoubleAmount;
	}
}
