namespace MelleVel.Persisting
{
	/// <summary>
	/// Handed back by AdsManager.ShowRewardedVideo: true (once) when the watched video also earned a jar.
	/// </summary>
	public delegate bool AdJarCallBack();
}
