/*
 * Enumerations for the integer codes in the guide table. HandleType selects what GuideHandler does
 * for a step, and TriggerType names the kind of game event that starts or advances a step. The
 * numeric values must match the table data.
 */
using UnityEngine;

public class GuideType
{
    public enum HandleType
    {
        None = 0,
        Talk = 1,
        Click = 2,
        UIDrag = 3,
        DragCombine = 4,
        DragToMine = 5,
        ReToHome = 6,
        OpenEgg = 7,
        DropEgg = 8,
        Delay = 9,//延时
        Delete = 10,//删除
        AddMoney = 11,
        Slide = 12,
        GuideTxt = 13,
        StopGame = 14,
    }

    public enum TriggerType
    {
        None = 0,
        FirstEnterGame = 1, //第一次进入游戏
        UpgradeLvl = 2, //升级某级载具
        CombineSuccess = 3, //合成两个为某级载具
        EnterMine = 4, //派遣某级载具
        OpenEgg = 5, //开启某个蛋
        OpenWindow = 6,//打开某个窗口
        EnterBossBattle = 7,//进入boss战
        CrossBossBattle = 8,//通过boss战
        SliderEnd = 9,
    }

}
