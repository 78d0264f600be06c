/*
 * Reports game and ad events to AppsFlyer. Each method builds a fresh string dictionary of
 * parameters and passes it to AppsFlyer.trackRichEvent under an event name. Several counters live
 * in PlayerPrefs, so they persist across sessions. The ad-view methods first increment a counter
 * through its property and then send the new value. Initia configures the SDK from the inspector
 * fields; nothing in this class calls it, so an outside caller has to run it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameMain;
using UnityGameFramework.Runtime;
using UnityEngine.UI;

/*AppsFlyer SDK
 * */

public class AppsFlyerComponent : GameFrameworkComponent
{
    /// <summary>
    /// Only Initia reads these values; changing them after Initia has run has no effect from within
    /// this class.
    /// </summary>
    [Header("AppFlyerKey")]
    public string AppsFlyerKey = "YOUR_APPSFLYER_DEV_KEY";
    public string AppID= "YOUR_APP_ID";
    public string CallBackObjectName = "AppsFlyerTrackerCallbacks";

    private bool tokenSent = false;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 发送第一次广告购买价格
    /// </summary>
    /// <param name="pirce"></param>
    public void onAddEventPuse(string pirce)
    {
        //创建购物
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        // The price string is sent verbatim as revenue, with currency fixed to USD and quantity
        // fixed to 1.
        eventValue.Add("af_currency", "USD");
        eventValue.Add("af_revenue", pirce);
        eventValue.Add("af_quantity", "1");
        AppsFlyer.trackRichEvent("af_purchase", eventValue);
    }
    /// <summary>
    /// 添加订阅事件
    /// </summary>
    public void onAddSubscrebe()
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        // Revenue is always sent as the constant string "1".
        eventValue.Add("af_revenue", "1");
        AppsFlyer.trackRichEvent("af_subscribe", eventValue);
    }
    /// <summary>
    /// 到达等级发送等级通知
    /// </summary>
    /// <param name="level"></param>
    public void onAddLevel(int level)
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        // The level is sent as its decimal string; for example, level 7 becomes "7".
        eventValue.Add("af_level", level.ToString());
        AppsFlyer.trackRichEvent("af_level_achieved", eventValue);
    }
    /// <summary>
    /// 跑完引导后发送通知af_tutorial_completion
    /// </summary>
    public void onAddTutorial()
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_success", "true");
        AppsFlyer.trackRichEvent("af_tutorial_completion", eventValue);
    }
    /// <summary>
    /// 看到视频奖励调用af_ad_view
    /// </summary>
    public void onVoideAdsNumber()
    {
        // The increment reads the stored PlayerPrefs value and then writes it back plus one. For
        // example, stored 4 becomes 5, and "5" is sent under the af_currency key.
        GetAdsNum++;
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_currency", GetAdsNum.ToString());
        AppsFlyer.trackRichEvent("af_ad_view",eventValue);

    }
    /// <summary>
    /// 矿车升级达到X
    /// </summary>
    /// <param name="level"></param>
    public void AddCarLevel(int level)
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        // The same string serves as both the event name and the single parameter key.
        eventValue.Add("tramcar upgrade", level.ToString());
        AppsFlyer.trackRichEvent("tramcar upgrade", eventValue);
    }
    /// <summary>
    /// /添加事件，用以出现弹窗和其他事件
    /// </summary>
    public void AddEvent(string key,string value)
    {
        // The key is also used as the event name. Add cannot hit a duplicate key here, because the
        // dictionary is new and holds one entry.
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add(key,value);
        AppsFlyer.trackRichEvent(key, eventValue);
    }
    /// <summary>
    /// 出现谷歌插屏
    /// </summary>
    public int GetGoogleAdmobInterstitialAdmobNumber 
    {
        // Returns 0 when the PlayerPrefs key has never been written.
        get 
        {
            return PlayerPrefs.GetInt("GetGoogleAdmobInterstitialAdmobNumber",0);
        }
        set 
        {
            PlayerPrefs.SetInt("GetGoogleAdmobInterstitialAdmobNumber", value);
        }
    }
    /// <summary>
    /// 出现谷歌视频
    /// </summary>
    public int GetGoogleAdmobRewardVideoAdmobNumber
    {
        get 
        {
            return PlayerPrefs.GetInt("GetGoogleAdmobRewardVideoAdmobNumber",0);
        }
        set
        {
            PlayerPrefs.SetInt("GetGoogleAdmobRewardVideoAdmobNumber", value);
        }
    }

    /// <summary>
    /// 显示google插屏时候调用GoogleInterstitialAdmob
    /// </summary>
    public void OnShowGoogleInterstitialAdmob()
    {
        // Increment then send, so the first interstitial ever shown reports "1".
        GetGoogleAdmobInterstitialAdmobNumber++;
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("GoogleAdmobInterstitialNumber",GetGoogleAdmobInterstitialAdmobNumber.ToString());
        AppsFlyer.trackRichEvent("GoogleAdmobInterstitialNumber", eventValue);
    }
    /// <summary>
    /// 显示Google视频时候传入viewed google ads
    /// </summary>
    public void OnShowGoogleRewardVideoAdmob()
    {
        // Same increment-then-send pattern; the event name and the parameter key are both "viewed
        // google ads".
        GetGoogleAdmobRewardVideoAdmobNumber++;
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("viewed google ads",GetGoogleAdmobRewardVideoAdmobNumber.ToString());
        AppsFlyer.trackRichEvent("viewed google ads", eventValue);     
    }

    /// <summary>
    /// 出现facebook插屏
    /// </summary>
    public int GetFaceBookAdmobInterstitialNumber
    {
        get
        {
            return PlayerPrefs.GetInt("GetFaceBookAdmobInterstitialNumber", 0);
        }
        set
        {
            PlayerPrefs.SetInt("GetFaceBookAdmobInterstitialNumber", value);
        }
    }

    /// <summary>
    /// 出现facebook视频
    /// </summary>
    public int GetFaceBookAdmobRewardVideoAdmobNumber
    {
        get
        {
            return PlayerPrefs.GetInt("GetFaceBookAdmobRewardVideoAdmobNumber",0);
        }
        set
        {
            PlayerPrefs.SetInt("GetFaceBookAdmobRewardVideoAdmobNumber", value);
        }
    }
     /// <summary>
     /// 显示FaceBook插屏时候调用
     /// </summary>

    public void OnShowFaceInterstitialAdmob()
    {
        // Facebook interstitial counter; it is persisted separately from the Google counter.
        GetFaceBookAdmobInterstitialNumber++;
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("FaceBookAdmobInterstitialNumber",GetFaceBookAdmobInterstitialNumber.ToString());
        AppsFlyer.trackRichEvent("FaceBookAdmobInterstitialNumber", eventValue);
    }
    /// <summary>
    /// 显示facebook视频时候传入viewed facebook ads
    /// </summary>
    public void OnShowFaceBookAdmobRewardVideoAdmob()
    {
        // The first Facebook rewarded video ever shown reports "1" under "viewed facebook ads".
        GetFaceBookAdmobRewardVideoAdmobNumber++;
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("viewed facebook ads",GetFaceBookAdmobRewardVideoAdmobNumber.ToString());
        AppsFlyer.trackRichEvent("viewed facebook ads", eventValue);
    }
   /// <summary>
   /// 出现视频广告
   /// </summary>
    public int GetAdsNum
    {
        get 
        {
            // The ADSNUMBER key backs onVoideAdsNumber's counter; it is separate from the
            // per-provider counters.
            return PlayerPrefs.GetInt("ADSNUMBER",0);
        }
        set 
        {
            PlayerPrefs.SetInt("ADSNUMBER", value);
        }
    }

    public void onAddOpenedFormPush()
    { 

    }

    /// <summary>
    /// The order is key, then app ID, then init with the key and the callback object name.
    /// </summary>
    public void Initia()
    {
        AppsFlyer.setAppsFlyerKey(AppsFlyerKey);
        AppsFlyer.setAppID(AppID);  // For setting the App Id for iOS
        AppsFlyer.init(AppsFlyerKey, CallBackObjectName);

    }
    void Update()
    {
    }
}
