namespace MelleVel.State.Helpers
{
	/// <summary>
	/// What a step of game time stands for when income is predicted over it.
	/// </summary>
	public enum TimestepReason
	{
		Ticks = 0,
	}
}
