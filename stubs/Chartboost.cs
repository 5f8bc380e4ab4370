// Stand-in for the Chartboost ad SDK, which is not rebuilt here: no ad is fetched or drawn. The
// callbacks are public static delegates, so that the host can raise them as the SDK would.
using System;
using UnityEngine;

namespace ChartboostSDK;

public static class Chartboost
{
    public static Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
    public static Action<CBLocation> didDismissInterstitial;
    public static Action<CBLocation> didCloseInterstitial;
    public static Action<CBLocation> didClickInterstitial;
    public static Action<CBLocation> didCacheInterstitial;
    public static Func<CBLocation, bool> shouldDisplayInterstitial;
    public static Action<CBLocation> didDisplayInterstitial;

    /// <summary>Asks shouldDisplayInterstitial and, if allowed, displays the ad at once.</summary>
    public static void showInterstitial(CBLocation location)
    {
        if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location))
            return;
        if (didDisplayInterstitial != null)
            didDisplayInterstitial(location);
    }
}

public class CBLocation
{
    public static readonly CBLocation Default = new CBLocation();

    public override string ToString()
    {
        return "Default";
    }
}

public enum CBImpressionError
{
    NoAdFound
}

public class CBInPlay
{
    public void click()
    {
        Debug.Log("CBInPlay click");
    }
}
