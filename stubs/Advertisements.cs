// Stand-in for the outside ad SDK, not that SDK: it shows no ad and answers from the fields below,
// which the host or a test can set.
using UnityEngine.Events;

public class Advertisements
{
    public static Advertisements Instance { get; set; } = new Advertisements();
    public bool rewardVideoReady = true;
    public bool rewardVideoWatchedToEnd = true;
    public int interstitialsShown;

    public bool IsRewardVideoAvailable() => rewardVideoReady;
    public void ShowRewardedVideo(UnityAction<bool> completeMethod) => completeMethod(rewardVideoWatchedToEnd);
    public void ShowInterstitial() => interstitialsShown++;
}
