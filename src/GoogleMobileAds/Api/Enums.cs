namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A native ad type containing a fixed set of assets that are not user-configurable. This type is
    /// recomended for small scale applications.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A native ad with asset values that are specified by a custom template.
        /// This should be used when requesting complete control of ad presentation.
        /// </summary>
        CustomTemplate = 0,
    }

    /// <summary>
    /// Position of the banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Banner at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Banner at the top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Banner at the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Banner at the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Banner at the bottom right of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Banner at the center on x,y axes of the screen.
        /// </summary>
        Center = 6,
    }

    /// <summary>
    /// Gender value for use in AdMob ad requests.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Values are fixed explicitly, so reordering members does not change the number a request
        /// carries. Unknown stays 0, which is also the value of a Gender field that was never
        /// assigned.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
