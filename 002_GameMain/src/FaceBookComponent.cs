/*
 * Connects the Facebook SDK and Audience Network ads to the game framework's event system. Start
 * runs Initia, which either initializes the SDK or only logs app activation, and OnHideUnity
 * pauses or resumes game time while SDK UI covers the game. Each Load method creates an ad,
 * registers it with this GameObject and attaches delegates that fire framework events and set the
 * loaded and closed flags. It then starts loading and stores the ad under a label. The Show
 * methods act only after a load callback has set the flag. When a rewarded video succeeds, the
 * most recently pushed label on RewardBasedVideoADRequestLinked decides which reward event fires.
 * Each OnClicked* method fires a FaceBookAdmobCustomEvent named after itself.
 */
using System;
using System.Collections.Generic;
using AudienceNetwork;
using Facebook.Unity;
using GameMain;
using UnityEngine;
using UnityGameFramework.Runtime;

public class FaceBookComponent : GameFrameworkComponent
{
    #region 此处开始为FB广告

    [Header("IOS分享链接地址")]
    public string IOSShareURL = "https://www.baidu.com/";
    /// <summary>
    /// ShareFaceBook shares this URL on every platform.
    /// </summary>
    [Header("安卓分享链接地址")]
    public string AndroidShareURL = "https://www.baidu.com/";
    /// <summary>
    /// Invoked by ShareCallback only on the success branch, just before the shared task counter is
    /// incremented.
    /// </summary>
    public Action shareCallBack;

    private AdView adView;
    /// <summary>
    /// Records the last placement, so an orientation change can show the banner again in the same
    /// spot.
    /// </summary>
    private AdPosition currentAdViewPosition;
    /// <summary>
    /// Taken when the banner loads. It lets OnRectTransformDimensionsChange react only to real
    /// orientation changes.
    /// </summary>
    private ScreenOrientation currentScreenOrientation;
    private InterstitialAd interstitialAd;
    /// <summary>
    /// Set by the load callback and cleared by ShowInterstitial, so each loaded interstitial is
    /// shown at most once.
    /// </summary>
    private Boolean isLoadedInterstitialAd = false;
    /// <summary>
    /// Reset on every load and set on close. The activity-destroyed callback uses it to tell a
    /// normal close from an abrupt one.
    /// </summary>
    private Boolean didCloseInterstitialAd = false;

    private RewardedVideoAd rewardedVideoAd;
    private Boolean isLoadedRewardedVideoAd = false;
    private Boolean didCloseRewardedVideoAd = false;
    /// <summary>
    /// Cache overwritten by every GetUserID call.
    /// </summary>
    private string userID;

    /// <summary>
    /// Maps a label to the interstitial loaded for it. Loading the same label again replaces the
    /// entry.
    /// </summary>
    public Dictionary<string, InterstitialAd> InterstitialAdAdDict = new Dictionary<string, InterstitialAd>();
    public Dictionary<string, FaceBookRewardVideoAdmobData> RewardBasedVideoAdDict = new Dictionary<string, FaceBookRewardVideoAdmobData>();
    /// <summary>
    /// Labels are read last-in-first-out. On a validated reward only the top label is used and the
    /// rest are discarded.
    /// </summary>
    public Stack<string> RewardBasedVideoADRequestLinked = new Stack<string>();

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Runs Initia once the component starts. Unity calls Start after every Awake has run.
    /// </summary>
    public void Start()
    {
        Initia();
    }

