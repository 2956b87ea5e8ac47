/*
 * Declares callbacks an ad client raises as an ad loads or fails, opens, closes, or leaves the
 * app.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
