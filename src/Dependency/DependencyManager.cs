namespace MelleVel.Dependency
{
	/// <summary>
	/// Injected into AdminGiftController, which calls nothing on it.
	/// </summary>
	public class DependencyManager
	{
	}
}
