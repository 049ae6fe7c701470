/*
 * Members take default ordinals from zero in declared order, so Top and Unknown are both 0.
 */
namespace GoogleMobileAds.Api
{
    // A class for ad positions in Unity, it is used to position Unity's BannerViews.
    public enum AdPosition
    {
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight
    }

    // Genders used in AdRequests.
    public enum Gender
    {
        Unknown, Male, Female
    }

}
