/*
 * Static properties, each reading or writing one PlayerPrefs entry under a fixed key and returning
 * the given default when that key has never been stored. The class keeps no fields, so every read
 * returns the latest value written by any caller. Most setters only store the value.
 * CarCurrentMaxLv also reports a higher level to GameEntry.MyAppsFlyer before writing, and Coin
 * refreshes MainUIForm.Current before writing. Some string entries hold serialized data;
 * BaseSysArchive, for example, holds the JSON that BaseSystem writes and reads back.
 */
using UnityEngine;

/// <summary>
/// 游戏数据
/// </summary>
public class ArchiveManager
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    public static string PlayerInfo
    {
        // Defaults to an empty string, while PlayerName and IsVip default to null, so callers need
        // a different check for "never stored" on each.
        get { return PlayerPrefs.GetString("player_info", ""); }
        set { PlayerPrefs.SetString("player_info", value); }
    }

    /// <summary>
    /// 玩家名
    /// </summary>
    public static string PlayerName
    {
        // Returns null when no name has been stored.
        get { return PlayerPrefs.GetString("player_name", null); }
        set { PlayerPrefs.SetString("player_name", value); }
    }

    /// <summary>
    /// 是否是VIP
    /// </summary>
    public static string IsVip
    {
        // Kept as a string rather than an int, and returns null until something is stored.
        get { return PlayerPrefs.GetString("isVIP", null); }
        set { PlayerPrefs.SetString("isVIP", value); }
    }

    /// <summary>
    /// 当前车最大级数
    /// </summary>
    public static int CarCurrentMaxLv
    {
        // Defaults to 1, so a fresh save reports level 1.
        get { return PlayerPrefs.GetInt("current_car_lv", 1); }
        set
        {
            // The stored value is read before it is overwritten, so only a strictly higher level
            // is reported. For example, with 5 stored, setting 6 calls AddCarLevel(6) and then
            // stores 6, while setting 5 or 3 only stores the value.
            if (value > PlayerPrefs.GetInt("current_car_lv", 1))
                GameMain.GameEntry.MyAppsFlyer.AddCarLevel(value);
            // Writing comes after the comparison above; if the two steps were swapped, the check
            // would compare the new value with itself and never report.
            PlayerPrefs.SetInt("current_car_lv", value);
        }
    }
    /// <summary>
    /// 购买的时间
    /// </summary>
    public static int BuyIncomeTime
    {
        // Both purchase timers default to 0 when never stored.
        get { return PlayerPrefs.GetInt("buy_income_time", 0); }
        set { PlayerPrefs.SetInt("buy_income_time", value); }
    }
    public static int BuySpeedTime
    {
        get { return PlayerPrefs.GetInt("buy_speed_time", 0); }
        set { PlayerPrefs.SetInt("buy_speed_time", value); }
    }

    /// <summary>
    /// 离开游戏后的时间戳
    /// </summary>
    public static string TimerList
    {
        // Returns null when never stored.
        get { return PlayerPrefs.GetString("timer_list", null); }
        set { PlayerPrefs.SetString("timer_list", value); }
    }

    /// <summary>
    /// 音乐开关
    /// </summary>
    public static int Music
    {
        // Music and Sound default to 1 when never stored.
        get { return PlayerPrefs.GetInt("music", 1); }
        set { PlayerPrefs.SetInt("music", value); }
    }
    /// <summary>
    /// 音效开关
    /// </summary>
    public static int Sound
    {
        get { return PlayerPrefs.GetInt("sound", 1); }
        set { PlayerPrefs.SetInt("sound", value); }
    }

    /// <summary>
    /// 购买到几级
    /// </summary>
    public static int BuyLv
    {
        // Defaults to 1, while FreeLv below defaults to 0.
        get { return PlayerPrefs.GetInt("BuyLv", 1); }
        set { PlayerPrefs.SetInt("BuyLv", value); }
    }
    /// <summary>
    /// 免费购买的次数
    /// </summary>
    public static int FreeLv
    {
        get { return PlayerPrefs.GetInt("free_lv", 0); }
        set { PlayerPrefs.SetInt("free_lv", value); }
    }

    /// <summary>
    /// 金币数
    /// </summary>
    public static string Coin
    {
        // Kept as a string and returns null when never stored.
        get { return PlayerPrefs.GetString("coin", null); }
        set
        {
            // Both UI calls run on every assignment, even when the amount is unchanged. They run
            // before the write, so anything they read from Coin still sees the previous amount.
            MainUIForm.Current?.StartPlayCoinAnimation(true);
            MainUIForm.Current.UpdateBuyCarUI();
            // The new amount is written only after the UI refresh calls above have returned.
            PlayerPrefs.SetString("coin", value);
        }
    }
    /// <summary>
    /// 钻石数
    /// </summary>
    public static int Diamonds
    {
        // Diamonds and RareBox are plain integer counters that default to 0.
        get { return PlayerPrefs.GetInt("diamonds", 0); }
        set { PlayerPrefs.SetInt("diamonds", value); }
    }
    public static int RareBox
    {
        get { return PlayerPrefs.GetInt("rare_box", 0); }
        set { PlayerPrefs.SetInt("rare_box", value); }
    }
    /// <summary>
    /// 离线收益
    /// </summary>
    public static string Off_Line
    {
        // Defaults to an empty string.
        get { return PlayerPrefs.GetString("off_line", ""); }
        set { PlayerPrefs.SetString("off_line", value); }
    }
    /// <summary>
    /// 当天第几次登录游戏
    /// </summary>
    public static int Days
    {
        // Defaults to 1 rather than 0.
        get { return PlayerPrefs.GetInt("days", 1); }
        set { PlayerPrefs.SetInt("days", value); }
    }

    /// <summary>
    /// 年
    /// </summary>
    public static int Year
    {
        // Year, Month and Day default to 0, which is not a valid calendar year, month or day.
        get { return PlayerPrefs.GetInt("Year", 0); }
        set { PlayerPrefs.SetInt("Year", value); }
    }
    /// <summary>
    /// 月
    /// </summary>
    public static int Month
    {
        get { return PlayerPrefs.GetInt("Month", 0); }
        set { PlayerPrefs.SetInt("Month", value); }
    }
    /// <summary>
    /// 日
    /// </summary>
    public static int Day
    {
        get { return PlayerPrefs.GetInt("Day", 0); }
        set { PlayerPrefs.SetInt("Day", value); }
    }
    /// <summary>
    /// boss存储
    /// </summary>
    public static int Kuang
    {
        get { return PlayerPrefs.GetInt("Kuang", 0); }
        set { PlayerPrefs.SetInt("Kuang", value); }
    }
    public static string CarList
    {
        // Uses the PlayerPrefs overload without a default, which returns an empty string when the
        // key is missing.
        get { return PlayerPrefs.GetString("CarList"); }
        set { PlayerPrefs.SetString("CarList", value); }
    }
    /// <summary>
    /// 合成次数
    /// </summary>
    public static int SynthesisCount
    {
        // Defaults to 0, like the other counters that follow.
        get { return PlayerPrefs.GetInt("SynthesisCount", 0); }

        set { PlayerPrefs.SetInt("SynthesisCount", value); }
    }

    /// <summary>
    /// 看视频免费矿车次数
    /// </summary>
    public static int VideoCount
    {
        get { return PlayerPrefs.GetInt("VideoCount", 0); }
        set { PlayerPrefs.SetInt("VideoCount", value); }
    }

    /// <summary>
    /// 每天限制超级矿的免费机会
    /// </summary>
    public static int SuperMinesCount
    {
        get { return PlayerPrefs.GetInt("SuperMinesCount", 0); }
        set { PlayerPrefs.SetInt("SuperMinesCount", value); }
    }
    /// <summary>
    /// 每天可领取超级矿次数
    /// </summary>
    public static int ReceiveSuperMinesCount
    {
        get { return PlayerPrefs.GetInt("ReceiveSuperMinesCount", 0); }
        set { PlayerPrefs.SetInt("ReceiveSuperMinesCount", value); }
    }
    /// <summary>
    /// 判断是否是第一次弹
    /// </summary>
    public static int SuperMinesOne
    {
        get { return PlayerPrefs.GetInt("SuperMinesOne", 0); }
        set { PlayerPrefs.SetInt("SuperMinesOne", value); }
    }

    /// <summary>
    /// 每天限制boss的免费机会
    /// </summary>
    public static int BossCount
    {
        get { return PlayerPrefs.GetInt("BossCount", 0); }
        set { PlayerPrefs.SetInt("BossCount", value); }
    }
    /// <summary>
    /// 每天可领取boss次数
    /// </summary>
    public static int ReceiveBossCount
    {
        get { return PlayerPrefs.GetInt("ReceiveBossCount", 0); }

        set { PlayerPrefs.SetInt("ReceiveBossCount", value); }
    }

    /// <summary>
    /// 赠送车
    /// </summary>
    public static string GetCar
    {
        // Defaults to an empty string.
        get { return PlayerPrefs.GetString("GetCar", ""); }
        set { PlayerPrefs.SetString("GetCar", value); }
    }
    /// <summary>
    /// 挑战副本
    /// </summary>
    public static int TaskFB
    {
        get { return PlayerPrefs.GetInt("TaskFB", 0); }
        set { PlayerPrefs.SetInt("TaskFB", value); }
    }
    /// <summary>
    /// 每日登录
    /// </summary>
    public static int DailyLogin
    {
        get { return PlayerPrefs.GetInt("DailyLogin", 0); }
        set { PlayerPrefs.SetInt("DailyLogin", value); }
    }
    /// <summary>
    /// 领取过的任务
    /// </summary>
    public static string Task1_0
    {
        get { return PlayerPrefs.GetString("Task1_0", ""); }
        set { PlayerPrefs.SetString("Task1_0", value); }
    }
    public static int TaskYear
    {
        // TaskYear, TaskMonth and TaskDay default to 0, like Year, Month and Day, but are stored
        // under their own keys.
        get { return PlayerPrefs.GetInt("TaskYear", 0); }
        set { PlayerPrefs.SetInt("TaskYear", value); }
    }
    public static int TaskMonth
    {
        get { return PlayerPrefs.GetInt("TaskMonth", 0); }
        set { PlayerPrefs.SetInt("TaskMonth", value); }
    }
    public static int TaskDay
    {
        get { return PlayerPrefs.GetInt("TaskDay", 0); }
        set { PlayerPrefs.SetInt("TaskDay", value); }
    }

    /// <summary>
    /// 初始化转盘次数
    /// </summary>
    public static int TurntableCount
    {
        // Defaults to 3, not 0, so a fresh save starts with a count of 3.
        get { return PlayerPrefs.GetInt("TurntableCount", 3); }
        set { PlayerPrefs.SetInt("TurntableCount", value); }
    }
    /// <summary>
    /// 时间道具
    /// </summary>
    public static string TimeProp
    {
        // Defaults to an empty string.
        get { return PlayerPrefs.GetString("TimeProp", ""); }
        set { PlayerPrefs.SetString("TimeProp", value); }
    }
    /// <summary>
    /// 免费转盘次数
    /// </summary>
    public static int Turntable
    {
        get { return PlayerPrefs.GetInt("Turntable", 0); }
        set { PlayerPrefs.SetInt("Turntable", value); }
    }
    /// <summary>
    /// 转盘是否合并
    /// </summary>
    public static int GiveBox
    {
        get { return PlayerPrefs.GetInt("GiveBox", 0); }
        set { PlayerPrefs.SetInt("GiveBox", value); }
    }
    /// <summary>
    /// 碎片
    /// </summary>
    public static int Debris
    {
        get { return PlayerPrefs.GetInt("Debris", 0); }
        set { PlayerPrefs.SetInt("Debris", value); }
    }

    /// <summary>
    /// 基地系统核心存档
    /// </summary>
    public static string BaseSysArchive
    {
        // An empty string means there is no base save. BaseSystem.InitBaseSysConfiguration then
        // starts from config row 0 and writes the row back here as JSON.
        get { return PlayerPrefs.GetString("BaseSys", ""); }
        set { PlayerPrefs.SetString("BaseSys", value); }
    }
    /// <summary>
    /// 科技系统存档
    /// </summary>
    public static string TechnologySysArchive
    {
        // TechnologySysArchive and NextLevelTechnologySysArchive both default to an empty string.
        get { return PlayerPrefs.GetString("TechnologySys", ""); }
        set { PlayerPrefs.SetString("TechnologySys", value); }
    }
    
    /// <summary>
    /// 下一级科技系统存档
    /// </summary>
    public static string NextLevelTechnologySysArchive
    {
        get { return PlayerPrefs.GetString("NextLevelTechnologySysArchive", ""); }
        set { PlayerPrefs.SetString("NextLevelTechnologySysArchive", value); }
    }
}
