using System.Collections.Generic;
/// <summary>
/// 玩家信息存档 数据从这里走
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// 总金币收益
    /// </summary>
    public float Income;
    /// <summary>
    /// 总金币秒收益
    /// </summary>
    public float Speed;
    /// <summary>
    /// 碎片
    /// </summary>
    public int Debris;
    /// <summary>
    /// 矿石数量
    /// </summary>
    public int NumberOfMine;
    /// <summary>
    /// 地面矿车集合
    /// </summary>
    public List<Cars> cars;
    /// <summary>
    /// 传送带上矿车的集合
    /// </summary>
    public List<Cars> carUp;
    /// <summary>
    /// 传送带上箱子的集合
    /// </summary>
    public List<Boxs> boxes;
    /// <summary>
    /// 地面矿车锁住的数量
    /// </summary>
    public int lockCount;
}
/// <summary>
/// Wraps the timer list in a single object.
/// </summary>
public class TimerList
{
    public List<Timers> timers;
}
/// <summary>
/// A timer found by _name, with its start time and validity held as long integers.
/// </summary>
public class Timers
{
    public string _name;
    public long startTime;
    public long validity;
}
