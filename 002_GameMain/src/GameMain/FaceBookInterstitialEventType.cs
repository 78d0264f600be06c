namespace GameMain
{
    /// <summary>
    /// The Audience Network interstitial callbacks that FaceBookComponent forwards.
    /// </summary>
    public enum FaceBookInterstitialEventType
    {
        InterstitialAdDidLoad,
        InterstitialAdDidFailWithError,
        InterstitialAdWillLogImpression,
        InterstitialAdDidClick,
        interstitialAdDidClose,
        interstitialAdActivityDestroyed,
    }
}
