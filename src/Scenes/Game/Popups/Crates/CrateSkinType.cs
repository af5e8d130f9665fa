namespace MelleVel.Scenes.Game.Popups.Crates
{
	/// <summary>
	/// A crate's look; the lower-case name is its icon's sprite name.
	/// </summary>
	public enum CrateSkinType
	{
		Wood,
		Bronze,
		Silver,
		Gold
	}
}
