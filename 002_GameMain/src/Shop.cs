using System.Collections.Generic;
/// <summary>
/// 商店存档数据
/// </summary>
public class Shop
{
    /// <summary>
    /// 原价
    /// </summary>
    public double AdBuy1;
    /// <summary>
    /// 折扣
    /// </summary>
    public double Discount;
    /// <summary>
    /// 折扣后价格
    /// </summary>
    public double AdBuy2;
    /// <summary>
    /// 购买后冷却
    /// </summary>
    public double Time;
    /// <summary>
    /// 免费购买矿车范围
    /// </summary>
    public double FreeRange;
    /// <summary>
    /// 购买矿车范围
    /// </summary>
    public double FreeLvUp;
    /// <summary>
    /// 购买矿车等级限制
    /// </summary>
    public double FreeLvRange;
    /// <summary>
    /// 达到此等级 无法购买免费矿车
    /// </summary>
    public double FreeMaxLv;
    /// <summary>
    /// 达到此矿车等级购买商店矿车增加矿车等级
    /// </summary>
    public double CoinBuyLv;
    /// <summary>
    /// 钻石购买矿车达到此等级增加矿车等级
    /// </summary> 
    public double DbuyLv;
    /// <summary>
    /// 上面钻石购买矿车需要扣除50%钻石价格
    /// </summary>
    public double Lock;
}
/// <summary>
/// 签到
/// </summary>
public class SignIn
{
    ///<summary>
    ///天数
    /// </summary>
    public double Day;

    ///<summary>
    ///奖励
    /// </summary>
    public double Reward;
    ///<summary>
    ///可不可以领取
    /// </summary>
    public double Count;
    ///<summary>
    ///奖励展示
    /// </summary>
    public string Display;
}
/// <summary>
/// 基础任务
/// </summary>
public class Task
{
    ///<summary>
    ///编号
    /// </summary>
    public int id;
    ///<summary>
    ///任务类型
    /// </summary>
    public string type;
    /// <summary>
    /// 条件1
    /// </summary>
    public int condition1;
    /// <summary>
    /// 条件2
    /// </summary>
    public int condition2;
    /// <summary>
    /// 奖励类型
    /// </summary>
    public int rewardType;
    /// <summary>
    /// 奖励值
    /// </summary>
    public int rewardCount;
    /// <summary>
    /// 任务描述
    /// </summary>
    public string describe;

}
/// <summary>
/// 累计任务
/// </summary>
public class Task1_0 : Task
{
    /// <summary>
    /// 点击一次
    /// </summary>
    public bool IsComplete;
}
/// <summary>
/// 累积任务列表
/// </summary>
public class Task1_0List
{
    /// <summary>
    /// Claimed 1_0 tasks are added to GameControl.Instance.task1_0s as Task1_0 entries with
    /// IsComplete set.
    /// </summary>
    public List<Task1_0> task1_0s;
}
/// <summary>
/// 钻石直接获得秒或者时间
/// </summary>
public class TimeProps
{
    /// <summary>
    /// One diamond amount paired with a time value.
    /// </summary>
    public double time;
    public double diamonds;
}
/// <summary>
/// One turntable entry: what it gives, how many, and its probability.
/// </summary>
public class Turntable
{
    public TurntablrType type;
    public double count;
    public double probability;
}
/// <summary>
/// Stores id, lv and type as doubles, so they need casting before use as integers.
/// </summary>
public class UnlockInfo
{
    /// <summary>
    /// 编号
    /// </summary>
    public double id;
    /// <summary>
    /// 描述
    /// </summary>
    public string describe;
    /// <summary>
    /// 矿车解锁等级
    /// </summary>
    public double lv;
    /// <summary>
    /// 解锁类型 1是pos 2是type
    /// </summary>
    public double type;
}
