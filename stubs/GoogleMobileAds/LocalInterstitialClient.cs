// Stand-in for the ads service: no network and no ad. LoadAd makes an interstitial ready, and showing it
// prints one line and uses it up.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal class LocalInterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        string adUnitId;
        bool loaded;

        public void CreateInterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowInterstitial()
        {
            Console.WriteLine("Interstitial ad shown: " + adUnitId);
            loaded = false;
        }

        public void DestroyInterstitial()
        {
            loaded = false;
        }
    }
}
