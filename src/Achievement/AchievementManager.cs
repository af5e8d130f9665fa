namespace MelleVel.Achievement
{
	/// <summary>
	/// Achievement progress; the processor counts the events achievements are made of.
	/// </summary>
	public class AchievementManager
	{
		public AchievementProcessor Processor { get; } = new AchievementProcessor();
	}

	public class AchievementProcessor
	{
		public int GiftsReceived { get; private set; }

		public void OnGiftReceived()
		{
			GiftsReceived++;
		}
	}
}
