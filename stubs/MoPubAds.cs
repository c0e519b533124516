// A plain stand-in for the MoPub ad service: each call prints what was asked; no ad is shown.
using System;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds {
	public const string _bannerAdUnitId = "banner";
	public const string _interstitialOnStartId = "interstitial-on-start";
	public const string _OnExit = "interstitial-on-exit";
	public const string _ObjectiveScene = "interstitial-objective-scene";

	public static void createBanner (string adUnitId, MoPubAdPosition position) { Console.WriteLine ("ad: createBanner " + adUnitId + " " + position); }
	public static void requestInterstitalAd (string adUnitId) { Console.WriteLine ("ad: requestInterstitalAd " + adUnitId); }
	public static void hideBanner (bool hide) { Console.WriteLine ("ad: hideBanner " + hide); }
}
