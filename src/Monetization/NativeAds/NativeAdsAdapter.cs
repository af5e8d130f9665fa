namespace MelleVel.Monetization.NativeAds
{
	/// <summary>
	/// The adapter for native ads, named in AdsManager.AdAvailable's adapter filter. This build has no native-ads
	/// network, so no ad comes from it.
	/// </summary>
	public class NativeAdsAdapter
	{
	}
}
