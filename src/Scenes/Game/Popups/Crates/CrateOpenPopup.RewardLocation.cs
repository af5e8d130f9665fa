using MelleVel.Settings.Elements.Crates;
using MelleVel.State;

namespace MelleVel.Scenes.Game.Popups.Crates
{
	public partial class CrateOpenPopup
	{
		/// <summary>
		/// The location state the crate's rewards go to.
		/// </summary>
		public GrowLocationState RewardLocationState { get; protected set; }

		/// <summary>
		/// Opens the crate for that location's rewards. A crate always shows at once and nothing
		/// here is paid for, so force and purchased change nothing.
		/// </summary>
		public void OpenCrate(CrateSetting crate, bool force, bool purchased, GrowLocationState locationState)
		{
			RewardLocationState = locationState;
			OpenCrate(crate);
		}
	}
}
