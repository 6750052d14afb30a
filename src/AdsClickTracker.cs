/*
 * Counts clicks down toward an ad. Each Click lowers a shared static counter, stopping at zero. It
 * starts at 1, so the first click reaches zero, and ResetCountdown refills it to 5.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsClickTracker : MonoBehaviour
{
    public static int AdCountdown { get; private set; } = 1;

    public void Click()
    {
        if(AdCountdown > 0)
        {
            AdCountdown -= 1;
        }
        Debug.Log("Ad Countdown: " + AdCountdown);
    }

    public static void ResetCountdown()
    {
        AdCountdown = 5;
    }
}
