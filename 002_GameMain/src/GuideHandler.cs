/*
 * Carries out one guide step at a time. HandleGuide reads the step's handle_type and then does one
 * of four things: moves the manager on at once, shows a talk, click or drag hint on GuideUIForm,
 * waits, or passes the step to GuideExtendsWrap. Before dispatching, it clears the manager's two
 * highlighted objects. The click and drag branches then store the objects the player may touch,
 * and GuideManager's input filter reads them. Object lookups go through the manager's guide-window
 * table, and actor paths depend on the current step's type, so the manager's curGuideId and
 * curStep must already point at the step being handled.
 */
using SUIFW;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每个步骤具体执行的内容
/// </summary>
public class GuideHandler
{
    GuideManager manager;

    GameObject battleZone;

    /// <summary>
    /// Storing itself in the static GuideExtendsWrap.handle lets the extension code reach these
    /// lookup helpers; creating another handler replaces that reference.
    /// </summary>
    public GuideHandler(GuideManager gm)
    {
        this.manager = gm;
        GuideExtendsWrap.handle = this;
    }
    public void HandleGuide(TableGuide gStep)
    {
        // Clearing both targets first means a step that sets no target does not leave an object
        // from the previous step unlocked.
        manager.guildingGo = null;
        manager.guildingGo2 = null;

        if (gStep == null)
        {
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.None)
        {
            // Steps of type None advance at once, so several of them in a row chain through the
            // manager in one call.
            manager.CheckToNext();
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.Talk)
        {
            manager.HideGuideWindow();

            GuideUIForm.Current.SetTalkDataAndShow(gStep.handle_value2);
            // The talk box background becomes the allowed click target, so a click on it reaches
            // GuideTrigger's Talk case.
            manager.guildingGo = GuideUIForm.Current.talkBG;
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.Click)
        {
            // handle_value1 names the window and handle_value2 the child path inside it.
            SetGuidingGo(gStep.handle_value1, gStep.handle_value2);
            GuideUIForm.Current.ShowClick(manager.guildingGo);
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.UIDrag)
        {
            GuideExtendsWrap.UIDrag(manager);
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.DragCombine)
        {
            // Both actor slots become touchable: handle_value1 is the slot dragged from and
            // handle_value2 the slot dragged to. For example, value "3" resolves to "Fuse/pos3"
            // when the current step is not OpenEgg or ReToHome.
            SetGuidingGo("MainUIForm", GetActorPath(gStep.handle_value1));
            SetGuidingGo2("MainUIForm", GetActorPath(gStep.handle_value2));

            GuideUIForm.Current.ShowDrag(manager.guildingGo, GetActor(gStep.handle_value2), GetGameWindowGo());
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.DragToMine)
        {
            GuideExtendsWrap.DrogToBattle(manager, gStep);
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.ReToHome)
        {
            GuideExtendsWrap.ReToHome(manager, gStep);
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.OpenEgg)
        {
            SetGuidingGo("MainUIForm", GetActorPath(gStep.handle_value1));

            GuideUIForm.Current.ShowClick(manager.guildingGo);
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.DropEgg)
        {
            // The step advances when the extension reports success; otherwise the whole guide
            // ends.
            if (GuideExtendsWrap.DropEgg(gStep))
            {
                manager.CheckToNext();
            }
            else
            {
                manager.StopGuide();
            }
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.Delay)
        {
            // The overlay is hidden during the wait, and the step advances after handle_value1
            // seconds.
            GuideUIForm.Current.HideElement();
            StartWaitToDo(gStep.handle_value1, () =>
            {
                manager.CheckToNext();
            });
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.AddMoney)
        {
            int price = 0;
            int.TryParse(gStep.handle_value1, out price);
            int len = 0;
            int.TryParse(gStep.handle_value2, out len);
            manager.CheckToNext();
            return;
        }
        else if (gStep.handle_type == (int)GuideType.HandleType.Slide)
        {
            GuideExtendsWrap.Slide(manager, gStep);
        }
        else
        {
            GuideExtendsWrap.Handle((GuideType.HandleType)gStep.handle_type, manager, gStep);
        }
    }
    /// <summary>
    /// The coroutine runs on GameControl.Instance because this class is not a MonoBehaviour and
    /// cannot start coroutines itself.
    /// </summary>
    void StartWaitToDo(string _sec, Action func)
    {
        GameControl.Instance.StartCoroutine(WaitToDo(_sec, func));
    }
    IEnumerator WaitToDo(string _sec, Action func)
    {
        float sec = 0;
        // A seconds string that does not parse leaves sec at 0, so the callback still runs, after
        // WaitForSeconds(0) resumes.
        float.TryParse(_sec, out sec);
        yield return new WaitForSeconds(sec);

        if (func != null) func();
    }

