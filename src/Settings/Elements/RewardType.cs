/*
 * Reward kinds, from currencies to the four crate grades, with Coins at value 0.
 */
namespace MelleVel.Settings.Elements
{
	public enum RewardType
	{
		Coins,
		Gems,
		Cash,
		Jars,
		GoldJar,
		Credit,
		Business,
		ItemDecoration,
		WoodCrate,
		BronzeCrate,
		SilverCrate,
		GoldCrate,
	}
}
