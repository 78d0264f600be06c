/*
 * Three event types for ad activity. GoogleAdmobEvent carries only user data. The banner and
 * interstitial events also carry an event kind, the sender and the EventArgs passed with an ad
 * callback. Each type takes its own EventId from its own type, so subscribers register for banner
 * and interstitial events separately. Clear and Fill follow the same pattern in all three.
 */
using UnityEngine;

using GameFramework;
using GameFramework.Event;

using System;
using GoogleMobileAds.Api;

namespace GameMain
{
    /// <summary>
    /// 谷歌广告事件
    /// </summary>
    public class GoogleAdmobEvent : GameEventArgs
    {
        public GoogleAdmobEvent(object userdata)
        {
            this.UserData = userdata;
        }

        /// <summary>
        /// 事件号
        /// </summary>
        public static readonly int EventId = typeof(GoogleAdmobEvent).GetHashCode();

        public override int Id => EventId;

        /// <summary>
        /// 用户自定义数据。
        /// </summary>
        public object UserData
        {
            get;
            private set;
        }

        public override void Clear()
        {
            this.UserData = null;
        }

        public GoogleAdmobEvent Fill(GoogleAdmobEvent e)
        {
            this.UserData = e.UserData;
            return this;
        }
    }

    /// <summary>
    /// 谷歌广告事件
    /// </summary>
    public class GoogleAdmobBannerEvent : GameEventArgs
    {
        /// <summary>
        /// Stores the event kind with the callback's sender and arguments, which are kept as given.
        /// </summary>
        public GoogleAdmobBannerEvent(GoogleAdmobEventType data, object userdata, object sender, EventArgs e)
        {
            this.UserData = userdata;
            this.SenderData = sender;
            this.EA = e;
            this.Data = data;
        }

        /// <summary>
        /// 事件号
        /// </summary>
        public static readonly int EventId = typeof(GoogleAdmobBannerEvent).GetHashCode();

        public override int Id => EventId;

        /// <summary>
        /// 用户自定义数据。
        /// </summary>
        public object UserData
        {
            get;
            private set;
        }

        public object SenderData
        {
            get;
            private set;
        }

        /// <summary>
        /// Arguments that came with the ad callback. Clear sets them back to null.
        /// </summary>
        public EventArgs EA
        {
            get;
            private set;
        }

        public GoogleAdmobEventType Data
        {
            get;
            private set;
        }

        /// <summary>
        /// Resets every field, so a cleared event reads as kind OnAdStarted with no sender,
        /// arguments or user data.
        /// </summary>
        public override void Clear()
        {
            this.UserData = null;
            this.Data = GoogleAdmobEventType.OnAdStarted;
            this.SenderData = null;
            this.EA = null;
        }

        /// <summary>
        /// Copies all four fields from the given event and returns this instance, so a new event
        /// can be filled from another.
        /// </summary>
        public GoogleAdmobBannerEvent Fill(GoogleAdmobBannerEvent e)
        {
            this.UserData = e.UserData;
            this.Data = e.Data;
            this.SenderData = e.SenderData;
            this.EA = e.EA;
            return this;
        }
    }

    /// <summary>
    /// 谷歌广告事件
    /// </summary>
    public class GoogleAdmobInterstitialEvent : GameEventArgs
    {
        /// <summary>
        /// Same layout as the banner event. Only the type, and with it the EventId, differ.
        /// </summary>
        public GoogleAdmobInterstitialEvent(GoogleAdmobEventType data, object userdata, object sender, EventArgs e)
        {
            this.UserData = userdata;
            this.SenderData = sender;
            this.EA = e;
            this.Data = data;
        }


        /// <summary>
        /// 事件号
        /// </summary>
        public static readonly int EventId = typeof(GoogleAdmobInterstitialEvent).GetHashCode();

        public override int Id => EventId;

        /// <summary>
        /// 用户自定义数据。
        /// </summary>
        public object UserData
        {
            get;
            private set;
        }

        public object SenderData
        {
            get;
            private set;
        }

        public EventArgs EA
        {
            get;
            private set;
        }

        public GoogleAdmobEventType Data
        {
            get;
            private set;
        }

        /// <summary>
        /// Cleared events also read as OnAdStarted here, not as an empty kind.
        /// </summary>
        public override void Clear()
        {
            this.UserData = null;
            this.Data = GoogleAdmobEventType.OnAdStarted;
            this.SenderData = null;
            this.EA = null;
        }

        public GoogleAdmobInterstitialEvent Fill(GoogleAdmobInterstitialEvent e)
        {
            this.UserData = e.UserData;
            this.Data = e.Data;
            this.SenderData = e.SenderData;
            this.EA = e.EA;
            return this;
        }
    }
}
