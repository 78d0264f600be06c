namespace GameMain
{
    /// <summary>
    /// The AdMob ad callbacks, one member each, carried by the GoogleAdmob*Event arguments.
    /// </summary>
    public enum GoogleAdmobEventType
    {
        OnAdLoaded,
        OnAdFailedToLoad,
        OnAdOpening,
        OnAdStarted,
        OnAdClosed,
        OnAdRewarded,
        OnAdLeavingApplication,
        OnAdCompleted,
    }
}
