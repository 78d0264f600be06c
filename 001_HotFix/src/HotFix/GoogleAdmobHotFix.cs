/*
 * Connects the game's event system to the Google Mobile Ads reward-video and interstitial units
 * held by GameEntry.MyGoogleAdmobComponent. Constructing the object stores it in the static
 * Instance and subscribes five event handlers. On that first subscription it also registers every
 * ad label with its unit ID. A custom event whose UserData is a label string then reaches the show
 * methods. These look the label up in the component's dictionaries. If the ad is loaded they show
 * it; if its object is null they reload it; if it is still loading they pass the request to
 * FaceBookAdmobHotFix.Instance. After a reward video is shown, OnFocus holds a one-shot reload
 * that the host runs on the next application focus change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GameFramework.Event;

namespace HotFix
{
    public class GoogleAdmobHotFix
    {

        /// <summary>
        /// Always refers to the most recently constructed object, because the constructor assigns
        /// it. Other classes reach this object through it.
        /// </summary>
        public static GoogleAdmobHotFix Instance;
        #region 公共
        public static Dictionary<string, Coroutine> CoroutineWaitRewardBasedVideoDict = new Dictionary<string, Coroutine>();
        /// <summary>
        /// Maps each ad label to the SenderData of the last custom event that asked for it. A
        /// repeat request for the same label overwrites the earlier value, and nothing in this
        /// class removes entries.
        /// </summary>
        public static Dictionary<string, object> RewardRequestDict = new Dictionary<string, object>();
        /// <summary>
        /// One-shot callback. ShowRewardBaseVideoAD sets it and code outside this class invokes it
        /// on a focus change. It reloads the shown video and then sets itself to null, so each
        /// successful show causes at most one reload.
        /// </summary>
        public Action OnFocus;
        /// <summary>
        /// Guards SubscribeGoogleAdmobEvent so the handlers are added once. The finalizer also
        /// reads it to decide whether there is anything to remove.
        /// </summary>
        public bool IsRegistedEvent { get; private set; } = false;
        #endregion

        #region 插页广告
        //插页广告对象
        public InterstitialAd CurrentInterstitialAd;
        //插页广告协程
        public Coroutine CurrentInterstitialAdCoroutine;
        //插页广告加载超时
        public float WaitInterstitialAdTime = 30f;
        #endregion

        #region 激励视频
        public string ID = "ca-app-pub-0000000000000000~0000000000";
        //激励视频加载超时
        public float WaitRewardBasedVideoAdTime = 30f;
        #endregion

        /// <summary>
        /// Instance is assigned before subscribing, so the static reference is already set while
        /// PreloadAllAdmob runs inside SubscribeGoogleAdmobEvent.
        /// </summary>
        public GoogleAdmobHotFix()
        {
            Instance = this;
            SubscribeGoogleAdmobEvent();
        }

        #region 公共
        /// <summary>
        /// Only the first call subscribes and preloads. Later calls change nothing and return true,
        /// because IsRegistedEvent stays set once it is set.
        /// </summary>
        public bool SubscribeGoogleAdmobEvent()
        {
            if (!IsRegistedEvent)
            {
                GameMain.GameEntry.Event.Subscribe(GameMain.GoogleAdmobEvent.EventId, OnReceiveGoogleAdmobEvent);
                GameMain.GameEntry.Event.Subscribe(GameMain.GoogleAdmobBannerEvent.EventId, OnGoogleAdmobBannerEvent);
                GameMain.GameEntry.Event.Subscribe(GameMain.GoogleAdmobInterstitialEvent.EventId, OnGoogleAdmobInterstitialEvent);
                GameMain.GameEntry.Event.Subscribe(GameMain.GoogleAdmobRewardBasedVideoEvent.EventId, OnGoogleAdmobRewardBasedVideoEvent);
                GameMain.GameEntry.Event.Subscribe(GameMain.GoogleAdmobCustomEvent.EventId, OnAdmobCustomEvent);
                IsRegistedEvent = true;
                // Preloading sits inside the guard, so ad units are registered with the component
                // once per object rather than on every call.
                PreloadAllAdmob();
            }
            return IsRegistedEvent;
        }

        /// <summary>
        /// Removes the same five handlers the subscribe step added, and only when that step
        /// actually ran.
        /// </summary>
        ~GoogleAdmobHotFix()
        {
            if (IsRegistedEvent)
            {
                GameMain.GameEntry.Event.Unsubscribe(GameMain.GoogleAdmobEvent.EventId, OnReceiveGoogleAdmobEvent);
                GameMain.GameEntry.Event.Unsubscribe(GameMain.GoogleAdmobBannerEvent.EventId, OnGoogleAdmobBannerEvent);
                GameMain.GameEntry.Event.Unsubscribe(GameMain.GoogleAdmobInterstitialEvent.EventId, OnGoogleAdmobInterstitialEvent);
                GameMain.GameEntry.Event.Unsubscribe(GameMain.GoogleAdmobRewardBasedVideoEvent.EventId, OnGoogleAdmobRewardBasedVideoEvent);
                GameMain.GameEntry.Event.Unsubscribe(GameMain.GoogleAdmobCustomEvent.EventId, OnAdmobCustomEvent);
            }
        }
        #endregion

        #region GoogleAdmob事件接收
        public void OnReceiveGoogleAdmobEvent(object sender, GameEventArgs e)
        {
            // A direct cast throws InvalidCastException for an argument of any other event type.
            // Only a null e reaches the false branch of the check below.
            GameMain.GoogleAdmobEvent ne = (GameMain.GoogleAdmobEvent)e;
            if (null != ne)
            {
                GameMain.GoogleAdmobData data = (GameMain.GoogleAdmobData)ne.UserData;
                if (data != null)
                {
                    switch (data.name)
                    {
                        case "ca-app-pub-0000000000000000/0000000001":
                            break;
                        case "ca-app-pub-0000000000000000/0000000002":
                            break;
                        case "ca-app-pub-0000000000000000/0000000003":
                            break;
                        case "ca-app-pub-0000000000000000/0000000004":
                            break;
                        case "ca-app-pub-0000000000000000/0000000005":
                            break;
                        case "ca-app-pub-0000000000000000/0000000006":
                            break;
                        case "ca-app-pub-0000000000000000/0000000007":
                            break;
                        case "ca-app-pub-0000000000000000/0000000008":
                            break;
                        case "ca-app-pub-0000000000000000/0000000009":
                            break;
                        case "ca-app-pub-0000000000000000/0000000010":
                            break;
                        case "ca-app-pub-0000000000000000/0000000011":
                            break;
                        case "ca-app-pub-0000000000000000/0000000012":
                            break;
                        case "ca-app-pub-0000000000000000/0000000013":
                            break;
                        case "ca-app-pub-0000000000000000/0000000014":
                            break;
                        case "ca-app-pub-0000000000000000/0000000015":
                            break;
                        case "ca-app-pub-0000000000000000/0000000016":
                            break;
                        default:
                            break;

                    }

                }
            }
        }
        #endregion
        #region GoogleAdmob事件接收
        public void OnGoogleAdmobBannerEvent(object sender, GameEventArgs e)
        {
            GameMain.GoogleAdmobBannerEvent ne = (GameMain.GoogleAdmobBannerEvent)e;
            if (null != ne)
            {

            }
        }
        public void OnGoogleAdmobInterstitialEvent(object sender, GameEventArgs e)
        {
            GameMain.GoogleAdmobInterstitialEvent ne = (GameMain.GoogleAdmobInterstitialEvent)e;
            if (null != ne)
            {

            }
        }
        public void OnGoogleAdmobRewardBasedVideoEvent(object sender, GameEventArgs e)
        {
            GameMain.GoogleAdmobRewardBasedVideoEvent ne = (GameMain.GoogleAdmobRewardBasedVideoEvent)e;
            if (null != ne)
            {

            }
        }
        #endregion

        #region 加载Admob广告
        /// <summary>
        /// Registers only the set in LoadNormalAdmob; LoadTestAdmob is not called from here.
        /// </summary>
        public void PreloadAllAdmob()
        {
            LoadNormalAdmob();
        }

        //test的ID
        public void LoadTestAdmob()
        {
            //激励视频
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedAdmobFreeCarFreeUpGraderButton");
            // Every reward label in this list is paired with one shared unit ID. The label strings
            // are the same ones dispatched in OnAdmobCustomEvent.
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedRewardBasedVideoAdmobBoxButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedAdmobFreeBuyButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedAdmobBuyCarFreeUpGraderButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedAdmobSpeedButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedAdmobIncomeButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedTurntableAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedAdmobWelcomeDoubleIncomeButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedGameWinAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedGameFailAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedSuperMineResultAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedFreeGoldButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedFreeDiamondButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedBaseUpgradeAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-3940256099942544/5224354917", "OnClickedRewardBasedVideoAdmobDiscountButton");
            //插页广告
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadInterstitial("ca-app-pub-3940256099942544/1033173712", "OnClickedTriggerUIInterstitialAdmobButton");   //触发插页广告

        }
        //正式的ID
        public void LoadNormalAdmob()
        {

            //激励视频
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000001", "OnClickedAdmobFreeCarFreeUpGraderButton");
            // ShowRewardBaseVideoAD looks each label up in RewardBasedVideoAdDict, so the label
            // strings here and in the switch of OnAdmobCustomEvent must match character for
            // character. A label that differs is never shown.
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000002", "OnClickedRewardBasedVideoAdmobBoxButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000003", "OnClickedAdmobFreeBuyButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000004", "OnClickedAdmobBuyCarFreeUpGraderButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000005", "OnClickedAdmobSpeedButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000006", "OnClickedAdmobIncomeButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000007", "OnClickedTurntableAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000008", "OnClickedAdmobWelcomeDoubleIncomeButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000009", "OnClickedGameWinAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000010", "OnClickedGameFailAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000011", "OnClickedSuperMineResultAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000012", "OnClickedFreeGoldButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000013", "OnClickedFreeDiamondButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000014", "OnClickedBaseUpgradeAdmobButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000015", "OnClickedRewardBasedVideoAdmobDiscountButton");
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo("ca-app-pub-0000000000000000/0000000015", "OnClickedRewardBasedVideoAdmobUFOButton");
            //插页广告
            GameMain.GameEntry.MyGoogleAdmobComponent.LoadInterstitial("ca-app-pub-0000000000000000/0000000016", "OnClickedTriggerUIInterstitialAdmobButton");   //触发插页广告  


        }
        #endregion



        #region 自定义事件接收
        /// <summary>
        /// Handles a request to show an ad: UserData carries the label and SenderData identifies
        /// the requester. The cast to string throws if UserData holds another type. An empty string
        /// passes the null test but is then dropped without showing anything.
        /// </summary>
        public void OnAdmobCustomEvent(object sender, GameEventArgs e)
        {
            GameMain.GoogleAdmobCustomEvent ne = (GameMain.GoogleAdmobCustomEvent)e;
            if (null != ne)
            {
                if (ne.UserData != null)
                {
                    string data = (string)ne.UserData;
                    // Logs through LogError even on normal requests, so every ad request appears
                    // in error-level output.
                    Debug.LogError("Google 广告自定义事件UserData：" + data);
                    if (data != null && !string.IsNullOrEmpty(data))
                    {
                        // Recorded for every non-empty label before any case runs. That includes
                        // labels no case matches and requests whose ad then fails to show.
                        RewardRequestDict[data] = ne.SenderData;
                        // Every reward label calls ShowRewardBaseVideoAD with the default
                        // fromOtherAdmob true, so a video that is still loading is passed to
                        // FaceBookAdmobHotFix. The single interstitial label goes to
                        // ShowInterstitialAdmob. The returned bool is never acted on, and an
                        // unmatched label shows nothing.
                        switch (data)
                        {
                            case "OnClickedFreeDiamondButton":
                                if (ShowRewardBaseVideoAD(data))
                                {
                                }
                                break;
                            case "OnClickedAdmobFreeCarFreeUpGraderButton":
                                if (ShowRewardBaseVideoAD(data))
                                {
                                }
                                break;
                            case "OnClickedRewardBasedVideoAdmobDiscountButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedAdmobBuyCarFreeUpGraderButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedFreeGoldButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedGameWinAdmobButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedGameFailAdmobButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedSuperMineResultAdmobButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedAdmobWelcomeDoubleIncomeButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedAdmobSpeedButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedAdmobIncomeButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedBaseUpgradeAdmobButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedTurntableAdmobButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedAdmobFreeBuyButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedRewardBasedVideoAdmobBoxButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;
                            case "OnClickedRewardBasedVideoAdmobUFOButton":
                                if (ShowRewardBaseVideoAD(data))
                                {

                                }
                                break;

                            // The only interstitial label. It matches the label passed to
                            // LoadInterstitial in both load lists.
                            case "OnClickedTriggerUIInterstitialAdmobButton":
                                if (ShowInterstitialAdmob(data))
                                {
                                }
                                break;
                        }
                        // Runs after the switch whatever the show call returned. With no
                        // connection the player sees the tip even though a show attempt was
                        // already made. The tip type and text come from the entry at index 10 of
                        // TipSettingList.
                        if (Application.internetReachability == NetworkReachability.NotReachable)
                        {
                            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[10].type, Singleton<BaseSystem>.Instance.TipSettingList[10].display);
                        }

                    }
                }
            }
        }
        #endregion
        #region 显示广告
        #region 播放激励视频
        /// <summary>
        /// 加载并播放激励视频广告
        /// </summary>
        /// <param name="data"></param>
        public bool ShowRewardBaseVideoAD(string data, bool fromOtherAdmob = true)
        {
            // There are four outcomes. An unknown label logs and returns false. A null ad object
            // is reloaded and returns false. A loaded ad is shown and returns true. An unloaded ad
            // may be passed to the other network and returns false. So a false result does not
            // mean no video played, because the hand-off can still show one.
            if (GameMain.GameEntry.MyGoogleAdmobComponent.RewardBasedVideoAdDict.ContainsKey(data))
            {
                RewardBasedVideoAd rewardBasedVideoAd = GameMain.GameEntry.MyGoogleAdmobComponent.RewardBasedVideoAdDict[data].Admob;
                if (rewardBasedVideoAd != null)
                {
                    if (rewardBasedVideoAd.IsLoaded())
                    {
                        // Emptied and then given this label, so while the video plays the request
                        // stack holds exactly one entry. Any label left from an earlier request is
                        // discarded.
                        GameMain.GameEntry.MyGoogleAdmobComponent.RewardBasedVideoADRequestLinked.Clear();
                        GameMain.GameEntry.MyGoogleAdmobComponent.RewardBasedVideoADRequestLinked.Push(data);
                        // The lambda captures data, not the entry. The reload reads this label's
                        // UintID from the dictionary when the lambda runs, not when it was
                        // created. Assigning OnFocus replaces any reload still pending from an
                        // earlier show.
                        OnFocus = () =>
                        {
                            GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo(GameMain.GameEntry.MyGoogleAdmobComponent.RewardBasedVideoAdDict[data].UintID, data);
                            OnFocus = null;
                        };
                        // The task counter and the analytics call come after Show, so they are
                        // recorded once for each show that went ahead.
                        rewardBasedVideoAd.Show();
                        TaskManager.Instance.Video();
                        GameMain.GameEntry.MyAppsFlyer.OnShowGoogleRewardVideoAdmob();
                        Debug.LogError("Google 播放激励视频广告：" + data);
                        return true;
                    }
                    else
                    {
                        if (fromOtherAdmob)
                        {
                            // Cleared before the hand-off, so no Google label stays queued while
                            // the other network handles the request.
                            GameMain.GameEntry.MyGoogleAdmobComponent.RewardBasedVideoADRequestLinked.Clear();
                            // Passes fromOtherAdmob false. In this class that value stops any
                            // further hand-off and only logs that loading continues.
                            FaceBookAdmobHotFix.Instance.ShowRewardBaseVideoAD(data, false);
                            Debug.LogError("Google 激励视频广告还没加载完，尝试播放 FaceBook 激励视频：" + data);
                        }
                        else
                        {
                            Debug.LogError("Google 激励视频广告还没加载完，继续加载：" + data);
                        }

                        // Returns false even when the hand-off to the other network does show a
                        // video.
                        return false;
                    }
                }
                else
                {
                    // A null ad object means the label is known but nothing is ready. Reloading
                    // from the entry's UintID with the same label refreshes it for a later
                    // request, while this request fails.
                    GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo(GameMain.GameEntry.MyGoogleAdmobComponent.RewardBasedVideoAdDict[data].UintID, data);
                    Debug.LogError("Google 激励视频广告为空，重新加载：" + data);
                    return false;
                }
            }
            else
            {
                Debug.LogError("Google 激励视频广告字典不包含：" + data);
                return false;
            }
        }
        /// <summary>
        /// Coroutine that checks the entry once per frame until its ad loads, the time budget runs
        /// out, or Admob becomes null. Example: with the default 30 s at a steady 60 fps, deltaTime
        /// is about 0.0167 s, so the reload happens after roughly 1800 frames.
        /// </summary>
        IEnumerator WaitRewardBasedVideoAdmob(GoogleRewardBasedVideoAdData data)
        {
            float waitTime = WaitRewardBasedVideoAdTime;
            while (data.Admob != null)
            {
                if (data.Admob.IsLoaded())
                {
                    data.Admob.Show();
                    // Handlers are attached right after Show on every successful pass. Running
                    // this twice for one ad object attaches each handler twice, and each event is
                    // then logged twice.
                    data.Admob.OnAdLoaded += OnRewardBasedVideoLoad;
                    data.Admob.OnAdOpening += OnRewardBasedVideoOpening;
                    data.Admob.OnAdClosed += OnRewardBasedVideoClose;
                    data.Admob.OnAdLeavingApplication += OnRewardBasedVideoLeavingApplication;
                    data.Admob.OnAdFailedToLoad += OnRewardBasedVideoOnAdFailedToLoad;
                    data.Admob.OnAdStarted += OnRewardBasedVideoOnAdStarted;
                    data.Admob.OnAdRewarded += OnRewardBasedVideoOnAdRewarded;
                    data.Admob.OnAdCompleted += OnRewardBasedVideoOnAdCompleted;
                    Debug.LogError("Google 等待激励视频广告加载完成，开始显示");
                    yield break;
                }
                else
                {
                    waitTime -= Time.deltaTime;
                    if (waitTime <= 0)
                    {
                        // On timeout it reloads using the entry's unit ID and label and ends. It
                        // does not wait for the new load, so showing that ad needs another
                        // request.
                        GameMain.GameEntry.MyGoogleAdmobComponent.LoadRewardBasedVideo(data.UintID, data.Label);
                        Debug.LogError("Google 等待激励视频广告加载时间过长，重新加载");
                        yield break;
                    }
                    else
                    {
                        // yield return 0 resumes on the next frame, which is why subtracting
                        // Time.deltaTime each pass counts real elapsed time.
                        yield return 0;
                    }

                }
            }
            // Reached only when the loop condition fails: Admob was null at the start or became
            // null between frames.
            Debug.LogError("Google 等待激励视频广告,激励视频广告引用为null，退出协程");
        }
        #endregion

        #region 播放插页广告
        /// <summary>
        /// 加载并播放插页广告
        /// </summary>
        /// <param name="data"></param>
        public bool ShowInterstitialAdmob(string data, bool fromOtherAdmob = true)
        {
            // Uses the same lookup order as ShowRewardBaseVideoAD, but against
            // InterstitialAdAdDict. A shown interstitial leaves the request stack and OnFocus
            // alone. Instead it attaches the logging handlers and clears TriggerUIAdmobCD.
            if (GameMain.GameEntry.MyGoogleAdmobComponent.InterstitialAdAdDict.ContainsKey(data))
            {
                InterstitialAd interstitialAd = GameMain.GameEntry.MyGoogleAdmobComponent.InterstitialAdAdDict[data].Admob;
                if (interstitialAd != null)
                {
                    if (interstitialAd.IsLoaded())
                    {
                        interstitialAd.Show();
                        // Attached after each successful Show. Each later show of the same ad
                        // object adds another copy of every handler.
                        interstitialAd.OnAdLoaded += OnInterstitialLoad;
                        interstitialAd.OnAdOpening += OnInterstitialOpening;
                        interstitialAd.OnAdClosed += OnInterstitialClose;
                        interstitialAd.OnAdLeavingApplication += OnInterstitialLeavingApplication;
                        interstitialAd.OnAdFailedToLoad += OnInterstitialOnAdFailedToLoad;
                        // Cleared only when an ad is actually shown; the hand-off and reload paths
                        // leave the flag unchanged.
                        GameMain.GameEntry.OtherData.TriggerUIAdmobCD = false;
                        GameMain.GameEntry.MyAppsFlyer.OnShowGoogleInterstitialAdmob();
                        Debug.LogError("Google 开始播放UI触发插页广告：" + data);
                        return true;
                    }
                    else
                    {
                        if (fromOtherAdmob)
                        {
                            if (fromOtherAdmob)
                            {
                                // The request is passed to FaceBookAdmobHotFix with fromOtherAdmob
                                // false, and this method still returns false.
                                FaceBookAdmobHotFix.Instance.ShowInterstitialAdmob(data, false);
                                Debug.LogError("Google 触发插页广告还没加载完，尝试播放 FaceBook 插页广告：" + data);
                            }
                            else
                            {
                                Debug.LogError("Google UI触发插页广告还没加载完，继续加载：" + data);
                            }
                        }

                        return false;
                    }
                }
                else
                {
                    // Reloads the entry from its stored UintID. This request fails, and a later
                    // one can show the refreshed ad.
                    GameMain.GameEntry.MyGoogleAdmobComponent.LoadInterstitial(GameMain.GameEntry.MyGoogleAdmobComponent.InterstitialAdAdDict[data].UintID);
                    Debug.LogError("Google UI触发插页广告为空，重新加载：" + data);
                    return false;
                }
            }
            else
            {
                Debug.LogError("Google UI触发插页广告字典不包含：" + data);
                return false;
            }
        }

        /// <summary>
        /// Checks the ad once per frame like WaitRewardBasedVideoAdmob, with WaitInterstitialAdTime
        /// as its budget. A null data ends the loop at once and goes straight to the final log.
        /// </summary>
        IEnumerator WaitInterstitialAdmob(InterstitialAdData data)
        {
            float waitTime = WaitInterstitialAdTime;
            while (data != null && data.Admob != null)
            {
                if (data.Admob.IsLoaded())
                {
                    data.Admob.Show();
                    data.Admob.OnAdLoaded += OnInterstitialLoad;
                    data.Admob.OnAdOpening += OnInterstitialOpening;
                    data.Admob.OnAdClosed += OnInterstitialClose;
                    data.Admob.OnAdLeavingApplication += OnInterstitialLeavingApplication;
                    data.Admob.OnAdFailedToLoad += OnInterstitialOnAdFailedToLoad;
                    // Cleared as in ShowInterstitialAdmob, but only once the waited-for ad has
                    // actually been shown.
                    GameMain.GameEntry.OtherData.TriggerUIAdmobCD = false;
                    Debug.LogError("Google 等待UI触发插页广告加载完成，开始显示");
                    yield break;
                }
                else
                {
                    waitTime -= Time.deltaTime;
                    if (waitTime <= 0)
                    {
                        GameMain.GameEntry.MyGoogleAdmobComponent.LoadInterstitial(data.UintID, data.Label);
                        Debug.LogError("Google 等待UI触发插页广告加载时间过长，重新加载");
                        yield break;
                    }
                    else
                    {
                        yield return 0;
                    }
                }
            }
            Debug.LogError("Google 等待UI触发插页广告,插页广告引用为null，退出协程");
        }
        #endregion

        #region 插页广告回调
        /// <summary>
        /// Each interstitial callback only writes the sender and event arguments to the error log;
        /// none changes game state.
        /// </summary>
        public void OnInterstitialLoad(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnInterstitialLoad : {0},{1}", sender, e));
        }
        public void OnInterstitialOpening(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnInterstitialOpening : {0},{1}", sender, e));
        }
        public void OnInterstitialClose(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnInterstitialClose : {0},{1}", sender, e));
        }
        public void OnInterstitialLeavingApplication(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnInterstitialLeavingApplication : {0},{1}", sender, e));
        }
        public void OnInterstitialOnAdFailedToLoad(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnInterstitialOnAdFailedToLoad : {0},{1}", sender, e));
        }
        #endregion
        #region 激励视频回调

        /// <summary>
        /// The reward-video callbacks, including the rewarded and completed ones, only write the
        /// sender and event arguments to the error log.
        /// </summary>
        public void OnRewardBasedVideoLoad(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnRewardBasedVideoLoad : {0},{1}", sender, e));
        }
        public void OnRewardBasedVideoOpening(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnRewardBasedVideoOpening : {0},{1}", sender, e));
        }
        public void OnRewardBasedVideoClose(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnRewardBasedVideoClose : {0},{1}", sender, e));
        }
        public void OnRewardBasedVideoLeavingApplication(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnRewardBasedVideoLeavingApplication : {0},{1}", sender, e));

        }
        public void OnRewardBasedVideoOnAdFailedToLoad(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnRewardBasedVideoOnAdFailedToLoad : {0},{1}", sender, e));

        }
        public void OnRewardBasedVideoOnAdStarted(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnRewardBasedVideoOnAdStarted : {0},{1}", sender, e));

        }
        public void OnRewardBasedVideoOnAdRewarded(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnRewardBasedVideoOnAdRewarded : {0},{1}", sender, e));
        }
        public void OnRewardBasedVideoOnAdCompleted(object sender, EventArgs e)
        {
            Debug.LogError(string.Format("热更层GoogleAdmobHotFix.OnRewardBasedVideoOnAdCompleted : {0},{1}", sender, e));

        }
        #endregion
        #endregion
    }
}
