// Stand-in for the Google Mobile Ads Unity plugin's ad plumbing (GoogleMobileAds): a load always succeeds one frame later; no network is used.
using System;
using UnityEngine;

namespace GoogleMobileAds
{
    /// <summary>
    /// What every Google ad kind shares: the load that answers on a later frame and the events
    /// raised around it. IsReady says whether a loaded ad is waiting to be shown.
    /// </summary>
    public abstract class AdClient
    {
        private int m_LoadGeneration;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>The ad unit of the last load.</summary>
        protected string AdUnitId { get; set; }

        /// <summary>True from the loaded callback until the ad is shown.</summary>
        protected bool IsReady { get; set; }

        /// <summary>Starts a load; the loaded callback comes on the next frame (a newer load replaces a pending one).</summary>
        protected void StartLoad(string adUnitId, GoogleMobileAds.Api.AdRequest request)
        {
            AdUnitId = adUnitId;
            IsReady = false;
            int generation = ++m_LoadGeneration;
            Debug.Log(string.Format("[GoogleMobileAds stand-in] {0} loading {1}", GetType().Name, adUnitId));
            StandInScheduler.Later(1, () =>
            {
                if (generation != m_LoadGeneration)
                {
                    return;
                }
                IsReady = true;
                Raise(OnAdLoaded, EventArgs.Empty);
            });
        }

        protected void RaiseOpening()
        {
            Raise(OnAdOpening, EventArgs.Empty);
        }

        protected void RaiseClosed()
        {
            Raise(OnAdClosed, EventArgs.Empty);
        }

        protected void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
