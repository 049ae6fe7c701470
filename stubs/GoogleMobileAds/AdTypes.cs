// Stand-in for the ad plugin's classes that IGoogleMobileAdsClient.cs names; nothing calls a member.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
