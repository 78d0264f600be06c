using System.Collections.Generic;
/// <summary>
/// 矿车属性存档
/// </summary>
public class Car
{
    /// <summary>
    /// 矿车等级
    /// </summary>
    public int Lv;
    /// <summary>
    /// 名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 秒收益
    /// </summary>
    public double Speed;
    /// <summary>
    /// 收益
    /// </summary>
    public double Income;
    /// <summary>
    /// 收益单位
    /// </summary>
    public string IncomeUnit;
    /// <summary>
    /// 送箱子时间
    /// </summary>
    public int GiveLv;
    /// <summary>
    /// 购买
    /// </summary>
    public double Coin;
    /// <summary>
    /// 购买单位
    /// </summary>
    public string CoinUnit;
    /// <summary>
    /// 升级获得钻石数量
    /// </summary>
    public int Diamonds;
    /// <summary>
    /// 矿车升级价格
    /// </summary>
    public int Price;
    public string PriceUnit;
}
/// <summary>
/// 矿车等级和位置
/// </summary>
public class Cars
{
    /// <summary>
    /// 等级
    /// </summary>
    public int lv;
    /// <summary>
    /// 位置
    /// </summary>
    public int pos;
}
/// <summary>
/// A Car row with an added Count. GetCarList only wraps a list of them in one object.
/// </summary>
public class GetCar : Car
{
    public int Count;
}
public class GetCarList
{
    public List<GetCar> getCars;
}
