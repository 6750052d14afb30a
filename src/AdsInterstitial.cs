/*
 * Loads and shows one interstitial ad through a static instance. Request builds and loads a fresh
 * ad. Display attaches the close handlers, then either shows the ad and resets the click
 * countdown, or, if nothing has loaded, calls the close handler at once with null arguments.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdsInterstitial : MonoBehaviour
{
    public static AdsInterstitial Instance { get; private set; }

    InterstitialAd ad;
    string adUnitId = "YOUR_ADMOB_AD_UNIT_ID";

    private void Awake()
    {
        // Singleton
        if (Instance != null)
        {
            return;
        }
        Instance = this;
    }

    public void Request()
    {
        ad = new InterstitialAd(adUnitId);
        AdRequest adRequest = new AdRequest.Builder().Build();
        ad.LoadAd(adRequest);
    }

    public void Display(EventHandler<EventArgs> _onClose)
    {
        // Request must have run before this, since the ad field is unset until then.
        ad.OnAdClosed += _onClose;
        ad.OnAdClosed += delegate (object sender, EventArgs args)
        { ad.Destroy(); };
        if (ad.IsLoaded())
        {
            ad.Show();
            Debug.Log("Showing ad");
            AdsClickTracker.ResetCountdown();
        }
        else
        {
            Debug.Log("No ad to show");
            _onClose(null, null);
        }
    }
}
