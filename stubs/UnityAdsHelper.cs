// Stand-in for the Unity Ads service: shows no ad, only says that a rewarded ad was asked for.
public class UnityAdsHelper
{
    public static UnityAdsHelper uAdsHelper = new UnityAdsHelper();

    public void ShowRewardedAd()
    {
        System.Console.WriteLine("rewarded ad asked for (no ad shown)");
    }
}
