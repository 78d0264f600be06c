/*
 * Shows Facebook Audience Network ads and falls back to Google ads when one is not ready. The
 * constructor sets the static Instance and subscribes three game events; outside the editor it
 * then preloads one rewarded video per request key and one interstitial. A button raises
 * FaceBookAdmobCustomEvent with its key as UserData, and the handler stores the event's SenderData
 * in RewardRequestDict and shows the matching ad. ExcuteAdmobReward grants the reward itself by
 * reading that dictionary. A shown video arms OnFocus with a one-shot reload, and an interstitial
 * that is not yet valid is awaited by a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameMain;
using AudienceNetwork;
using GameFramework.Event;
using UnityEngine;
using GameFramework;

namespace HotFix
{
    /// <summary>
    /// Facebook Admob功能热更新逻辑
    /// </summary>
    public class FaceBookAdmobHotFix
    {
        /// <summary>
        /// Points to the most recently constructed instance; the constructor overwrites it before
        /// subscribing.
        /// </summary>
        public static FaceBookAdmobHotFix Instance;

        /// <summary>
        /// 当这个对象获得焦点的时候执行
        /// </summary>
        public Action OnFocus;

        /// <summary>
        /// Passed as the third argument of every preload call. Later reloads fill that same
        /// argument slot with the RewardID stored for the key.
        /// </summary>
        public static string ID = "";
        /// <summary>
        /// Passed as the user id argument of every preload call; it starts empty and nothing in
        /// this class assigns it.
        /// </summary>
        public static string UserID = "";
        public GoogleMobileAds.Api.InterstitialAd CurrentInterstitialAd;
        /// <summary>
        /// Holds the running interstitial wait, so a new wait can stop the old one and at most one
        /// wait started here runs at a time.
        /// </summary>
        public Coroutine CurrentInterstitialAdCoroutine;
        /// <summary>
        /// Counted down with Time.deltaTime, so it is in scaled game seconds; at a time scale of 0
        /// the wait never times out.
        /// </summary>
        public float WaitInterstitialAdTime = 30.0f;
        public float WaitRewardBasedVideoAdTime = 30.0f;
        public static Dictionary<string, Coroutine> CoroutineWaitRewardBasedVideoDict = new Dictionary<string, Coroutine>();

        /// <summary>
        /// Guards the three subscriptions so they happen only once per instance.
        /// </summary>
        public bool IsRegistedEvent
        {
            get;
            private set;
        } = false;

        /// <summary>
        /// 构造
        /// </summary>
        public FaceBookAdmobHotFix()
        {
            Instance = this;
            SubscribeFaceBookAdmobEvent();
        }

        /// <summary>
        /// Maps a request key to the object that asked for the ad. Each new request with the same
        /// key overwrites the previous sender, and nothing here removes entries.
        /// </summary>
        public static Dictionary<string, object> RewardRequestDict = new Dictionary<string, object>();

        /// <summary>
        /// 订阅Admob广告事件
        /// </summary>
        /// <returns></returns>
        public bool SubscribeFaceBookAdmobEvent()
        {
            if (!IsRegistedEvent)
            {
                GameEntry.Event.Subscribe(FaceBookInterstitialAdmobEvent.EventId, OnFaceBookInterstitialAdmobEvent);
                GameEntry.Event.Subscribe(FaceBookRewardVideoAdmobEvent.EventId, OnFaceBookRewardVideoAdmobEvent);
                GameEntry.Event.Subscribe(FaceBookAdmobCustomEvent.EventId, OnAdmobCustomEvent);
                IsRegistedEvent = true;

                //预加载Facebook 广告
                if (!Application.isEditor)
                {
                    // In the editor this class preloads nothing.
                    PreloadAllAdmob();
                }
            }
            return IsRegistedEvent;
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~FaceBookAdmobHotFix()
        {
            if (IsRegistedEvent)
            {
                // Removes the three handlers added in SubscribeFaceBookAdmobEvent, and only when
                // they were added.
                GameEntry.Event.Unsubscribe(FaceBookInterstitialAdmobEvent.EventId, OnFaceBookInterstitialAdmobEvent);
                GameEntry.Event.Unsubscribe(FaceBookRewardVideoAdmobEvent.EventId, OnFaceBookRewardVideoAdmobEvent);
                GameEntry.Event.Unsubscribe(FaceBookAdmobCustomEvent.EventId, OnAdmobCustomEvent);
            }
        }


        /// <summary>
        /// Facebook 插页广告回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnFaceBookInterstitialAdmobEvent(object sender, GameEventArgs e)
        {
            // The as-cast yields null instead of throwing when the argument is another event type.
            FaceBookInterstitialAdmobEvent ne = e as FaceBookInterstitialAdmobEvent;
            if (ne != null)
            {

            }
        }

        /// <summary>
        /// Facebook 激励视频广告回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnFaceBookRewardVideoAdmobEvent(object sender, GameEventArgs e)
        {
            FaceBookRewardVideoAdmobEvent ne = (FaceBookRewardVideoAdmobEvent)e;
            if (ne != null)
            {

            }
        }

        /// <summary>
        /// 预加载所有Facebook广告
        /// </summary>
        public void PreloadAllAdmob()
        {
            /////////////////////奖励视频广告/////////////////////////
            //无限升级按钮
            const string OnClickedAdmobFreeCarFreeUpGraderButton = "YOUR_FACEBOOK_PLACEMENT_ID_01";
            // Each load pairs a placement id with a request key as the last argument. The switch
            // below, ShowRewardBaseVideoAD and ExcuteAdmobReward all look up that key, so it must
            // match their strings exactly.
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedAdmobFreeCarFreeUpGraderButton, UserID, ID, "OnClickedAdmobFreeCarFreeUpGraderButton");
            //二级界面添加飞机
            const string OnClickedRewardBasedVideoAdmobBoxButton = "YOUR_FACEBOOK_PLACEMENT_ID_02";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedRewardBasedVideoAdmobBoxButton, UserID, ID, "OnClickedRewardBasedVideoAdmobBoxButton");
            //购买UI界面免费获得 Item
            const string OnClickedAdmobFreeBuyButton = "YOUR_FACEBOOK_PLACEMENT_ID_03";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedAdmobFreeBuyButton, UserID, ID, "OnClickedAdmobFreeBuyButton");
            //车库无限升级界面购入免费的飞机
            const string OnClickedAdmobBuyCarFreeUpGraderButton = "YOUR_FACEBOOK_PLACEMENT_ID_04";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedAdmobBuyCarFreeUpGraderButton, UserID, ID, "OnClickedAdmobBuyCarFreeUpGraderButton");
            //双倍速度按钮按钮
            const string OnClickedAdmobSpeedButton = "YOUR_FACEBOOK_PLACEMENT_ID_05";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedAdmobSpeedButton, UserID, ID, "OnClickedAdmobSpeedButton");
            //双倍收益界面按钮
            const string OnClickedAdmobIncomeButton = "YOUR_FACEBOOK_PLACEMENT_ID_06";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedAdmobIncomeButton, UserID, ID, "OnClickedAdmobIncomeButton");
            //大转盘界面
            const string OnClickedTurntableAdmobButton = "YOUR_FACEBOOK_PLACEMENT_ID_07";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedTurntableAdmobButton, UserID, ID, "OnClickedTurntableAdmobButton");
            //游戏欢迎UI
            const string OnClickedAdmobWelcomeDoubleIncomeButton = "YOUR_FACEBOOK_PLACEMENT_ID_08";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedAdmobWelcomeDoubleIncomeButton, UserID, ID, "OnClickedAdmobWelcomeDoubleIncomeButton");
            //地图胜利界面三倍产出按钮
            const string OnClickedGameWinAdmobButton = "YOUR_FACEBOOK_PLACEMENT_ID_09";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedGameWinAdmobButton, UserID, ID, "OnClickedGameWinAdmobButton");
            //地图失败界面按钮
            const string OnClickedGameFailAdmobButton = "YOUR_FACEBOOK_PLACEMENT_ID_10";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedGameFailAdmobButton, UserID, ID, "OnClickedGameFailAdmobButton");
            //挖矿结算界面UFO
            const string OnClickedSuperMineResultAdmobButton = "YOUR_FACEBOOK_PLACEMENT_ID_11";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedSuperMineResultAdmobButton, UserID, ID, "OnClickedSuperMineResultAdmobButton");
            //VIPUI免费获得金币
            const string OnClickedFreeGoldButton = "YOUR_FACEBOOK_PLACEMENT_ID_12";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedFreeGoldButton, UserID, ID, "OnClickedFreeGoldButton");
            //VIPUI免费获得钻石
            const string OnClickedFreeDiamondButton = "YOUR_FACEBOOK_PLACEMENT_ID_13";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedFreeDiamondButton, UserID, ID, "OnClickedFreeDiamondButton");
            //基地升级减少剩余时间
            const string OnClickedBaseUpgradeAdmobButton = "YOUR_FACEBOOK_PLACEMENT_ID_14";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedBaseUpgradeAdmobButton, UserID, ID, "OnClickedBaseUpgradeAdmobButton");
            //道具类别的打折按钮（升级按钮打折）
            const string OnClickedRewardBasedVideoAdmobDiscountButton = "YOUR_FACEBOOK_PLACEMENT_ID_15";
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedRewardBasedVideoAdmobDiscountButton, UserID, ID, "OnClickedRewardBasedVideoAdmobDiscountButton");
            //UFO（转盘）
            //UFO和Discount是同一个 Key
            const string OnClickedRewardBasedVideoAdmobUFOButton = "YOUR_FACEBOOK_PLACEMENT_ID_15";
            // Uses the same placement id as the discount button but loads under a different key,
            // so the placement is requested twice, once per key.
            GameEntry.MyFaceBookComponent.LoadRewardedVideo(OnClickedRewardBasedVideoAdmobUFOButton, UserID, ID, "OnClickedRewardBasedVideoAdmobUFOButton");

            /////////////////////插页式广告/////////////////////////

            //介绍界面退出按钮
            const string OnClickedTriggerUIInterstitialAdmobButton = "YOUR_FACEBOOK_PLACEMENT_ID_16";
            // The one interstitial load takes only a placement id and a key, without user ids.
            GameEntry.MyFaceBookComponent.LoadInterstitial(OnClickedTriggerUIInterstitialAdmobButton, "OnClickedTriggerUIInterstitialAdmobButton");
        }

        /// <summary>
        /// Facebook自定义事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnAdmobCustomEvent(object sender, GameEventArgs e)
        {
            // Unlike the as-cast in the interstitial handler, this direct cast throws for a
            // different event type.
            FaceBookAdmobCustomEvent ne = (FaceBookAdmobCustomEvent)e;
            if (ne != null)
            {
                if (ne.UserData != null)
                {
                    // UserData must be a string key; any other type throws at this cast.
                    string data = (string)ne.UserData;
                    Debug.LogError("FaceBook 广告自定义事件UserData：" + data);
                    if (data != null)
                    {
                        // An empty key is ignored, so it neither stores a sender nor reaches the
                        // network check below.
                        if (!string.IsNullOrEmpty(data))
                        {
                            // The sender is stored before the ad is shown so ExcuteAdmobReward can
                            // find it when the completed-video event arrives. A second press
                            // overwrites the first sender.
                            RewardRequestDict[data] = ne.SenderData;
                            // Each rewarded key calls ShowRewardBaseVideoAD with fallback allowed
                            // and ignores the result, because the reward is granted later through
                            // ExcuteAdmobReward. An unknown key shows nothing but still stores its
                            // sender.
                            switch (data)
                            {
                                case "OnClickedAdmobFreeCarFreeUpGraderButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                    }
                                    break;
                                case "OnClickedRewardBasedVideoAdmobBoxButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                        //数据处理 已经写在回调中
                                    }
                                    break;
                                case "OnClickedAdmobFreeBuyButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                    }
                                    break;
                                case "OnClickedAdmobBuyCarFreeUpGraderButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                        //数据处理 已经写在回调中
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
                                case "OnClickedTurntableAdmobButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                    }
                                    break;
                                case "OnClickedAdmobWelcomeDoubleIncomeButton":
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
                                case "OnClickedFreeGoldButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                        //成功后获得金币
                                    }
                                    break;
                                case "OnClickedFreeDiamondButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                        //成功后获得钻石
                                    }
                                    break;
                                case "OnClickedBaseUpgradeAdmobButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                    }
                                    break;
                                case "OnClickedRewardBasedVideoAdmobDiscountButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                    }
                                    break;
                                case "OnClickedRewardBasedVideoAdmobUFOButton":
                                    if (ShowRewardBaseVideoAD(data))
                                    {
                                        //UFO的处理
                                    }
                                    break;
                                case "OnClickedTriggerUIInterstitialAdmobButton":
                                    // The interstitial key is the only one routed to
                                    // ShowInterstitialAdmob.
                                    if (ShowInterstitialAdmob(data))
                                    {
                                      
                                    }
                                    break;
                            }

                            //如果手机当前无法联网
                            if (Application.internetReachability == NetworkReachability.NotReachable)
                            {
                                GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[10].type, Singleton<BaseSystem>.Instance.TipSettingList[10].display, 2f);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 显示激励视频广告
        /// </summary>
        /// <param name="data"></param>
        public bool ShowRewardBaseVideoAD(string data, bool fromOtherAdmob = true)
        {
            // There are four outcomes: a missing key is logged, a null ad is reloaded, a loading
            // ad falls back to Google or keeps loading, and a valid ad is shown. Only the last
            // returns true.
            if (GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict.ContainsKey(data))
            {
                RewardedVideoAd Ad = GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict[data].Admob;
                if (Ad != null)
                {
                    if (Ad.IsValid())
                    {
                        // The pending request list is cleared and then this key is pushed, so the
                        // list holds only the request being shown.
                        GameEntry.MyFaceBookComponent.RewardBasedVideoADRequestLinked.Clear();
                        GameEntry.MyFaceBookComponent.RewardBasedVideoADRequestLinked.Push(data);
                        // The reload reads the dictionary entry when OnFocus runs, not now, and
                        // then clears OnFocus, so it fires at most once per show.
                        OnFocus = () =>
                        {
                            string id = GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict[data].ID;
                            string userId = GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict[data].UserID;
                            string rewardId = GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict[data].RewardID;
                            GameEntry.MyFaceBookComponent.LoadRewardedVideo(id, userId, rewardId, data);
                            OnFocus = null;
                        };
                        // OnFocus is armed before Show is called, so the reload is already in
                        // place when the ad takes over.
                        Ad.Show();

                        // The task count and the AppsFlyer report happen when the ad starts, not
                        // when it completes.
                        TaskManager.Instance.Video();
                        GameEntry.MyAppsFlyer.OnShowFaceBookAdmobRewardVideoAdmob();
                        Debug.LogError("FaceBook 播放激励视频广告：" + data);
                        return true;
                    }
                    else
                    {
                        // With fallback allowed, the pending list is emptied and the Google class
                        // is called with fromOtherAdmob false, which in this class's own method
                        // blocks any further fallback. This method returns false even if Google
                        // shows an ad.
                        if (fromOtherAdmob)
                        {
                            //直接从另外一个Admob广告加载、当前广告正在加载、此时可以先从另外一个Admob获取显示
                            GameEntry.MyFaceBookComponent.RewardBasedVideoADRequestLinked.Clear();
                            GoogleAdmobHotFix.Instance.ShowRewardBaseVideoAD(data, false);
                            Debug.LogError("FaceBook 激励视频广告还没加载完，尝试播放Google 激励视频：" + data);
                        }
                        else
                        {
                            Debug.LogError("FaceBook 激励视频广告还没加载完，继续加载：" + data);
                        }
                        return false;
                    }
                }
                else
                {
                    if (GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict.ContainsKey(data))
                    {
                        // A null ad is reloaded with the ids stored for its key; nothing is shown
                        // this time, and the caller gets false.
                        string id = GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict[data].ID;
                        string userId = GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict[data].UserID;
                        string rewardId = GameEntry.MyFaceBookComponent.RewardBasedVideoAdDict[data].RewardID;
                        GameEntry.MyFaceBookComponent.LoadRewardedVideo(id, userId, rewardId, data);
                        Debug.LogError("FaceBook 激励视频广告为空，重新加载：" + data);
                    }
                    return false;
                }
            }
            else
            {
                // A key that was never loaded is only logged; no load is started for it.
                Debug.LogError("FaceBook 激励视频广告字典不包含：" + data);
                return false;
            }
        }

        private IEnumerator WaitRewardBasedVideoAdmob(FaceBookRewardVideoAdmobData data)
        {
            float waitTime = WaitRewardBasedVideoAdTime;
            while (data.Admob != null)
            {
                if (data.Admob.IsValid())
                {
                    data.Admob.Show();
                    Debug.LogError("FaceBook 等待激励视频广告加载完成，开始显示");
                    yield break;
                }
                else
                {
                    waitTime -= Time.deltaTime;
                    if (waitTime <= 0)
                    {
                        GameEntry.MyFaceBookComponent.LoadRewardedVideo(data.ID, data.UserID, data.RewardID, data.Label);
                        Debug.LogError("FaceBook 等待激励视频广告加载时间过长，重新加载");
                        yield break;
                    }

                    yield return 0;
                }
            }
            Debug.LogError("FaceBook 等待激励视频广告,激励视频广告引用为null，退出协程");
        }


        /// <summary>
        /// 显示插页广告
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fromOtherAdmob"></param>
        /// <returns></returns>
        public bool ShowInterstitialAdmob(string data, bool fromOtherAdmob = true)
        {
            // The outcomes mirror ShowRewardBaseVideoAD, except that a loading interstitial is
            // also awaited by a coroutine and a null entry is not reloaded.
            if (GameEntry.MyFaceBookComponent.InterstitialAdAdDict.ContainsKey(data))
            {
                var interstitialAd = GameEntry.MyFaceBookComponent.InterstitialAdAdDict[data];
                if (interstitialAd != null)
                {
                    if (interstitialAd.IsValid())
                    {
                        interstitialAd.Show();
                        // TriggerUIAdmobCD is set to false each time an interstitial is shown
                        // here, and the wait coroutine does the same.
                        GameEntry.OtherData.TriggerUIAdmobCD = false;
                        GameEntry.MyAppsFlyer.OnShowFaceInterstitialAdmob();

                        Debug.LogError("FaceBook 开始播放UI触发插页广告：" + data);
                        return true;
                    }
                    else
                    {
                        // Stopping the previous wait before starting a new one keeps repeated
                        // requests from stacking several waits that could each show the ad.
                        if (CurrentInterstitialAdCoroutine != null)
                        {
                            GameEntry.MyHotFixComponent.DoStopCoroutime(CurrentInterstitialAdCoroutine);
                        }

                        // The wait data carries the loading ad, so the wait loop shows it once it
                        // is valid, or reloads it on timeout.
                        FaceBookInterstitialAdAdmobData waitData = new FaceBookInterstitialAdAdmobData()
                        {
                            Admob = interstitialAd,
                            ID = GameEntry.MyFaceBookComponent.InterstitialAdAdDict[data].PlacementId,
                            Label = data
                        };
                        // The coroutine runs on MyHotFixComponent because this plain class cannot
                        // start Unity coroutines itself.
                        CurrentInterstitialAdCoroutine = GameEntry.MyHotFixComponent.DoStartCoroutine(WaitInterstitialAdmob(waitData));

                        // The Facebook wait keeps running while Google is asked, so the Facebook
                        // interstitial can still be shown if it becomes valid before the wait
                        // ends.
                        if (fromOtherAdmob)
                        {
                            GoogleAdmobHotFix.Instance.ShowInterstitialAdmob(data, false);
                            Debug.LogError("FaceBook 触发插页广告还没加载完，尝试播放 Google 插页广告：" + data);
                        }
                        else
                        {
                            Debug.LogError("FaceBook UI触发插页广告还没加载完，继续加载：" + data);
                        }
                        return false;
                    }
                }
                else
                {
                    // A null entry holds no placement id to reload it with.
                    Debug.LogError("FaceBook UI触发插页广告为空，无法重新加载：" + data);
                    return false;
                }
            }
            else
            {
                if (GameEntry.MyFaceBookComponent.InterstitialAdAdDict.ContainsKey(data))
                {
                    GameEntry.MyFaceBookComponent.LoadInterstitial(GameEntry.MyFaceBookComponent.InterstitialAdAdDict[data].PlacementId, data);
                    Debug.LogError("FaceBook UI触发插页广告为空，重新加载：" + data);
                }
                return false;
            }
        }

        /// <summary>
        /// Checks the ad every frame. It shows the ad as soon as it is valid; otherwise, after
        /// WaitInterstitialAdTime, it reloads under the same placement id and key and stops.
        /// </summary>
        private IEnumerator WaitInterstitialAdmob(FaceBookInterstitialAdAdmobData data)
        {
            float waitTime = WaitInterstitialAdTime;
            while (data != null && data.Admob != null)
            {
                if (data.Admob.IsValid())
                {
                    data.Admob.Show();
                    GameEntry.OtherData.TriggerUIAdmobCD = false;
                    Debug.LogError("FaceBook 等待UI触发插页广告加载完成，开始显示");
                    yield break;
                }
                else
                {
                    // At 60 frames per second each step removes about 0.0167, so the default of 30
                    // gives up after roughly 1800 frames.
                    waitTime -= Time.deltaTime;
                    if (waitTime <= 0)
                    {
                        GameEntry.MyFaceBookComponent.LoadInterstitial(data.ID, data.Label);
                        Debug.LogError("FaceBook 等待UI触发插页广告加载时间过长，重新加载");
                        yield break;
                    }

                    // Yielding 0 resumes the loop on the next frame.
                    yield return 0;
                }
            }
            Debug.LogError("FaceBook 等待UI触发插页广告,插页广告引用为null，退出协程");
        }
    }
}
