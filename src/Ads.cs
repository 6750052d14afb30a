/*
 * Initializes the Google Mobile Ads SDK once, when this component wakes.
 */
using GoogleMobileAds.Api;

public class Ads : UnityEngine.MonoBehaviour
{
    private void Awake()
    {
        MobileAds.Initialize("YOUR_ADMOB_AD_UNIT_ID");
    }
}
