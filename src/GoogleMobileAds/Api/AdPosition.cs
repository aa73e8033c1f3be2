/*
 * Lists the screen anchors a mobile ad can be placed at.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Where an ad is placed on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Explicit numbers keep each position's integer value fixed even if members are reordered
        /// or added.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }
}
