/// <summary>
/// 游戏信息存档
/// </summary>
public class GameInfo
{
    /// <summary>
    /// 开箱时间限制
    /// </summary>
    public double OpenBoxCD;
    /// <summary>
    /// 送箱子最小时间
    /// </summary>
    public double GiveMin;
    /// <summary>
    /// 送箱子最大时间
    /// </summary>
    public double GiveMax;
    /// <summary>
    /// 送矿车升级概率
    /// </summary>
    public double LvUp1;
    /// <summary>
    /// 最大离线时间
    /// </summary>
    public double Off_Line_Time;
    /// <summary>
    /// 观看收益时间
    /// </summary>
    public double IncomeViewCD;
    /// <summary>
    /// 开局金币
    /// </summary>
    public double StartCoin;
    /// <summary>
    /// 开局钻石
    /// </summary>
    public double StartDiamonds;
    /// <summary>
    /// UFO最大收益
    /// </summary>
    public double UFOCoin;
    /// <summary>
    /// UFO时间限制
    /// </summary>
    public double UFO_CD;
    /// <summary>
    /// 稀有矿车概率
    /// </summary>
    public double RareBox;
    /// <summary>
    /// 稀有矿车送出等级
    /// </summary>
    public double RareBoxLv;
    /// <summary>
    /// 稀有矿车生成最大钻石
    /// </summary>
    public double RareBoxDiamonds;
    /// <summary>
    /// 稀有矿车生成最小钻石
    /// </summary>
    public double RareBoxMinDiamonds;
    /// <summary>
    /// 弹窗间隔时间
    /// </summary>
    public double TipsTime;
    /// <summary>
    /// vip界面显示概率
    /// </summary>
    public double VipViewShowTime;
    /// <summary>
    /// 商店评价时间
    /// </summary>
    public double ShopScoringTime;
    /// <summary>
    /// 分享F
    /// </summary>
    public double FBDiamonds;
    /// <summary>
    /// 5级矿车送箱子时间
    /// </summary>
    public double Box_5_Lv;
    /// <summary>
    /// 开启升矿车箱概率
    /// </summary>
    public double BoxOpenUp;
    /// <summary>
    /// 开启升矿车箱时矿车等级
    /// </summary>
    public double BoxOpenUpLv;
    /// <summary>
    /// 离线时间
    /// </summary>
    public double Player_;
    /// <summary>
    /// Boss频率
    /// </summary>
    public double BossCD;
    /// <summary>
    /// 增益一卡车数量
    /// </summary>
    #region 视频
    public double incCoins_lv1;
    /// <summary>
    /// 增益二卡车数量
    /// </summary>
    public double incCoins_lv2;
    /// <summary>
    /// 钻石界面直接获得时间F
    /// </summary>
    public double DiamondsCD;
    /// <summary>
    /// 时间界面直接获得时间F
    /// </summary>
    public double TimeCD;
    #endregion
}
/// <summary>
/// 钻石CD
/// </summary>
public class DiamondsCD
{
    /// <summary>
    /// One entry pairing a diamond amount with its probability.
    /// </summary>
    public double Diamonds;
    public double probability;
}

/// <summary>
/// 时间CD
/// </summary>
public class TimeCD
{
    /// <summary>
    /// One entry pairing a time with its probability.
    /// </summary>
    public double Time;
    public double probability;
}
/// <summary>
/// Both fields are doubles like the rest of the config, so an integer type has to be cast before it
/// is compared.
/// </summary>
public class Prop
{
    /// <summary>
    /// 类型
    /// </summary>
    public double type;
    /// <summary>
    /// 时间
    /// </summary>
    public double time;
}
