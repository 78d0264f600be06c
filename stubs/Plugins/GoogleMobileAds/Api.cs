// Stand-in for the Google Mobile Ads Unity plugin's API (GoogleMobileAds.Api): banners, interstitials and the rewarded video that load and play on later frames.
using System;
using System.Collections.Generic;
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

    /// <summary>What an ad load asks for (test devices).</summary>
    public class AdRequest
    {
        private AdRequest(List<string> testDevices)
        {
            TestDevices = testDevices;
        }

        public List<string> TestDevices { get; private set; }

        public class Builder
        {
            private readonly List<string> m_TestDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                m_TestDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(m_TestDevices));
            }
        }
    }

    /// <summary>Banner size.</summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

    /// <summary>Where a banner sits on the screen.</summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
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

    /// <summary>A banner: loads on the next frame; Show/Hide set whether it is on screen.</summary>
    public class BannerView : AdClient
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Size = adSize;
            Position = position;
            OnAdLoaded += (sender, e) => IsShown = true;
        }

        public AdSize Size { get; private set; }

        public AdPosition Position { get; private set; }

        /// <summary>True while shown (a loaded banner shows itself).</summary>
        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request)
        {
            StartLoad(AdUnitId, request);
        }

        public void Show()
        {
            IsShown = true;
        }

        public void Hide()
        {
            IsShown = false;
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
