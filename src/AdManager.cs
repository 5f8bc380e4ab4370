/*
 * Shows Chartboost interstitial ads and keeps the game's UI panels in step with them.
 * ShowInterstitialAd first saves the currently active panels, then asks the SDK to show an ad at
 * the default location. The SDK callbacks, subscribed in OnEnable and removed in OnDisable, set
 * isInterstitialActive and hand that saved panel set back to GuiManager. Update separately
 * forwards a touch on the in-play icon to the in-play ad.
 */
using UnityEngine;
using ChartboostSDK;

public class AdManager : ALRORIOSingleton<AdManager>
{
    public static bool AD_SHOWN = false;

    private bool requesting = false;
    private bool bannerShown = false;
    /// <summary>
    /// Set true only by the display callback; the fail, dismiss, close and click callbacks each set
    /// it back to false.
    /// </summary>
    public bool isInterstitialActive = false;

    public GameObject inPlayIcon;
    public GameObject inPlayText;
    private ChartboostSDK.CBInPlay inPlayAd = null;

    /// <summary>
    /// Snapshot shared between ShowInterstitialAd and every SDK callback; it stays null until the
    /// first ShowInterstitialAd call.
    /// </summary>
    private UIPanel[] activePanels;

    void OnEnable()
    {
        // Each handler added here is removed in OnDisable, so re-enabling the object does not
        // subscribe a handler twice.
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
        ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;
    }

    void OnDisable()
    {
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
        ChartboostSDK.Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
    }

    /////////////////////
    //
    /// Display /////////
    //
    /////////////////////

    public void DisplayInterstitial()
    {
        ShowInterstitialAd();
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is tested, in screen coordinates, so inPlayIcon must be
            // assigned and carry a GUITexture.
            if (inPlayIcon.guiTexture.HitTest(Input.GetTouch(0).position))
            {
                // Limiting this to the Began phase sends one click per touch instead of one on
                // every frame the finger stays down.
                if (Input.GetTouch(0).phase == TouchPhase.Began && inPlayAd != null)
                {
                    // click the in-play ad
                    inPlayAd.click();
                }
            }
        }
    }

    /////////////////////
    //
    /// Interstitial ////
    //
    /////////////////////

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        isInterstitialActive = false;
        GuiManager.I.SetActiveUIPanels(activePanels);
        Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
    }

    void didDismissInterstitial(CBLocation location)
    {
        isInterstitialActive = false;
        GuiManager.I.SetActiveUIPanels(activePanels);
        Debug.Log("didDismissInterstitial: " + location);
    }

    void didCloseInterstitial(CBLocation location)
    {
        isInterstitialActive = false;
        GuiManager.I.SetActiveUIPanels(activePanels);
        Debug.Log("didCloseInterstitial: " + location);
    }

    void didClickInterstitial(CBLocation location)
    {
        isInterstitialActive = false;
        GuiManager.I.SetActiveUIPanels(activePanels);
        Debug.Log("didClickInterstitial: " + location);
    }

    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("didCacheInterstitial: " + location);
    }

    bool shouldDisplayInterstitial(CBLocation location)
    {
        Debug.Log("shouldDisplayInterstitial: " + location);
        // Returning true lets the SDK display every interstitial it has ready.
        return true;
    }

    void didDisplayInterstitial(CBLocation location)
    {
        isInterstitialActive = true;
        GuiManager.I.SetActiveUIPanels(activePanels);
        Debug.Log("didDisplayInterstitial: " + location);
    }

    /////////////////////
    //
    /// API Calls ///////
    //
    /////////////////////

    // =================================================================================
    // Show an interstitial ad
    // =================================================================================

    public void ShowInterstitialAd()
    {
        // The panels are saved before the show request because the callbacks that follow pass this
        // snapshot to GuiManager.
        activePanels = GuiManager.I.GetActiveUIPanels();

        ChartboostSDK.Chartboost.showInterstitial(CBLocation.Default);
    }
}
