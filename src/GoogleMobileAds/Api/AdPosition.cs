using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Determines the position of a BannerView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The values are implicit: Top is 0 and Bottom is 1.
        /// </summary>
        Top,
        Bottom,
    }
}
