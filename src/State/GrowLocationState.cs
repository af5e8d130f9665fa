using System.Collections.Generic;

namespace MelleVel.State
{
	/// <summary>
	/// The saved state of one grow location: its plots and its counters.
	/// </summary>
	public partial class GrowLocationState
	{
		public List<PlotState> Plots { get; set; } = new List<PlotState>();

		public long TotalGiftsReceived { get; set; }
	}
}
