namespace MelleVel.Settings
{
	public partial class DefaultSettings
	{
		/// <summary>
		/// Whether the location shows the item decoration HUD button at all.
		/// </summary>
		public bool ItemDecorationIconActive { get; set; }
	}
}
