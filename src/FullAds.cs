/*
 * Loads one interstitial ad when the object starts, shows it on request, and releases it when the
 * object is destroyed.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class FullAds : MonoBehaviour {
    private InterstitialAd interstitial;

    // Use this for initialization
    void Start ()
    {
        interstitial = new 
        InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        AdRequest request = new AdRequest.Builder ().Build ();
        interstitial.LoadAd (request);
    }

    public void ShowAds ()
    {
        // If the ad has not finished loading, the call does nothing and no retry is made.
        if (interstitial.IsLoaded ()) {
            interstitial.Show();
        }
	}

    void OnDestroy ()
    {
        interstitial.Destroy ();
    }
}
