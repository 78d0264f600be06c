// Stand-in for the Google Mobile Ads Unity plugin's API (GoogleMobileAds.Api): banners, interstitials and the rewarded video that load and play on later frames.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>SDK start-up; only logs.</summary>
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("[GoogleMobileAds stand-in] Initialize " + appId);
        }
    }

    /// <summary>What an ad load asks for.</summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>Banner size.</summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
        }
    }

    /// <summary>Where a banner sits on the screen.</summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        BottomRight
    }

    /// <summary>Why a load failed.</summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>What a rewarded video grants.</summary>
    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    /// <summary>A banner: loads on the next frame.</summary>
    public class BannerView : AdClient
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            StartLoad(AdUnitId, request);
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        /// <summary>Releases the banner's native view.</summary>
        public void Destroy()
        {
        }
    }

    /// <summary>
    /// A full-screen ad. Show on a loaded ad raises opening on the next frame and closed on the
    /// one after; the ad is then used up until loaded again.
    /// </summary>
    public class InterstitialAd : AdClient
    {
        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            StartLoad(AdUnitId, request);
        }

        public bool IsLoaded()
        {
            return IsReady;
        }

        public void Show()
        {
            if (!IsReady)
            {
                Debug.Log("[GoogleMobileAds stand-in] InterstitialAd not loaded: " + AdUnitId);
                return;
            }
            IsReady = false;
            Debug.Log("[GoogleMobileAds stand-in] InterstitialAd shown: " + AdUnitId);
            StandInScheduler.Later(1, RaiseOpening);
            StandInScheduler.Later(2, RaiseClosed);
        }
    }

    /// <summary>
    /// The one rewarded video of the app (Instance). LoadAd names the ad unit; Show on a loaded
    /// video raises, one frame apart: opening, started, rewarded, completed, closed. The video is
    /// then used up until loaded again.
    /// </summary>
    public class RewardBasedVideoAd : AdClient
    {
        private static readonly RewardBasedVideoAd s_Instance = new RewardBasedVideoAd();

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return s_Instance; }
        }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdCompleted;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            StartLoad(adUnitId, request);
        }

        public bool IsLoaded()
        {
            return IsReady;
        }

        public void Show()
        {
            if (!IsReady)
            {
                Debug.Log("[GoogleMobileAds stand-in] RewardBasedVideoAd not loaded: " + AdUnitId);
                return;
            }
            IsReady = false;
            Debug.Log("[GoogleMobileAds stand-in] RewardBasedVideoAd shown: " + AdUnitId);
            StandInScheduler.Later(1, RaiseOpening);
            StandInScheduler.Later(2, () => Raise(OnAdStarted, EventArgs.Empty));
            StandInScheduler.Later(3, () => Raise(OnAdRewarded, new Reward { Type = "coins", Amount = 1 }));
            StandInScheduler.Later(4, () => Raise(OnAdCompleted, EventArgs.Empty));
            StandInScheduler.Later(5, RaiseClosed);
        }
    }
}
