/*
 * Enumerates gender values for ad targeting.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The user's gender for ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Zero is the default of any Gender field, so an unset value reads as Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
