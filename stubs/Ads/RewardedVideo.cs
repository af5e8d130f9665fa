// Stand-in for the ad network SDK behind AdsManager: one rewarded video per placement, loaded at once,
// played at once, then closed with or without its reward. The environment variable ADS (or Mode, set by a test)
// picks the case: unset = available and rewarded, "none" = no video loaded, "fail" = the video ends without reward.
using System;

namespace Ads
{
	public static class RewardedVideo
	{
		public static string Mode = Environment.GetEnvironmentVariable("ADS") ?? "";

		public static bool IsReady(string placement)
		{
			return Mode != "none";
		}

		public static void Show(string placement, Action<bool> onClosed)
		{
			bool rewarded = IsReady(placement) && Mode != "fail";
			Console.WriteLine("Ad " + placement + (rewarded ? " rewarded" : " failed"));
			onClosed(rewarded);
		}
	}
}
