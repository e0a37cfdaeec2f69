// Stand-in for the MoPub ad network's plug-in: no ad is fetched or drawn. It keeps what a player
// would see (the banner made, shown or hidden, destroyed; the interstitials loaded and shown) and
// logs each call. The ad unit ids are placeholders.
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { BottomLeft }

public static class MoPubAds
{
	/// <summary>
	/// The PlayerPrefs key that GameConstants.DisableAds sets to 1.
	/// </summary>
	public const string _RemoveAdPrefs = "removeads";
	public const string _bannerAdUnitId = "BANNER_AD_UNIT_ID";
	public const string _interstitialOnStartId = "START_INTERSTITIAL_AD_UNIT_ID";
	public const string _interstitialOnGpEndId = "GAMEPLAY_END_INTERSTITIAL_AD_UNIT_ID";

	public static bool bannerMade, bannerShown;
	public static readonly HashSet<string> loaded = new HashSet<string>();
	public static readonly List<string> shown = new List<string>();

	public static void initBanner(string adUnitId, MoPubAdPosition position)
	{
		bannerMade = bannerShown = true;
		Debug.Log("MoPub: banner " + adUnitId + " made at " + position);
	}

	public static void showBanner()
	{
		bannerShown = bannerMade;
		Debug.Log("MoPub: banner shown " + bannerShown);
	}

	public static void hideBanner()
	{
		bannerShown = false;
		Debug.Log("MoPub: banner hidden");
	}

	public static void destroyBanner()
	{
		bannerMade = bannerShown = false;
		Debug.Log("MoPub: banner destroyed");
	}

	public static void loadAd(string adUnitId)
	{
		loaded.Add(adUnitId);
		Debug.Log("MoPub: loaded " + adUnitId);
	}

	/// <summary>
	/// Shows a loaded interstitial, which must then be loaded again.
	/// </summary>
	public static void showAd(string adUnitId)
	{
		if (loaded.Remove(adUnitId))
		{
			shown.Add(adUnitId);
			Debug.Log("MoPub: shown " + adUnitId);
		}
		else
		{
			Debug.Log("MoPub: not loaded " + adUnitId);
		}
	}
}
