namespace GameMain
{
    /// <summary>
    /// The Audience Network rewarded video callbacks that FaceBookComponent forwards.
    /// </summary>
    public enum FaceBookRewardVideoEventType
    {
        RewardedVideoAdDidLoad,
        RewardedVideoAdDidFailWithError,
        RewardedVideoAdWillLogImpression,
        RewardedVideoAdDidClick,
        RewardedVideoAdDidClose,
        RewardedVideoAdDidSucceed,
        RewardedVideoAdDidFail,
        rewardedVideoAdActivityDestroyed,
    }
}
