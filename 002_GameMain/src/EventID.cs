/// <summary>
/// Holds integer ids for EventMgr events, grouped by range: 1 for harvester removal, 1001 to 1009
/// for technology and base upgrade, save, load and countdown events, 2001 for wind income and 3001
/// for UI sound. Both sound constants share the value 3001, so they address the same listeners.
/// </summary>
public sealed class EventID
{
    //车辆销毁事件
    public const int EID_DestroyHarvester = 1;

    //科技系统事件
    public const int EID_TechnologyUpgrade = 1001;

    //基地系统事件
    public const int EID_BasesystemUpgrade = 1002;

    //科技系统存档
    public const int EID_TechnologyArchive = 1003;
    //基地系统存档
    public const int EID_BasesystemArchive = 1004;

    //科技系统读档（读取转数本地化数据）
    public const int EID_TechnologyRenew = 1005;
    //基地系统读档（读取转数本地化数据）
    public const int EID_BasesystemRenew = 1006;

    //基地升级倒计时
    public const int EID_BasesystemUpgradeCountdown = 1007;

    //基地升级成功,数据保存
    public const int EID_BasesystemUpgradeSucceed = 1008;
    //科技系统加载完毕进行通知
    public const int EID_TechnologySysLoadingCompleted = 1009;



    // 风车收益
    public const int EID_IncomeWindScore = 2001; 

    //UI点击按钮确认音效事件
    public const int EID_ButtonOnClick = 3001;
    //播放通用音效
    public const int EID_UISound = 3001;
}
