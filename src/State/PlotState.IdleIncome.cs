namespace MelleVel.State
{
	public partial class PlotState
	{
		/// <summary>
		/// The plot produces on its own (automated), also while the player is away.
		/// </summary>
		public bool AutoProduce { get; set; }
	}
}
