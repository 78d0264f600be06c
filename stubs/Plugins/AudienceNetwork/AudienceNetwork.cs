// Stand-in for Facebook's Audience Network Unity SDK (AudienceNetwork): banner, interstitial and rewarded video ads that load and play on later frames; no network is used.
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    public delegate void FBRewardedVideoAdBridgeCallback();
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

    /// <summary>Banner sizes.</summary>
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }

    /// <summary>Where a banner sits.</summary>
    public enum AdPosition
    {
        CUSTOM,
        TOP,
        BOTTOM
    }

    /// <summary>Server-side reward data of a rewarded video.</summary>
    public class RewardData
    {
        public string UserId;
        public string Currency;
    }

    /// <summary>Common to the ad kinds: placement, disposal.</summary>
    public abstract class AudienceNetworkAd
    {
        protected AudienceNetworkAd(string placementId)
        {
            PlacementId = placementId;
        }

        public string PlacementId { get; private set; }

        /// <summary>True after Dispose: the ad no longer loads, shows or calls back.</summary>
        public bool IsDisposed { get; private set; }

        public void Register(GameObject gameObject)
        {
        }

        public virtual void Dispose()
        {
            IsDisposed = true;
        }

        /// <summary>Calls a callback on a later frame unless the ad is disposed by then.</summary>
        protected void Later(int frames, System.Action callback)
        {
            StandInScheduler.Later(frames, () =>
            {
                if (!IsDisposed && callback != null)
                {
                    callback();
                }
            });
        }

        private bool m_Loaded;

        /// <summary>True from the frame a load finishes until the ad is shown or disposed.</summary>
        public bool IsValid()
        {
            return m_Loaded && !IsDisposed;
        }

        /// <summary>Loads: on the next frame the ad is valid and didLoad is called.</summary>
        protected void LoadLater(System.Action didLoad)
        {
            Later(1, () =>
            {
                m_Loaded = true;
                didLoad();
            });
        }

        /// <summary>Uses up a loaded ad for a show; false when none is loaded.</summary>
        protected bool TakeLoaded(string kind)
        {
            if (!IsValid())
            {
                return false;
            }
            m_Loaded = false;
            Debug.Log("[AudienceNetwork stand-in] " + kind + " shown: " + PlacementId);
            return true;
        }
    }

    /// <summary>A banner: LoadAd calls AdViewDidLoad on the next frame.</summary>
    public class AdView : AudienceNetworkAd
    {
        public FBAdViewBridgeCallback AdViewDidLoad;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public FBAdViewBridgeCallback AdViewWillLogImpression;
        public FBAdViewBridgeCallback AdViewDidClick;

        public AdView(string placementId, AdSize size) : base(placementId)
        {
        }

        public void LoadAd()
        {
            Later(1, () =>
            {
                if (AdViewDidLoad != null)
                {
                    AdViewDidLoad();
                }
            });
        }

        public bool Show(double y)
        {
            return true;
        }

        public bool Show(AdPosition position)
        {
            return true;
        }

        /// <summary>A banner tests true until disposed.</summary>
        public static implicit operator bool(AdView adView)
        {
            return adView != null && !adView.IsDisposed;
        }
    }

    /// <summary>
    /// A full-screen ad: LoadAd calls InterstitialAdDidLoad on the next frame (IsValid then true);
    /// Show on a valid ad calls WillLogImpression, then interstitialAdDidClose, one frame apart.
    /// </summary>
    public class InterstitialAd : AudienceNetworkAd
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;
        public FBInterstitialAdBridgeCallback interstitialAdDidClose;
        public FBInterstitialAdBridgeCallback interstitialAdActivityDestroyed;

        public InterstitialAd(string placementId) : base(placementId)
        {
        }

        public void LoadAd()
        {
            LoadLater(() => InterstitialAdDidLoad?.Invoke());
        }

        public bool Show()
        {
            if (!TakeLoaded("InterstitialAd"))
            {
                return false;
            }
            Later(1, () => InterstitialAdWillLogImpression?.Invoke());
            Later(2, () => interstitialAdDidClose?.Invoke());
            return true;
        }
    }

    /// <summary>
    /// A rewarded video: LoadAd calls RewardedVideoAdDidLoad on the next frame (IsValid then true);
    /// Show on a valid ad calls, one frame apart, WillLogImpression, DidSucceed (the reward is
    /// validated) and DidClose.
    /// </summary>
    public class RewardedVideoAd : AudienceNetworkAd
    {
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad;
        public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillLogImpression;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClick;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidSucceed;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidFail;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose;
        public FBRewardedVideoAdBridgeCallback rewardedVideoAdActivityDestroyed;

        public RewardedVideoAd(string placementId) : base(placementId)
        {
        }

        public RewardedVideoAd(string placementId, RewardData rewardData) : base(placementId)
        {
        }

        public void LoadAd()
        {
            LoadLater(() => RewardedVideoAdDidLoad?.Invoke());
        }

        public bool Show()
        {
            if (!TakeLoaded("RewardedVideoAd"))
            {
                return false;
            }
            Later(1, () => RewardedVideoAdWillLogImpression?.Invoke());
            Later(2, () => RewardedVideoAdDidSucceed?.Invoke());
            Later(3, () => RewardedVideoAdDidClose?.Invoke());
            return true;
        }
    }
}
