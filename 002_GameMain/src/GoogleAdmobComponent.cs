using System;
using System.Collections.Generic;
using GameMain;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityGameFramework.Runtime;

/// <summary>
/// Bridges the Google Mobile Ads SDK to the game's event system, as FaceBookComponent does for
/// Audience Network. Ads are loaded per caller label; every SDK callback is re-raised as a game
/// event so the hot-fix layer never touches the SDK delegates directly.
/// </summary>
public class GoogleAdmobComponent : GameFrameworkComponent
{
    #region 此处开始为谷歌广告

    [Header("谷歌广告应用ID")]
    public string AppID = "YOUR_ADMOB_APP_ID";

    /// <summary>
    /// Keyed by caller label. Loading again under the same label replaces the entry with a new
    /// interstitial.
    /// </summary>
    public Dictionary<string, InterstitialAdData> InterstitialAdAdDict = new Dictionary<string, InterstitialAdData>();
    /// <summary>
    /// Keyed by caller label. Every entry holds the one shared RewardBasedVideoAd.Instance, so a
    /// video loaded under any label serves every label.
    /// </summary>
    public Dictionary<string, GoogleRewardBasedVideoAdData> RewardBasedVideoAdDict = new Dictionary<string, GoogleRewardBasedVideoAdData>();
    /// <summary>
    /// Labels of pending rewarded requests. Only the most recent one is rewarded on completion and
    /// the rest are discarded.
    /// </summary>
    public Stack<string> RewardBasedVideoADRequestLinked = new Stack<string>();

    /// <summary>
    /// The shared rewarded video; its handlers are attached once, by the first load.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Label of the last rewarded load, used as the user data of load callbacks.
    /// </summary>
    private string lastRewardBasedVideoLabel;
    /// <summary>
    /// Label on top of the request stack when the video opened; the video is reloaded under it
    /// once it closes.
    /// </summary>
    private string showingRewardBasedVideoLabel;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Start()
    {
        Initia();
    }

    /// <summary>
    /// Detaches the handlers from the shared rewarded video, which outlives this component.
    /// </summary>
    protected void OnDestroy()
    {
        if (rewardBasedVideo != null)
        {
            rewardBasedVideo.OnAdLoaded -= OnRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= OnRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening -= OnRewardBasedVideoOpening;
            rewardBasedVideo.OnAdStarted -= OnRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded -= OnRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdCompleted -= OnRewardBasedVideoCompleted;
            rewardBasedVideo.OnAdClosed -= OnRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication -= OnRewardBasedVideoLeavingApplication;
            rewardBasedVideo = null;
        }
        Debug.Log("GoogleAdmobComponent was destroyed!");
    }

    /// <summary>
    /// Starts the SDK with AppID.
    /// </summary>
    public void Initia()
    {
        MobileAds.Initialize(AppID);
    }

    #region 激励视频

