// Stand-in for the Google Mobile Ads library: the three GoogleMobileAds.Api types that IAdLoaderClient names, empty.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
    public class CustomNativeEventArgs : System.EventArgs { }
}