    /// <summary>
    /// Releases the banner plus the interstitial and rewarded ad that the fields hold at destroy
    /// time. Ads reachable only through the dictionaries are not touched here.
    /// </summary>
    protected void OnDestroy()
    {
        if (adView)
        {
            adView.Dispose();
        }

        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }

        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }

        Debug.Log("AdViewTest was destroyed!");
    }

    /// <summary>
    /// The first call passes InitCallback and OnHideUnity to FB.Init. Once initialized, later calls
    /// only log an app activation.
    /// </summary>
    public void Initia()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// The SDK calls this with false when its UI hides the game. A time scale of 0 freezes
    /// time-scaled updates and physics, and 1 restores normal speed whatever value was set before.
    /// </summary>
    public void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    #region 分享

    /// <summary>
    /// Shares the Android URL with an empty title and description and no image. The outcome is
    /// reported to ShareCallback.
    /// </summary>
    public void ShareFaceBook()
    {
        FB.ShareLink(
            new Uri(AndroidShareURL??""),
            "",
            "",
            null,
            ShareCallback);
    }

    #endregion
    /// <summary>
    /// Logs an app activation only if initialization worked. Otherwise it reports the failure.
    /// </summary>
    public void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.LogError("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// When logged in, it logs the user ID and each granted permission of the current access token.
    /// </summary>
    public void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// Refreshes the cached ID on every call. It returns null whenever no user is logged in.
    /// </summary>
    public string GetUserID()
    {
        if (FB.IsLoggedIn)
        {
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            userID = aToken.UserId;
            Debug.LogError("User... " + userID);
        }
        else
        {
            userID = null;
            Debug.LogError("User... Null");
        }
        return userID;
    }

    /// <summary>
    /// There are three outcomes. A cancel or error is only logged. A result carrying a post ID is
    /// also only logged, with no callback and no counter change. Any other result counts as
    /// success: it invokes shareCallBack and increments ArchiveManager.TaskFB.
    /// </summary>
    public void ShareCallback(IShareResult result)
    {
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.LogError("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            Debug.LogError(result.PostId);
        }
        else
        {
            if (shareCallBack != null)
            {
                shareCallBack();
            }
            ArchiveManager.TaskFB++;
            Debug.LogError("ShareLink success!");
        }
    }

    /// <summary>
    /// Disposes any existing banner first, so only one lives at a time. The new 50-pixel-high
    /// banner starts at the CUSTOM position and is shown only once its load callback fires.
    /// </summary>
    public void LoadBanner(string id)
    {
        if (adView)
        {
            adView.Dispose();
        }

        adView = new AdView(id, AdSize.BANNER_HEIGHT_50);
        adView.Register(gameObject);
        currentAdViewPosition = AdPosition.CUSTOM;

        // Set delegates to get notified on changes or when the user interacts with the ad.
        adView.AdViewDidLoad = (delegate
        {
            // 计算屏幕方向
            currentScreenOrientation = Screen.orientation;
            Debug.Log("Banner loaded.");

            // Shows the banner at vertical offset 100, the same offset the CUSTOM case in
            // setAdViewPosition uses.
            adView.Show(100);
        });

        adView.AdViewDidFailWithError = (delegate(string error)
        {
            Debug.Log("Banner failed to load with error: " + error);
        });

        adView.AdViewWillLogImpression = (delegate
        {
            Debug.Log("Banner logged impression.");
        });

        adView.AdViewDidClick = (delegate
        {
            Debug.Log("Banner clicked.");
        });

        // Loading starts after every delegate is attached, so no callback fires before its handler
        // exists.
        adView.LoadAd();
    }

    /// <summary>
    /// Unity sends this on layout changes, which can happen often. The orientation comparison
    /// limits re-showing to real rotations, and recording the new orientation stops repeats.
    /// </summary>
    void OnRectTransformDimensionsChange()
    {
        if (adView && Screen.orientation != currentScreenOrientation)
        {
            setAdViewPosition(currentAdViewPosition);
            currentScreenOrientation = Screen.orientation;
        }
    }

    /// <summary>
    /// Shows the banner again at the given placement and records it. AdPosition values not listed
    /// here leave the banner as it is.
    /// </summary>
    private void setAdViewPosition(AdPosition adPosition)
    {
        switch (adPosition)
        {
            case AdPosition.TOP:
                adView.Show(AdPosition.TOP);
                currentAdViewPosition = AdPosition.TOP;

                break;
            case AdPosition.BOTTOM:
               
                adView.Show(AdPosition.BOTTOM);
                currentAdViewPosition = AdPosition.BOTTOM;

                break;
            case AdPosition.CUSTOM:

                adView.Show(100);
                currentAdViewPosition = AdPosition.CUSTOM;
                    break;
        }
    }

    /// <summary>
    /// Overwrites the interstitialAd field, so ShowInterstitial always shows the most recently
    /// loaded ad whatever its label. The ad is also stored under the label. Each delegate fires a
    /// FaceBookInterstitialAdmobEvent with this component as both sender and source.
    /// </summary>
    public void LoadInterstitial(string id,string label)
    {
        interstitialAd = new InterstitialAd(id);
        interstitialAd.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = (delegate
        {
            
            GameEntry.Event.Fire(this,
                new FaceBookInterstitialAdmobEvent(this,this, FaceBookInterstitialEventType.InterstitialAdDidLoad, "FaceBookComponent"));
            
            Debug.Log("Interstitial ad loaded.");
            // Marks the ad as showable. It also resets the close flag, so the destroyed check
            // applies to this load only.
            isLoadedInterstitialAd = true;
            didCloseInterstitialAd = false;
        });

        interstitialAd.InterstitialAdDidFailWithError = ((error) =>
        {
            GameEntry.Event.Fire(this,
                new FaceBookInterstitialAdmobEvent(this,this, FaceBookInterstitialEventType.InterstitialAdDidFailWithError, "FaceBookComponent"));
            Debug.Log("Interstitial ad failed to load with error: " + error);
        });

        interstitialAd.InterstitialAdWillLogImpression = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookInterstitialAdmobEvent(this,this, FaceBookInterstitialEventType.InterstitialAdWillLogImpression, "FaceBookComponent"));
            Debug.Log("Interstitial ad logged impression.");
        });

        interstitialAd.InterstitialAdDidClick = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookInterstitialAdmobEvent(this,this, FaceBookInterstitialEventType.InterstitialAdDidClick, "FaceBookComponent"));
            Debug.Log("Interstitial ad clicked.");
        });

        interstitialAd.interstitialAdDidClose = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookInterstitialAdmobEvent(this,this, FaceBookInterstitialEventType.interstitialAdDidClose, "FaceBookComponent"));
            
            Debug.Log("Interstitial ad did close.");
            // The close flag must be set before the activity-destroyed callback runs so that
            // callback skips its abrupt-exit branch. The disposal below reads the field at close
            // time, which means the latest loaded interstitial.
            didCloseInterstitialAd = true;
            if (interstitialAd != null)
            {
                interstitialAd.Dispose();
            }
            
            // Ad clicks lead to this function being called too.
        });

        interstitialAd.interstitialAdActivityDestroyed = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookInterstitialAdmobEvent(this,this, FaceBookInterstitialEventType.interstitialAdActivityDestroyed, "FaceBookComponent"));
            
            
            // Only logs when the ad activity ended without a close callback first.
            if (!didCloseInterstitialAd)
            {
                Debug.Log("Interstitial activity destroyed without being closed first.");
                Debug.Log("Game should resume.");
            }
        });

        // Loading starts once all delegates are in place.
        interstitialAd.LoadAd();
        InterstitialAdAdDict[label] = interstitialAd;
    }

    /// <summary>
    /// Does nothing until a load callback has fired since the last show. Clearing the flag stops
    /// the same ad from being shown twice.
    /// </summary>
    public void ShowInterstitial()
    {
        if (isLoadedInterstitialAd)
        {
            interstitialAd.Show();
            isLoadedInterstitialAd = false;
        }
    }

    /// <summary>
    /// The rewarded ad is built with RewardData carrying the user and currency, so the server
    /// validates the reward with them; that ad is registered, loaded and stored.
    /// </summary>
    public void LoadRewardedVideo(string id,string userid, string rewardid,string label)
    {
        // 加载激励视频时必须赋予一个RewardData，要不无法注册！！！！！
        RewardData rewardData = new RewardData();
        rewardData.UserId = userid;
        rewardData.Currency = rewardid;
        rewardedVideoAd = new RewardedVideoAd(id, rewardData);
        // Captured by the close delegate, so closing disposes exactly this ad even if a later load
        // has replaced the field.
        RewardedVideoAd loadedRewardedVideoAd = rewardedVideoAd;
        
        rewardedVideoAd.Register(gameObject);
        // Set delegates to get notified on changes or when the user interacts with the ad.
        rewardedVideoAd.RewardedVideoAdDidLoad = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookRewardVideoAdmobEvent(this,this, FaceBookRewardVideoEventType.RewardedVideoAdDidLoad, "FaceBookComponent"));
            Debug.Log("RewardedVideo ad loaded.");
            // Enables ShowRewardedVideo and clears the close flag for this load.
            isLoadedRewardedVideoAd = true;
            didCloseRewardedVideoAd = false;
        });

        rewardedVideoAd.RewardedVideoAdDidFailWithError = ((error) =>
        {
            // Unlike the other events, this one passes the error text as its first argument
            // instead of this component.
            GameEntry.Event.Fire(this,
                new FaceBookRewardVideoAdmobEvent(error,this, FaceBookRewardVideoEventType.RewardedVideoAdDidFailWithError, "FaceBookComponent"));
     
            Debug.Log("RewardedVideo ad failed to load with error: " + error);
        });

        rewardedVideoAd.RewardedVideoAdWillLogImpression = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookRewardVideoAdmobEvent(this,this, FaceBookRewardVideoEventType.RewardedVideoAdWillLogImpression, "FaceBookComponent"));

            Debug.Log("RewardedVideo ad logged impression.");
        });

        rewardedVideoAd.RewardedVideoAdDidClick = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookRewardVideoAdmobEvent(this,this, FaceBookRewardVideoEventType.RewardedVideoAdDidClick, "FaceBookComponent"));
           
            Debug.Log("RewardedVideo ad clicked.");
        });

        rewardedVideoAd.RewardedVideoAdDidSucceed = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookRewardVideoAdmobEvent(this,this, FaceBookRewardVideoEventType.RewardedVideoAdDidSucceed, "FaceBookComponent"));

            Debug.Log("Rewarded video ad validated by server");
            // Only a server-validated reward reaches the reward path. OnRewardVideoSucess then
            // picks the label to reward.
            OnRewardVideoSucess(null);
        });

        rewardedVideoAd.RewardedVideoAdDidFail = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookRewardVideoAdmobEvent(this,this, FaceBookRewardVideoEventType.RewardedVideoAdDidFail, "FaceBookComponent"));
     
            Debug.Log("Rewarded video ad not validated, or no response from server");
        });

        rewardedVideoAd.RewardedVideoAdDidClose = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookRewardVideoAdmobEvent(this,this, FaceBookRewardVideoEventType.RewardedVideoAdDidClose, "FaceBookComponent"));

            Debug.Log("Rewarded video ad did close.");
            // Set before the destroyed callback can check it, so a normal close is not reported as
            // an abrupt exit.
            didCloseRewardedVideoAd = true;
            if (loadedRewardedVideoAd != null)
            {
                loadedRewardedVideoAd.Dispose();
                // 释放掉旧的广告
            }
            
            // Ad clicks lead to this function being called too.
        });

        rewardedVideoAd.rewardedVideoAdActivityDestroyed = (delegate
        {
            GameEntry.Event.Fire(this,
                new FaceBookRewardVideoAdmobEvent(this,this, FaceBookRewardVideoEventType.rewardedVideoAdActivityDestroyed, "FaceBookComponent"));

            // A destroyed activity without a prior close only logs. No reward event is fired here.
            if (!didCloseRewardedVideoAd)
            {
                Debug.Log("Rewarded video activity destroyed without being closed first.");
                Debug.Log("Game should resume. User should not get a reward.");
            }
        });
        rewardedVideoAd.LoadAd();
        // Keeps the ad together with the ID, user and currency it was built from, keyed by label.
        // A repeated label replaces the older record.
        RewardBasedVideoAdDict[label] = new FaceBookRewardVideoAdmobData()
        {
            Admob = rewardedVideoAd,
            ID = id,
            UserID = userid,
            RewardID = rewardid,
            Label = label
        };
        Debug.LogError("1      预加载FaceBook广告：" + label);
    }

    /// <summary>
    /// For example, if "A" then "B" were pushed, it pops "B", clears "A", and fires
    /// ExcuteAdmobRewardEvent for "B" only if "B" was loaded under that label. An unknown label
    /// fires nothing, and an empty stack only logs. The argument is ignored.
    /// </summary>
    public void OnRewardVideoSucess(System.Object obj)
    {
        if (RewardBasedVideoADRequestLinked.Count > 0)
        {
            string tempLabel = RewardBasedVideoADRequestLinked.Pop();
            RewardBasedVideoADRequestLinked.Clear();
            if (RewardBasedVideoAdDict.ContainsKey(tempLabel))
            {
                GameEntry.Event.Fire(this,
                    new ExcuteAdmobRewardEvent(tempLabel,this, "OnRewardBasedVideoOnAdCompleted"));
            }
        }
        else { 
            Debug.LogError("FaceBook 广告堆栈链表为空！");
        }
    }


    /// <summary>
    /// Shows the rewarded ad most recently loaded into the field, only if its load callback has
    /// fired. The flag is then cleared, so each load is shown at most once.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (isLoadedRewardedVideoAd)
        {
            rewardedVideoAd.Show();
            isLoadedRewardedVideoAd = false;
        }
    }
    #region COM

    /// <summary>
    /// Every method in this region only fires a FaceBookAdmobCustomEvent named after itself,
    /// passing the sender on. Handlers tell the buttons apart by that name string.
    /// </summary>
    public void OnClickedSuperMineResultAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedSuperMineResultAdmobButton",sender));
        Debug.Log("FaceBook 点击了超级矿场结算按钮");
    }
    public void OnClickedAdmobBuyCarFreeUpGraderButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedAdmobBuyCarFreeUpGraderButton",sender));
        Debug.Log("FaceBook 点击了购买矿车免费升级按钮");
    }
    public void OnClickedAdmobFreeCarFreeUpGraderButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedAdmobFreeCarFreeUpGraderButton",sender));
        Debug.Log("FaceBook 点击了免费获得钻石按钮");
    }
    public void OnClickedFreeDiamondButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedFreeDiamondButton",sender));
        Debug.Log("FaceBook 点击了免费获得钻石按钮");
    }
    public void OnClickedFreeGoldButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedFreeGoldButton",sender));
        Debug.Log("FaceBook 点击了免费获得金币按钮");
    }

    public void OnClickedGameWinAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedGameWinAdmobButton",sender));
        Debug.Log("FaceBook 点击了游戏胜利广告按钮");
    }

    public void OnClickedGameFailAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedGameFailAdmobButton",sender));
        Debug.Log("FaceBook 点击了游戏失败广告按钮");
    }

    /// <summary>
    /// Takes the clicked GameObject instead of a plain object and passes it on as the event's
    /// sender.
    /// </summary>
    public void OnClickedTriggerUIInterstitialAdmobButton(GameObject go)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedTriggerUIInterstitialAdmobButton",go));
        Debug.LogError("FaceBook 点击了可以触发广告的二级界面按钮");
    }

    public void OnClickedAdmobWelcomeDoubleIncomeButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedAdmobWelcomeDoubleIncomeButton",sender));
        Debug.Log("FaceBook 点击了观看广告双倍收益按钮");
    }
    public void OnClickedAdmobSpeedButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedAdmobSpeedButton",sender));
        Debug.Log("FaceBook 点击了看广告增加速度按钮");
    }
    public void OnClickedAdmobIncomeButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedAdmobIncomeButton",sender));
        Debug.Log("FaceBook 点击了看广告增加收益按钮");
    }
    public void OnClickedBaseUpgradeAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedBaseUpgradeAdmobButton",sender));
        Debug.Log("FaceBook 点击了看广告升级基地按钮");
    }
    public void OnClickedTurntableAdmobButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedTurntableAdmobButton",sender));
        Debug.Log("FaceBook 点击了转盘广告按钮");
    }
    public void OnClickedAdmobFreeBuyButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedAdmobFreeBuyButton",sender));
        Debug.Log("FaceBook 点击了看广告免费购买按钮");
    }

    public void OnClickedRewardBasedVideoAdmobDiscountButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedRewardBasedVideoAdmobDiscountButton",sender));
        Debug.LogError("FaceBook 点击了观看激励视频广告获取折扣按钮");
    }

    public void OnClickedRewardBasedVideoAdmobBoxButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedRewardBasedVideoAdmobBoxButton",sender));
        Debug.LogError("FaceBook 点击了观看激励视频广告获取宝箱奖励按钮");
    }

    public void OnClickedRewardBasedVideoAdmobUFOButton(System.Object sender)
    {
        GameEntry.Event.Fire(this,
            new FaceBookAdmobCustomEvent("OnClickedRewardBasedVideoAdmobUFOButton",sender));
        Debug.LogError("FaceBook 点击了观看激励视频广告获取UFO奖励按钮");
    }
    #endregion


    #endregion
}
