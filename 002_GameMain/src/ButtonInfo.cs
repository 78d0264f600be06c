using UnityEngine;
/// <summary>
/// 按钮数据
/// </summary>
public class ButtonInfo
{
    /// <summary>
    /// 按钮ID
    /// </summary>
    public int btnId;
    /// <summary>
    /// 按钮描述
    /// </summary>
    public string describe;
    /// <summary>
    /// 按钮钻石
    /// </summary>
    public double diamonds;
}
