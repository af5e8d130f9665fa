namespace MelleVel.GameTime
{
	public partial class TimeManager
	{
		/// <summary>
		/// The device's time in Unix seconds.
		/// </summary>
		public long Time
		{
			get { return DeviceDateTime.Unix(); }
		}
	}
}
