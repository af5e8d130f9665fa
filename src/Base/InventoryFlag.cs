namespace MelleVel.Base
{
	/// <summary>
	/// Which inventory counters stay visible while a popup is open.
	/// </summary>
	public enum InventoryFlag
	{
		None,
		Basic,
		All
	}
}
