/*
 * Holds the configuration and containers for Google Mobile Ads. GoogleAdmobData is a serializable
 * set of one app ID plus one ad unit ID string per in-game placement, edited in the Unity
 * inspector under the Chinese Header labels. GoogleAdmob keeps single banner, interstitial and
 * rewarded slots alongside arrays and lists of the same types. The two small data classes pair one
 * ad object with its unit ID and a label string, and each can be copied from another instance.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

 public class GoogleAdmobInstance
    {
    }

 /// <summary>
 /// Marked Serializable so Unity shows these public strings in the inspector. Each field holds the
 /// unit ID for one placement, and the Header text names that placement.
 /// </summary>
 [Serializable]
 public class GoogleAdmobData
 {
     [Header("谷歌广告应用ID")]
     public string AppID = "YOUR_ADMOB_APP_ID";

     [Header("主界面-赠送矿车免费升级")]
     public string MainForm_MineCartUpgrad = "YOUR_ADMOB_UNIT_ID";

     [Header("主界面-开启稀有矿车宝箱")]
     public string MainForm_MineCartTreasureBox = "YOUR_ADMOB_UNIT_ID";

     [Header("商店-购买矿车")] 
     public string Store_BuyMineCart = "YOUR_ADMOB_UNIT_ID";

     [Header("商店-购买矿车免费升级")] 
     public string Store_BuyMineCsartFreeUpgrad = "YOUR_ADMOB_UNIT_ID";

     [Header("道具-双倍速度buff")] 
     public string Prop_DoubleSpeedBuff = "YOUR_ADMOB_UNIT_ID";

     [Header("道具-双倍收益buff")] 
     public string Prop_DoubleIncomeBuff = "YOUR_ADMOB_UNIT_ID";

     [Header("转盘-开启转盘")] 
     public string OpenTurn = "YOUR_ADMOB_UNIT_ID";

     [Header("离线收益-双倍金币")] 
     public string DoubleGold = "YOUR_ADMOB_UNIT_ID";

     [Header("结算_胜利-获得全部宝藏")] 
     public string GetAllMine = "YOUR_ADMOB_UNIT_ID";

     [Header("结算_失败-重新挑战")] 
     public string ReDefiance = "YOUR_ADMOB_UNIT_ID";

     [Header("结算_超级矿场-三倍产出")] 
     public string TrebleOutPut = "YOUR_ADMOB_UNIT_ID";

     [Header("时间道具-免费获得金币")] 
     public string GetFreeGold = "YOUR_ADMOB_UNIT_ID";

     [Header("钻石商店-免费获得钻石")] 
     public string GetFreeDiamond = "YOUR_ADMOB_UNIT_ID";

     [Header("谷歌广告应用ID")] 
     public string DecreaseUpgreadTime = "YOUR_ADMOB_UNIT_ID";

     [Header("UFO-开启UFO")] 
     public string OpenUFO = "YOUR_ADMOB_UNIT_ID";

     /// <summary>
     /// Unit ID for the interstitial that, per its header, plays on UI switches. The other entries
     /// here belong to reward-style placements.
     /// </summary>
     [Header("UI切换-插屏广告")] 
     public string ChangeUI = "YOUR_ADMOB_UNIT_ID";

     [Header("android应用id")]
     public string AndroidID = "YOUR_ADMOB_APP_ID";
 }

    /// <summary>
    /// The single fields and the lists start out differently: the lists are created empty, while
    /// the arrays stay null until something assigns them.
    /// </summary>
    public class GoogleAdmob
    {
        public BannerView bannerView; //横幅广告
        public InterstitialAd interstitial; //插屏广告
        public RewardBasedVideoAd rewardBasedVideo; //激励广告

        public BannerView[] bannerViews;
        public InterstitialAd[] interstitials;
        public RewardBasedVideoAd[] rewardBasedVideos;

        // 存储加载的广告
        public List<BannerView> BannerViewList = new List<BannerView>();

        public List<InterstitialAd> InterstitialAdList = new List<InterstitialAd>();
        public List<RewardBasedVideoAd> RewardBasedVideoAdList = new List<RewardBasedVideoAd>();
 
    }

    /// <summary>
    /// Ties an interstitial to the unit ID it was created with and a caller-chosen label.
    /// </summary>
    public class InterstitialAdData
    {
        public InterstitialAd Admob;
        public string UintID;
        public string Label;

        public InterstitialAdData()
        {
           
        }
        /// <summary>
        /// Copies the three fields. Because the ad type is a class, both instances then refer to
        /// the same ad object.
        /// </summary>
        public InterstitialAdData(InterstitialAdData ad)
        {
            Admob = ad.Admob;
            UintID = ad.UintID;
            Label = ad.Label;
        }

    }

    public class GoogleRewardBasedVideoAdData
    {
        public RewardBasedVideoAd Admob;
        public string UintID;
        public string Label;

        public GoogleRewardBasedVideoAdData()
        {
            
        }
        /// <summary>
        /// Copies all three fields, as the interstitial version does, so the copy shares the
        /// original's ad object.
        /// </summary>
        public GoogleRewardBasedVideoAdData(GoogleRewardBasedVideoAdData ad)
        {
            Admob = ad.Admob;
            UintID = ad.UintID;
            Label = ad.Label;
        }
    }
