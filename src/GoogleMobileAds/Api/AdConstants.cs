/*
 * Holds the enums for where a banner sits on screen, which is one of six fixed spots, and for a
 * user's gender.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a screen position such as top center.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Represents the gender of a user.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
