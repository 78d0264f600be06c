/*
 * Turns a completed rewarded-video event into the matching in-game reward. The constructor
 * subscribes OnExcuteAdmobRewardEvent once, guarded by IsRegistedEvent, and the finalizer removes
 * it again. The handler acts only on the completed-video label, reads the event's UserData as a
 * request key and switches on it. Some keys reach their target through the RewardRequestDict of
 * GoogleAdmobHotFix or FaceBookAdmobHotFix, chosen by HotFixEntry.m_admobType and filled when the
 * ad was requested. The rest call a current form, a singleton or a GameEntry component directly.
 */
using System;
using GameMain;
using GameFramework.Event;
using GoogleMobileAds.Api;
using UnityEngine;
using GameFramework;

namespace HotFix
{
    /// <summary>
    /// 处理Admob广告奖励
    /// </summary>
    public class ExcuteAdmobReward
    {
        /// <summary>
        /// Set once the handler is subscribed. Only this class changes it and nothing here resets
        /// it, so after the first subscription every later call is a no-op.
        /// </summary>
        public bool IsRegistedEvent
        {
            get;
            private set;
        } = false;

        /// <summary>
        /// 构造
        /// </summary>
        public ExcuteAdmobReward()
        {
            // Subscribing in the constructor makes the handler live as soon as the object exists,
            // with no separate start call needed.
            SubscribeExcuteAdmobRewardEvent();
        }

