namespace MelleVel.Location
{
	/// <summary>
	/// Where the player is: their own location, or visiting a destination, an event or a boulder.
	/// </summary>
	public class LocationManager
	{
		public bool IsVisiting { get; set; }

		public bool IsVisitingEvent { get; set; }

		public bool IsVisitingBoulder { get; set; }
	}
}
