// Stand-in for the MoPub ad network's SDK: no network and no ads. It keeps what an ad SDK keeps,
// whether the banner shows and which interstitials are loaded, and prints a line for each call.
using System;
using System.Collections.Generic;

public static class MoPubAds
{
  // Ad unit ids: placeholders.
  public static string _bannerAdUnitId = "banner-ad-unit";
  public static string _interstitialOnGpEndId = "interstitial-ad-unit";
  static bool bannerShown;
  static readonly HashSet<string> loaded = new HashSet<string>();

  public static void showBanner(string adUnitId)
  {
    bannerShown = true;
    Console.WriteLine("MoPub: banner " + adUnitId + " shown");
  }

  public static void hideBanner(string adUnitId)
  {
    Console.WriteLine("MoPub: banner " + adUnitId + (bannerShown ? " hidden" : " was not showing"));
    bannerShown = false;
  }

  public static void loadAd(string adUnitId)
  {
    loaded.Add(adUnitId);
    Console.WriteLine("MoPub: interstitial " + adUnitId + " loaded");
  }

  /// <summary>
  /// A loaded interstitial shows once; it must be loaded again before it shows again.
  /// </summary>
  public static void showAd(string adUnitId)
  {
    Console.WriteLine("MoPub: interstitial " + adUnitId + (loaded.Remove(adUnitId) ? " shown" : " not ready"));
  }
}
