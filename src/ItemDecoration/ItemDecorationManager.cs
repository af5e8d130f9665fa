namespace MelleVel.ItemDecoration
{
	/// <summary>
	/// Injected into the item decoration button; the decorations themselves are not part of this build.
	/// </summary>
	public class ItemDecorationManager
	{
	}
}