    /// <summary>
    /// If the path is not found under the window, the target falls back to BaseViewUIForm's return
    /// button, so the step still has something clickable.
    /// </summary>
    public void SetGuidingGo(string winName, string path)
    {
        var win = manager.GetGuideWindow(winName);
        if (win == null)
        {
            Debug.LogError(string.Format("找不到窗口对象{0}", winName));
            return;
        }
        var go = win.transform.Find(path);
        if (go == null)
        {
            go = BaseViewUIForm.Current.returnBtn.transform;
        }

        if (go != null)
        {
            manager.guildingGo = go.gameObject;
        }
        else
        {
            Debug.LogError(string.Format("在窗口{0}中找不到路径{1}的对象", winName, path));
        }
    }

    public void SetGuidingGo(GameObject go)
    {
        manager.guildingGo = go;
    }

    /// <summary>
    /// Returns the object at path inside the named window, or logs an error and returns null when
    /// the path is not found.
    /// </summary>
    public GameObject GetWindowGo(string winName, string path)
    {
        var go = manager.GetGuideWindow(winName).transform.Find(path);
        if (go != null)
        {
            return go.gameObject;
        }
        else
        {
            Debug.LogError(string.Format("在窗口{0}中找不到路径{1}的对象", winName, path));
        }
        return null;
    }

    /// <summary>
    /// Same lookup as SetGuidingGo, but it fills the second target and has no return-button
    /// fallback.
    /// </summary>
    public void SetGuidingGo2(string winName, string path)
    {
        var win = manager.GetGuideWindow(winName);
        if (win == null)
        {
            Debug.LogError(string.Format("找不到窗口对象{0}", winName));
            return;
        }
        var go = win.transform.Find(path);
        if (go != null)
        {
            manager.guildingGo2 = go.gameObject;
        }
        else
        {
            Debug.LogError(string.Format("在窗口{0}中找不到路径{1}的对象", winName, path));
        }
    }

    public GameObject GetGameWindowGo()
    {
        var win = manager.GetGuideWindow("MainUIForm");
        if (win != null)
        {
            return win.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Resolves the slot path for id under MainUIForm; returns null when the window or the child is
    /// missing.
    /// </summary>
    public GameObject GetActor(string id)
    {
        var win = manager.GetGuideWindow("MainUIForm");
        if (win != null)
        {
            var path = GetActorPath(id);
            var carGo = win.transform.Find(path);
            if (carGo != null)
            {
                return carGo.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// The path depends on the current step's type. OpenEgg descends into the child of
    /// Fuse/pos&lt;id&gt; at GameControl.Instance.carIndex, ReToHome points at a car entry in the
    /// preview grid, and any other type points at the slot itself; id "2" gives "Fuse/pos2" or
    /// "Preview/ScrollRect/Grid/car2".
    /// </summary>
    public string GetActorPath(string id)
    {
        if (GuideManager.instance.GetCurGuideType() == GuideType.HandleType.OpenEgg)
        {
            Debug.LogError(id);
            return "Fuse/pos" + id + "/" + MainUIForm.Current.transform.Find("Fuse/pos" + id).GetChild(GameControl.Instance.carIndex).name;
        }
        else if (GuideManager.instance.GetCurGuideType() == GuideType.HandleType.ReToHome)
        {
            return "Preview/ScrollRect/Grid/car" + id;
        }
        else
        {
            return "Fuse/pos" + id;
        }
    }

    public GameObject GetBattleZone()
    {
        // MainUIForm's pos child is looked up once and cached in this handler.
        if (battleZone == null)
        {
            battleZone = MainUIForm.Current.transform.Find("pos").gameObject;
        }
        return battleZone;
    }
}
