using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines the AdLoaderClient interface
    /// <see cref="AdLoaderClient"/>.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Callback fired when AdLoader encounters a failed ad.
        /// </summary>
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Callback fired when native ad template is successfully loaded.
        /// </summary>
        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads the ad with the designated request parameters.
        /// </summary>
        /// <param name="request">Ad request.</param>
        void LoadAd(AdRequest request);
    }
}
