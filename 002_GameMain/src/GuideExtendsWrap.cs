/*
 * Static helpers for the guide system. Handle acts on a step's handle type. DropEgg spawns boxes.
 * DrogToBattle, ReToHome and Slide choose the guide target through the static handle and ask
 * GuideUIForm to show a drag, click or slide hint. CloseAllWindow closes windows until MainUIForm
 * is on top, and AddGuideWindow registers known form instances with GuideManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
using SUIFW;



public class GuideExtendsWrap
{
    /// <summary>
    /// Must be assigned before DrogToBattle, ReToHome or Slide is called, because all three call
    /// methods on it.
    /// </summary>
    public static GuideHandler handle;

    public const string MainUIForm = "MainUIForm";

    public const string GameActorPath = "Fuse/";

    private static string[] ss;

    /// <summary>
    /// Logs each handle type at error level. StopGame moves to the next step through CheckToNext;
    /// GuideTxt and every other type do nothing here.
    /// </summary>
    public static void Handle(GuideType.HandleType handleType, GuideManager manager, TableGuide gStep)
    {
        Debug.LogError(handleType.ToString());
        switch (handleType)
        {
            case GuideType.HandleType.GuideTxt:
                break;
            case GuideType.HandleType.StopGame:
                Debug.LogError("TODO暂停游戏");
                manager.CheckToNext();
                break;
        }
    }

    private static char[] split = new char[] { '|' };

    /// <summary>
    /// handle_value1 is read as the box count. If it is not an integer, TryParse sets num to 0,
    /// replacing the starting value of 1. The method always reports success.
    /// </summary>
    public static bool DropEgg(TableGuide gStep)
    { 
        int num = 1;
        int.TryParse(gStep.handle_value1, out num);
        
        BoxControl.Instance.CreatBox(Boxtype.Give, num);
        return true;
    }


    #region 引导指向 可归 拖动指引的父对象

    public static void DrogToBattle(GuideManager manager, TableGuide gStep)
    {
        handle.SetGuidingGo(MainUIForm, handle.GetActorPath(gStep.handle_value1));
        GuideUIForm.Current.ShowDrag(manager.guildingGo, handle.GetBattleZone(), handle.GetGameWindowGo());
    }
    public static void ReToHome(GuideManager manager, TableGuide gStep)
    {
        handle.SetGuidingGo(MainUIForm, handle.GetActorPath(gStep.handle_value1));
        GuideUIForm.Current.ShowClick(manager.guildingGo);
    }
    public static void Slide(GuideManager manager, TableGuide gStep)
    {
        handle.SetGuidingGo(gStep.handle_value1, gStep.handle_value2);
        GuideUIForm.Current.ShowSlide(manager.guildingGo);
    }
    #endregion
    #region 拖动指引 父对象
    public static void UIDrag(GuideManager manager)
    {
    }
    #endregion

    #region BadID
    /// <summary>
    /// Keeps closing windows until MainUIForm is on top or the form stack is empty.
    /// </summary>
    public static void CloseAllWindow()
    {
        while (!UIManager.GetInstance().IsWindowTop<MainUIForm>())
        {
            if (UIManager.GetInstance()._StaCurrentUIForms.Count == 0)
            {
                break;
            }
            else
            {
                UIManager.GetInstance().CloseOtherWindow();
            }        
        }
    }
    #endregion

    /// <summary>
    /// 引导窗口加入
    /// </summary>
    /// <param name="winName"></param>
    public static void AddGuideWindow(string winName)
    {
        // Only the four listed names are registered, and a name already present is never replaced.
        // Any other name registers nothing.
        Dictionary<string, BaseUIForm> gWindow = GuideManager.instance.guideWindows;
        if (gWindow == null)
        {
            return;
        }
        if (!gWindow.ContainsKey(winName))
        {
            switch (winName)
            {
        
                case MainUIForm:
                    gWindow[GuideExtendsWrap.MainUIForm] = global::MainUIForm.Current;
                    break;
                case "NewCarUIForm":
                    gWindow["NewCarUIForm"] = NewCarUIForm.Current;
                    break;
                case "BaseViewUIForm":
                    gWindow["BaseViewUIForm"] = BaseViewUIForm.Current;
                    break;
                case "PropUIForm":
                    gWindow["PropUIForm"] = PropUIForm.Current;
                    break;

                default:
                    if (!string.IsNullOrEmpty(winName))
                    {
                        Type.GetType(winName);//过滤了空类型 尽可能少的引用
                    }
                    break;
            }
        }

    }


}
