/// <summary>
/// Holds string constants, one ad unit identifier for each in-game reward spot plus one application
/// identifier. The spots are plane upgrade, gift box, purchase, free-upgrade purchase, speed and
/// income buffs, turntable, double gold, mine search, retry, triple output, free gold and diamonds,
/// shorter base upgrade, UFO and UI switch. The class has no state or methods. Because the fields
/// are const, their values are copied into any code that references them at compile time.
/// </summary>
public class AdmobList
{
    //二级界面---飞机升级
    public const string MainForm_MineCartUpgrad = "YOUR_ADMOB_AD_UNIT_ID_01";
    //二级界面---飞机礼包
    public const string MainForm_MineCartTreasureBox = "YOUR_ADMOB_AD_UNIT_ID_02";
    //二级界面---购买飞机
    public const string Store_BuyMineCart = "YOUR_ADMOB_AD_UNIT_ID_03";
    //二级界面---购买免费升级飞机
    public const string Store_BuyMineCsartFreeUpgrad = "YOUR_ADMOB_AD_UNIT_ID_04";
    //二级界面---双倍速度
    public const string Prop_DoubleSpeedBuff = "YOUR_ADMOB_AD_UNIT_ID_05";
    //二级界面---双倍收益
    public const string Prop_DoubleIncomeBuff = "YOUR_ADMOB_AD_UNIT_ID_06";
    //二级界面--打开转盘UI
    public const string OpenTurn = "YOUR_ADMOB_AD_UNIT_ID_07";
    //二级界面--双倍金币
    public const string DoubleGold = "YOUR_ADMOB_AD_UNIT_ID_08";
    //二级界面--探索界面----获得飞机（超级矿洞里面搜索到飞机）
    public const string GetAllMine = "YOUR_ADMOB_AD_UNIT_ID_09";
    //二级界面--失败界面---重新挑战
    public const string ReDefiance = "YOUR_ADMOB_AD_UNIT_ID_10";
    //二级界面--胜利界面---三倍产出
    public const string TrebleOutPut = "YOUR_ADMOB_AD_UNIT_ID_11";
    //二级界面--免费获得金钱
    public const string GetFreeGold = "YOUR_ADMOB_AD_UNIT_ID_12";
    //二级界面--免费获得钻石
    public const string GetFreeDiamond = "YOUR_ADMOB_AD_UNIT_ID_13";
    //二级界面--缩短基地升级时间
    public const string DecreaseUpgreadTime = "YOUR_ADMOB_AD_UNIT_ID_14";
    //二级界面--开启UFO
    public const string OpenUFO = "YOUR_ADMOB_AD_UNIT_ID_15";
    //二级界面--切换UI
    public const string ChangeUI = "YOUR_ADMOB_AD_UNIT_ID_16";
	//应用ID
	public const string AndroidID = "YOUR_ADMOB_APP_ID";
}
