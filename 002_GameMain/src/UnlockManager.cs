/*
 * Each static method reports whether the feature at a fixed index in
 * GameControl.Instance.unlockInfos is unlocked. An entry of type 0 compares its required lv
 * against the highest cart level. Any other type compares it against the current base level.
 */
using GameMain;

public class UnlockManager
{
    static bool Num(int id)
    {
        // For example, type 0 with lv 5 and CarCurrentMaxLv 5 gives true, because the test uses
        // <=. An index past the end of unlockInfos throws.
        int curLv = GameControl.Instance.unlockInfos[id].type == 0
            ? ArchiveManager.CarCurrentMaxLv
            : Singleton<BaseSystem>.Instance.currentBaseLv;
        if (GameControl.Instance.unlockInfos[id].lv <= curLv)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 插屏开放
    /// </summary>
    public static bool Interstitial()
    {
        return Num(0);
    }

    /// <summary>
    /// 挂机宝箱开放
    /// </summary>
    public static bool TimingRewards()
    {
        return Num(1);
    }

    /// <summary>
    /// 排行开放
    /// </summary>
    public static bool Rank()
    {
        return Num(2);
    }

    /// <summary>
    /// 任务开放
    /// </summary>
    public static bool Task()
    {
        return Num(3);
    }

    /// <summary>
    /// 转盘开放
    /// </summary>
    public static bool Turntable()
    {
        return Num(4);
    }

    /// <summary>
    /// 时间道具开放
    /// </summary>
    public static bool TimeProp()
    {
        return Num(5);
    }

    public static bool RareBox()
    {
        return Num(6);
    }

    public static bool UFO()
    {
        return Num(7);
    }

    public static bool VIP()
    {
        return Num(8);
    }

    public static bool ShopViewFreeUp()
    {
        return Num(9);
    }

    public static bool ShopViewFreeBuy()
    {
        return Num(10);
    }

    public static bool Boss()
    {
        return Num(11);
    }

    public static bool SuperMines()
    {
        return Num(12);
    }

    public static bool Prop()
    {
        return Num(13);
    }

    public static bool Science()
    {
        return Num(14);
    }
}