    /// <summary>
    /// Loads the shared rewarded video from unitId and records it under label. The loaded
    /// callback comes later; the dictionary entry does not imply readiness.
    /// </summary>
    public void LoadRewardBasedVideo(string unitId, string label)
    {
        if (rewardBasedVideo == null)
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdLoaded += OnRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += OnRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += OnRewardBasedVideoOpening;
            rewardBasedVideo.OnAdStarted += OnRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += OnRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdCompleted += OnRewardBasedVideoCompleted;
            rewardBasedVideo.OnAdClosed += OnRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += OnRewardBasedVideoLeavingApplication;
        }

        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, unitId);
        lastRewardBasedVideoLabel = label;
        RewardBasedVideoAdDict[label] = new GoogleRewardBasedVideoAdData()
        {
            Admob = rewardBasedVideo,
            UintID = unitId,
            Label = label
        };
        Debug.Log("预加载Google激励视频广告：" + label);
    }

    private void OnRewardBasedVideoLoaded(object sender, EventArgs e)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType.OnAdLoaded, lastRewardBasedVideoLabel, sender, e));
        string label = lastRewardBasedVideoLabel;
        FireAdmobLoaded(label, label != null && RewardBasedVideoAdDict.ContainsKey(label) ? RewardBasedVideoAdDict[label].UintID : null, sender);
        Debug.Log("RewardBasedVideo ad loaded.");
    }

    private void OnRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType.OnAdFailedToLoad, lastRewardBasedVideoLabel, sender, e));
        Debug.Log("RewardBasedVideo ad failed to load with error: " + e.Message);
    }

    /// <summary>
    /// Remembers which request the opened video serves, so it can be reloaded under that label
    /// after it closes.
    /// </summary>
    private void OnRewardBasedVideoOpening(object sender, EventArgs e)
    {
        showingRewardBasedVideoLabel = RewardBasedVideoADRequestLinked.Count > 0 ? RewardBasedVideoADRequestLinked.Peek() : lastRewardBasedVideoLabel;
        GameEntry.Event.Fire(this,
            new GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType.OnAdOpening, showingRewardBasedVideoLabel, sender, e));
        Debug.Log("RewardBasedVideo ad opening.");
    }

    private void OnRewardBasedVideoStarted(object sender, EventArgs e)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType.OnAdStarted, showingRewardBasedVideoLabel, sender, e));
        Debug.Log("RewardBasedVideo ad started.");
    }

    private void OnRewardBasedVideoRewarded(object sender, Reward e)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType.OnAdRewarded, showingRewardBasedVideoLabel, sender, e));
        Debug.Log(string.Format("RewardBasedVideo ad rewarded: {0} {1}", e.Amount, e.Type));
    }

    /// <summary>
    /// The reward is granted only from the completed callback, never from rewarded or close.
    /// </summary>
    private void OnRewardBasedVideoCompleted(object sender, EventArgs e)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType.OnAdCompleted, showingRewardBasedVideoLabel, sender, e));
        Debug.Log("RewardBasedVideo ad completed.");
        OnRewardBasedVideoSucess(sender);
    }

    /// <summary>
    /// A shown video is used up, so it is loaded again under the label it served.
    /// </summary>
    private void OnRewardBasedVideoClosed(object sender, EventArgs e)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType.OnAdClosed, showingRewardBasedVideoLabel, sender, e));
        Debug.Log("RewardBasedVideo ad did close.");
        string label = showingRewardBasedVideoLabel;
        showingRewardBasedVideoLabel = null;
        if (label != null && RewardBasedVideoAdDict.ContainsKey(label))
        {
            LoadRewardBasedVideo(RewardBasedVideoAdDict[label].UintID, label);
        }
    }

    private void OnRewardBasedVideoLeavingApplication(object sender, EventArgs e)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType.OnAdLeavingApplication, showingRewardBasedVideoLabel, sender, e));
        Debug.Log("RewardBasedVideo ad leaving application.");
    }

    /// <summary>
    /// Takes only the top label and clears the rest, so several queued requests produce a single
    /// reward for the last pushed label. With an empty stack nothing is rewarded.
    /// </summary>
    public void OnRewardBasedVideoSucess(System.Object obj)
    {
        if (RewardBasedVideoADRequestLinked.Count > 0)
        {
            string label = RewardBasedVideoADRequestLinked.Pop();
            RewardBasedVideoADRequestLinked.Clear();
            // A label never loaded through LoadRewardBasedVideo is dropped silently, even though it
            // was already popped.
            if (RewardBasedVideoAdDict.ContainsKey(label))
            {
                GameEntry.Event.Fire(this,
                    new ExcuteAdmobRewardEvent(label, this, "OnRewardBasedVideoOnAdCompleted"));
            }
        }
        else
        {
            Debug.LogError("Google 广告堆栈链表为空！");
        }
    }
    #endregion

    #region 插页广告

    /// <summary>
    /// Creates and loads a new interstitial from unitId and stores it under label, replacing the
    /// label's previous one. Each callback is raised as a GoogleAdmobInterstitialEvent with the
    /// label as user data.
    /// </summary>
    public void LoadInterstitial(string unitId, string label)
    {
        InterstitialAd interstitialAd = new InterstitialAd(unitId);

        interstitialAd.OnAdLoaded += (sender, e) =>
        {
            GameEntry.Event.Fire(this,
                new GoogleAdmobInterstitialEvent(GoogleAdmobEventType.OnAdLoaded, label, sender, e));
            FireAdmobLoaded(label, unitId, sender);
            Debug.Log("Interstitial ad loaded.");
        };

        interstitialAd.OnAdFailedToLoad += (sender, e) =>
        {
            GameEntry.Event.Fire(this,
                new GoogleAdmobInterstitialEvent(GoogleAdmobEventType.OnAdFailedToLoad, label, sender, e));
            Debug.Log("Interstitial ad failed to load with error: " + e.Message);
        };

        interstitialAd.OnAdOpening += (sender, e) =>
        {
            GameEntry.Event.Fire(this,
                new GoogleAdmobInterstitialEvent(GoogleAdmobEventType.OnAdOpening, label, sender, e));
            Debug.Log("Interstitial ad opening.");
        };

        interstitialAd.OnAdClosed += (sender, e) =>
        {
            GameEntry.Event.Fire(this,
                new GoogleAdmobInterstitialEvent(GoogleAdmobEventType.OnAdClosed, label, sender, e));
            Debug.Log("Interstitial ad did close.");
            // An interstitial shows once; a fresh one is loaded for the next request, unless the
            // label was loaded again in the meantime.
            if (InterstitialAdAdDict.ContainsKey(label) && InterstitialAdAdDict[label].Admob == sender)
            {
                LoadInterstitial(unitId, label);
            }
        };

        interstitialAd.OnAdLeavingApplication += (sender, e) =>
        {
            GameEntry.Event.Fire(this,
                new GoogleAdmobInterstitialEvent(GoogleAdmobEventType.OnAdLeavingApplication, label, sender, e));
            Debug.Log("Interstitial ad leaving application.");
        };

        interstitialAd.LoadAd(new AdRequest.Builder().Build());
        // Stored right after LoadAd starts, before it has loaded; the dictionary does not imply
        // readiness.
        InterstitialAdAdDict[label] = new InterstitialAdData()
        {
            Admob = interstitialAd,
            UintID = unitId,
            Label = label
        };
        Debug.Log("预加载Google插页广告：" + label);
    }

    /// <summary>
    /// Reloads by unit ID alone: under the label already holding that unit, or under the unit ID
    /// itself when no label does.
    /// </summary>
    public void LoadInterstitial(string unitId)
    {
        string label = unitId;
        foreach (KeyValuePair<string, InterstitialAdData> pair in InterstitialAdAdDict)
        {
            if (pair.Value.UintID == unitId)
            {
                label = pair.Key;
                break;
            }
        }
        LoadInterstitial(unitId, label);
    }
    #endregion

    /// <summary>
    /// Raises the general GoogleAdmobEvent for a loaded ad, carrying its label and unit ID.
    /// </summary>
    private void FireAdmobLoaded(string label, string unitId, object ad)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobEvent(new GameMain.GoogleAdmobData() { label = label, name = unitId, userdata = ad }));
    }

    /// <summary>
    /// Replays a lost boss fight after a rewarded video: the fail form closes, the player gets
    /// another life through PlayerController.Replay, and the battle UI resets its bars and restarts
    /// the round's timer (only boss Two has one).
    /// </summary>
    public void ReplayBossBattle()
    {
        if (GameFailUIForm.Current != null && GameFailUIForm.Current.gameObject.activeSelf)
        {
            GameFailUIForm.Current.CloseUIForm();
        }
        if (PlayerController.Instance != null)
        {
            PlayerController.Instance.Replay();
            BossBattleUIForm.Current.Replay();
            BossBattleUIForm.Current.StartTimeCountDown(true);
        }
        else
        {
            Debug.LogError("Google 重新挑战Boss失败：不在Boss战斗中");
        }
    }

    #region COM

    /// <summary>
    /// The button handlers below only raise a GoogleAdmobCustomEvent named after the method.
    /// Listeners match on that string, so renaming a method requires renaming the string too.
    /// </summary>
    public void OnClickedSuperMineResultAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedSuperMineResultAdmobButton", sender));
        Debug.Log("Google 点击了超级矿场结算按钮");
    }
    public void OnClickedAdmobBuyCarFreeUpGraderButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedAdmobBuyCarFreeUpGraderButton", sender));
        Debug.Log("Google 点击了购买矿车免费升级按钮");
    }
    public void OnClickedAdmobFreeCarFreeUpGraderButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedAdmobFreeCarFreeUpGraderButton", sender));
        Debug.Log("Google 点击了赠送矿车免费升级按钮");
    }
    public void OnClickedFreeDiamondButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedFreeDiamondButton", sender));
        Debug.Log("Google 点击了免费获得钻石按钮");
    }
    public void OnClickedFreeGoldButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedFreeGoldButton", sender));
        Debug.Log("Google 点击了免费获得金币按钮");
    }

    public void OnClickedGameWinAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedGameWinAdmobButton", sender));
        Debug.Log("Google 点击了游戏胜利广告按钮");
    }

    public void OnClickedGameFailAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedGameFailAdmobButton", sender));
        Debug.Log("Google 点击了游戏失败广告按钮");
    }

    /// <summary>
    /// Takes a GameObject rather than an object, unlike the other button handlers.
    /// </summary>
    public void OnClickedTriggerUIInterstitialAdmobButton(GameObject go)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedTriggerUIInterstitialAdmobButton", go));
        Debug.Log("Google 点击了可以触发广告的二级界面按钮");
    }

    public void OnClickedAdmobWelcomeDoubleIncomeButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedAdmobWelcomeDoubleIncomeButton", sender));
        Debug.Log("Google 点击了观看广告双倍收益按钮");
    }
    public void OnClickedAdmobSpeedButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedAdmobSpeedButton", sender));
        Debug.Log("Google 点击了看广告增加速度按钮");
    }
    public void OnClickedAdmobIncomeButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedAdmobIncomeButton", sender));
        Debug.Log("Google 点击了看广告增加收益按钮");
    }
    public void OnClickedBaseUpgradeAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedBaseUpgradeAdmobButton", sender));
        Debug.Log("Google 点击了看广告升级基地按钮");
    }
    public void OnClickedTurntableAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedTurntableAdmobButton", sender));
        Debug.Log("Google 点击了转盘广告按钮");
    }
    public void OnClickedAdmobFreeBuyButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedAdmobFreeBuyButton", sender));
        Debug.Log("Google 点击了看广告免费购买按钮");
    }

    public void OnClickedRewardBasedVideoAdmobDiscountButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedRewardBasedVideoAdmobDiscountButton", sender));
        Debug.Log("Google 点击了观看激励视频广告获取折扣按钮");
    }

    public void OnClickedRewardBasedVideoAdmobBoxButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedRewardBasedVideoAdmobBoxButton", sender));
        Debug.Log("Google 点击了观看激励视频广告获取宝箱奖励按钮");
    }

    public void OnClickedRewardBasedVideoAdmobUFOButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new GoogleAdmobCustomEvent("OnClickedRewardBasedVideoAdmobUFOButton", sender));
        Debug.Log("Google 点击了观看激励视频广告获取UFO奖励按钮");
    }
    #endregion

    #endregion
}