        /// <summary>
        /// 订阅Admob广告事件
        /// </summary>
        /// <returns></returns>
        public bool SubscribeExcuteAdmobRewardEvent()
        {
            // The flag keeps repeat calls from adding the same handler a second time to the event
            // system.
            if (!IsRegistedEvent)
            {
                GameEntry.Event.Subscribe(ExcuteAdmobRewardEvent.EventId, OnExcuteAdmobRewardEvent);
                IsRegistedEvent = true;
            }
            // The flag is already set when this line runs, so the method returns true on every
            // call.
            return IsRegistedEvent;
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~ExcuteAdmobReward()
        {
            // Removes the handler only if the flag shows it was added, using the same event id and
            // method as the constructor's subscription.
            if (IsRegistedEvent)
            {
                GameEntry.Event.Unsubscribe(ExcuteAdmobRewardEvent.EventId, OnExcuteAdmobRewardEvent);
            }
        }

        /// <summary>
        /// 当获取到奖励的时候调用
        /// 请注意直接调用的功能如UI关闭等，兼容性不好，尽量通过消息调用UIform功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnExcuteAdmobRewardEvent(object sender, GameEventArgs e)
        {
            Debug.LogError("处理观看广告成功后获取奖励");
            // This is a direct cast: a null argument becomes null and is stopped by the check
            // below, while an argument of another event type throws.
            ExcuteAdmobRewardEvent ne = (ExcuteAdmobRewardEvent)e;
            if (ne != null)
            {
                // UserData carries the request key, the same string the ad provider classes use as
                // their dictionary key. A non-string value throws here; a null one is skipped two
                // checks further down.
                string request = (string)ne.UserData;
                // Only the completed-video label grants a reward; any other label arriving under
                // the same event id, or an empty one, is ignored.
                if (!string.IsNullOrEmpty(ne.Label) && ne.Label == "OnRewardBasedVideoOnAdCompleted")
                {
                    if (!string.IsNullOrEmpty(request))
                    {
                        Debug.LogError("观看广告成功后获取奖励：" + request);
                        // Each case matches one request key; a key with no case falls through
                        // without any reward.
                        switch (request)
                        {
                            // The free-upgrade reward goes to the UpCarUIForm that asked for the
                            // ad, stored under this key in the provider's RewardRequestDict.
                            // FaceBookAdmobHotFix.OnAdmobCustomEvent writes the event's SenderData
                            // there before showing the ad.
                            case "OnClickedAdmobFreeCarFreeUpGraderButton":
                                {
                                    // m_admobType picks which provider's dictionary holds the
                                    // sender; any value other than the two listed grants nothing.
                                    switch (HotFixEntry.m_admobType)
                                    {
                                        case CurrentAdmobType.GoogleAdmob:
                                            if (GoogleAdmobHotFix.RewardRequestDict.ContainsKey(request))
                                            {
                                                // The cast throws if a different type was stored
                                                // under this key; a stored null passes the cast and
                                                // is skipped by the check below.
                                                UpCarUIForm form = (UpCarUIForm)GoogleAdmobHotFix.RewardRequestDict[request];
                                                if (form != null)
                                                {
                                                    form.ExcuteAD();
                                                }
                                            }
                                            break;
                                        case CurrentAdmobType.FaceBookAdmob:
                                            if (FaceBookAdmobHotFix.RewardRequestDict.ContainsKey(request))
                                            {
                                                UpCarUIForm form = (UpCarUIForm)FaceBookAdmobHotFix.RewardRequestDict[request];
                                                if (form != null)
                                                {
                                                    form.ExcuteAD();
                                                }
                                            }
                                            break;
                                    }
                                }
                                break;
                            // The box button follows the same path as the free-upgrade key and
                            // ends in the same UpCarUIForm.ExcuteAD call.
                            case "OnClickedRewardBasedVideoAdmobBoxButton":
                                {
                                    switch (HotFixEntry.m_admobType)
                                    {
                                        case CurrentAdmobType.GoogleAdmob:
                                            if (GoogleAdmobHotFix.RewardRequestDict.ContainsKey(request))
                                            {
                                                UpCarUIForm form = (UpCarUIForm)GoogleAdmobHotFix.RewardRequestDict[request];
                                                if (form != null)
                                                {
                                                    form.ExcuteAD();
                                                }
                                            }
                                            break;
                                        case CurrentAdmobType.FaceBookAdmob:
                                            if (FaceBookAdmobHotFix.RewardRequestDict.ContainsKey(request))
                                            {
                                                UpCarUIForm form = (UpCarUIForm)FaceBookAdmobHotFix.RewardRequestDict[request];
                                                if (form != null)
                                                {
                                                    form.ExcuteAD();
                                                }
                                            }
                                            break;
                                    }
                                }
                                break;
                            case "OnClickedFreeDiamondButton":
                                // The null-conditional call drops the reward silently when no VIP
                                // form is current.
                                VIPUIForm.Current?.ExcuteAdmonReward();
                                break;
                            // The discount reward has two possible targets, chosen by
                            // OtherFrameWorkDataComponent.CurrentClickedAdmobType. Either one is
                            // reached only when the key is present in the chosen provider's
                            // dictionary.
                            case "OnClickedRewardBasedVideoAdmobDiscountButton":
                                {
                                    switch (HotFixEntry.m_admobType)
                                    {
                                        case CurrentAdmobType.GoogleAdmob:
                                            if (GoogleAdmobHotFix.RewardRequestDict.ContainsKey(request))
                                            {
                                                // Any type other than Diamond goes to the base view
                                                // form together with that type; Diamond instead uses
                                                // the ItemRender stored as the sender.
                                                if (OtherFrameWorkDataComponent.CurrentClickedAdmobType != BaseUpgradeAdmob.Diamond)
                                                {
                                                    BaseViewUIForm.Current.ExcuteClickedDiscountUpgradeButton(OtherFrameWorkDataComponent.CurrentClickedAdmobType);
                                                }
                                                else
                                                {
                                                    ItemRender itemRender = (ItemRender)GoogleAdmobHotFix.RewardRequestDict[request];
                                                    if (itemRender != null)
                                                    {
                                                        itemRender.ExcuteDiscount();
                                                    }
                                                }
                                            }
                                            break;
                                        case CurrentAdmobType.FaceBookAdmob:
                                            if (FaceBookAdmobHotFix.RewardRequestDict.ContainsKey(request))
                                            {
                                                if (OtherFrameWorkDataComponent.CurrentClickedAdmobType != BaseUpgradeAdmob.Diamond)
                                                {
                                                    BaseViewUIForm.Current.ExcuteClickedDiscountUpgradeButton(OtherFrameWorkDataComponent.CurrentClickedAdmobType);
                                                }
                                                else
                                                {
                                                    ItemRender itemRender = (ItemRender)FaceBookAdmobHotFix.RewardRequestDict[request];
                                                    if (itemRender != null)
                                                    {
                                                        itemRender.ExcuteDiscount();
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }
                                break;
                            case "OnClickedFreeGoldButton":
                                // The free-gold reward runs the VIP form's timed free click, and
                                // it is again skipped when no VIP form is current.
                                VIPUIForm.Current?.TimeFreeClick();
                                break;
                            case "OnClickedGameWinAdmobButton":
                                // The win form's ads button handler is called with null as its
                                // argument.
                                GameWinUIForm.Current?.AdsButtonClick(null);
                                break;
                            case "OnClickedGameFailAdmobButton":
                                // The fail screen's retry goes through the Google ad component's
                                // replay method rather than through a form.
                                GameEntry.MyGoogleAdmobComponent.ReplayBossBattle();
                                break;
                            case "OnClickedSuperMineResultAdmobButton":
                                // Passing true tells the result form the ad finished. This form is
                                // reached through its Instance property instead of Current.
                                SuperMineResultUIForm.Instance.OnAdmobStatusChanged(true);
                                break;
                            case "OnClickedAdmobWelcomeDoubleIncomeButton":
                                // If Current is null, the null-conditional skips the whole call,
                                // including the read of doubleBtn for the argument, so the
                                // argument cannot throw.
                                BackUIForm.Current?.Double(BackUIForm.Current.doubleBtn.gameObject);
                                break;
                            case "OnClickedAdmobSpeedButton":
                                // Extends the double-speed countdown by the time of prop 0,
                                // converted to float; for example, a prop time of 60 adds 60.0f.
                                GameEntry.OtherData.AddX2SpeedeCountDonwTime((float)GameControl.Instance.props[0].time);
                                break;
                            case "OnClickedAdmobIncomeButton":
                                // Prop 1 supplies the duration for the income countdown, the same
                                // way prop 0 does for speed.
                                GameEntry.OtherData.AddX3IncomeCountDonwTime((float)GameControl.Instance.props[1].time);
                                break;
                            case "OnClickedBaseUpgradeAdmobButton":
                                if (Singleton<BaseSystem>.Instance != null)
                                {
                                    // Cuts 300 from the remaining base upgrade time with no
                                    // clamping here, so 1000 becomes 700 and 200 becomes -100.
                                    Singleton<BaseSystem>.Instance.CurrentBaseUpgradeCDTime -= 300.0f;
                                }
                                // This log line runs whether or not the BaseSystem singleton
                                // exists.
                                Debug.LogError("AAAAAAAAAAAA");
                                break;
                            case "OnClickedTurntableAdmobButton":
                                // The turntable reward is skipped when no turntable form is
                                // current.
                                TurntableUIForm.Current?.ExcuteAdmob();
                                break;
                            case "OnClickedAdmobBuyCarFreeUpGraderButton":
                                // The reward for buying a car with free upgrades goes to the
                                // current upgrader form.
                                UpgraderUIForm.Current.ExcuteAdmob();
                                break;
                            // The free-buy reward goes to the ItemRender stored as the sender for
                            // this key, through the same provider choice as the upgrade keys.
                            case "OnClickedAdmobFreeBuyButton":
                                {
                                    switch (HotFixEntry.m_admobType)
                                    {
                                        case CurrentAdmobType.GoogleAdmob:
                                            if (GoogleAdmobHotFix.RewardRequestDict.ContainsKey(request))
                                            {
                                                ItemRender itemRender = (ItemRender)GoogleAdmobHotFix.RewardRequestDict[request];
                                                if (itemRender != null)
                                                {
                                                    itemRender.OnClickedAdmobFreeBuyButton();
                                                }
                                            }
                                            break;
                                        case CurrentAdmobType.FaceBookAdmob:
                                            if (FaceBookAdmobHotFix.RewardRequestDict.ContainsKey(request))
                                            {
                                                ItemRender itemRender = (ItemRender)FaceBookAdmobHotFix.RewardRequestDict[request];
                                                if (itemRender != null)
                                                {
                                                    itemRender.OnClickedAdmobFreeBuyButton();
                                                }
                                            }
                                            break;
                                    }
                                }
                                break;
                            case "OnClickedRewardBasedVideoAdmobUFOButton":
                                //一些触发 UFO 时候的特殊 Admob
                                UFOUIForm.Instance?.ExcuteAdmob();
                                break;
                            // The interstitial key has a case here but grants nothing.
                            case "OnClickedTriggerUIInterstitialAdmobButton":
                                //一些UI有关的 触发类型
                                break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 显示Admob广告（可以用来测试广告）
        /// </summary>
        public static bool ShowAdmobReward = false;
    }
}
