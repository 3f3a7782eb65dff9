/*
 * Wraps Unity Ads for two placements: a rewarded video, shown with ShowOptions from the caller,
 * and an interstitial. Each placement has a readiness check and a show call.
 */
using UnityEngine.Advertisements;

public class AdManager : ElneDor<AdManager>
{
    private const string kRewardedVideoPlacement = "rewardedVideo";
    private const string kInterstitialPlacement = "video";

    public bool IsVideoReady()
    {
        return Advertisement.IsReady(kRewardedVideoPlacement);
    }

    public void ShowAdVideo(ShowOptions options)
    {
        Advertisement.Show(kRewardedVideoPlacement, options);
    }

    public bool IsInterstitialReady()
    {
        return Advertisement.IsReady(kInterstitialPlacement);
    }

    public void ShowInterstitial()
    {
        Advertisement.Show(kInterstitialPlacement);
    }
}
