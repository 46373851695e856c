/*
 * Keeps one bottom banner ad alive across scene loads unless the AdsFree preference is 1, and
 * hides and destroys that banner once the preference becomes 1 while the game runs.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class BannerShow : MonoBehaviour
{
    public static BannerShow Instance;
    public BannerView bannerView;
    string BannerID;

    private bool loadOnce;

    void Awake()
    {
        if (PlayerPrefs.GetInt("AdsFree") != 1)
        {
            // The first instance claims the static slot and persists, and later copies destroy
            // themselves, so reloading the scene does not request a second banner.
            if (!Instance)
            {
                Instance = this;
                bannerView = new 
                BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, 
                AdPosition.Bottom);
                AdRequest request = new AdRequest.Builder().Build();
                bannerView.LoadAd(request);
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(transform.gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // loadOnce makes the teardown run a single time after AdsFree turns 1.
        if (PlayerPrefs.GetInt("AdsFree") == 1 && loadOnce == false)
        {
            bannerView.Hide();
            bannerView.Destroy();
            loadOnce = true;
        }
    }
}
