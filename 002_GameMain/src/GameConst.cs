public class GameConst 
{

    public const string PLAYER_INFO = "player_info"; //玩家信息 编号
    public const string PLAYER_NAME = "player_name"; //玩家名字

    public const string ISVIP = "isVIP"; //是否是VIP
    public const string BUY_INCOME_TIME = "buy_income_time"; //购买收益增加时间
    public const string BUY_SPEEED_TIME = "buy_speed_time"; //购买速度时间
    public const string BASE_UP_TIME = "base_up_time"; //升级建筑物激活的时间


    public const string TIMER_LIST = "timer_list"; //定时列表

    public const string Music = "music";//背景音乐
    public const string Sound = "sound";//声音
    public const string BuyLv = "BuyLv";//购买等级
    public const string CURRENT_CAR_LV = "current_car_lv";//现在升级矿车
    public const string FREE_LV= "free_lv";//免费升级矿车
    public const string COIN = "coin"; //代币
    public const string DIAMONDS = "diamonds";//钻石

    public const string RAREBOX = "rare_box";//珍藏盒子


    /// <summary>
    /// 离线挖矿
    /// </summary>
    public const string OFF_LINE = "off_line";

    /// <summary>
    /// 签到天数
    /// </summary>
    public const string DAYS = "days";


    /// <summary>
    /// 稀有价值分割点
    /// </summary>
    public const float RareDiamond = 0.1f;

    /// <summary>
    /// 稀有价值钻石最小数量
    /// </summary>
    public const int RareMinDiamond = 10;

    /// <summary>
    /// Negative values act as markers for ad purchase levels, not real levels.
    /// </summary>
    public static int[] ADBuyLv = new int[] { -5, -6 };
    /// <summary>
    /// 提示框对应的时间
    /// </summary>
    public const float TipsTime = 2.5f;

    /// <summary>
    /// Intervals in this class given as ints, such as 300 or 120, carry no unit in the code; check
    /// their callers before changing them.
    /// </summary>
    public const int VIPViewPopupTime = 300;

    public const int StoreRatings = 600;
    /// <summary>
    /// 绑定facebook赠送的红钻数量
    /// </summary>
    public const int FBDiamond = 300;
    /// <summary>
    /// 转盘价值的单价
    /// </summary>
    public const int TurntableLv = 1;
    /// <summary>
    /// Free升级按钮 自动升级的时间
    /// </summary>
    public const float FreeLvUp = 0.05f;
    /// <summary>
    /// 起始几级矿车只要钱就可以购买
    /// </summary>
    public const int UpLv = 4;

    /// <summary>
    /// 玩家信息
    /// </summary>
    public const string Player = "Player_";

    /// <summary>
    /// 升级奖励视频CD
    /// </summary>
    public const int BossCD = 120;

    /// <summary>
    /// 广告 生成升级按钮的等级 1-9级没有  
    /// </summary>
    public const int ADCanBuyLv = 10;

    /// <summary>
    /// 广告 刷新时间
    /// </summary>
    public const int RefreshADTime = 360;

    /// <summary>
    /// 免费升级的负数的个数
    /// </summary>
    public const int FreeUpCount = -4;

    /// <summary>
    /// 最初显示免费升级的等级
    /// </summary>
    public const int FreeLv = 4;
    /// <summary>
    /// 显示免费升级最初等级的负数
    /// </summary>
    public const int FreeUpLv = FreeUpCount + 1;

}
