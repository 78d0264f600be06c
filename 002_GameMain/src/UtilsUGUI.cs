/*
 * Wraps UI pointer events of EventTriggerListener and ScrollViewItemEventTrigger so that each
 * handler passes through one global gate, CanControl, and fires shared notification hooks. When
 * CanControl is null every event goes through; otherwise the callback runs only when CanControl
 * returns true. Most Set methods assign the listener's delegate, replacing any earlier handler,
 * while AddOnClick appends. The click wrappers other than SetCloseOnClick raise OnClickGo, and
 * SetOnDrag raises OnDragGo, so other code can observe interaction without registering on each
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UtilsUGUI{

    /// <summary>
    /// Global input gate; null means everything is allowed. It receives the object the handler
    /// belongs to.
    /// </summary>
    public static Func<GameObject ,bool> CanControl;
    /// <summary>
    /// 点击之后会消失的东西
    /// </summary>
    public static void SetCloseOnClick(GameObject go, Action<GameObject> callBack)
    {
        // A null object registers nothing and raises no error.
        if (go != null)
        {
            // Assigning replaces any click handler set earlier on this object, including one from
            // SetOnClick.
            EventTriggerListener.Get(go).onClick = (_go) =>
            {
                if (CanControl == null)
                {
                    if (callBack != null) callBack(_go);
                }
                else if (CanControl(_go))
                {
                    if (callBack != null) callBack(_go);
                }
            };
        }
    }
    /// <summary>
    /// These global hooks are raised by most click wrappers and by SetOnDrag once the gate passes,
    /// even when the per-object callback is null.
    /// </summary>
    public static Action<GameObject> OnClickGo;
    public static Action<GameObject> OnDragGo;
    public static void SetScollViewItemOnClick(GameObject go, Action<GameObject> callBack)
    {
        if (go != null)
        {
            // Uses the scroll-view trigger instead of EventTriggerListener; otherwise it behaves
            // like SetOnClick without the sound event.
            ScrollViewItemEventTrigger.Get(go).onClick = (_go) =>
            {
                if (CanControl == null)
                {
                    if (callBack != null) callBack(_go);
                    OnClickGo?.Invoke(_go);
                }
                else if (CanControl(_go))
                {
                    if (callBack != null) callBack(_go);
                    OnClickGo?.Invoke(_go);
                }
            };
        }
    }

    //对点击进行封装

    /// <summary>
    /// 点击时
    /// </summary>
    public static void SetOnClick(GameObject go, Action<GameObject> callBack)
    {
        if (go != null)
        {
            EventTriggerListener.Get(go).onClick = (_go) =>
            {
                // The two branches run identical steps; only the gate decides whether either one
                // runs.
                if (CanControl == null)
                {
                    if (callBack != null)
                    {
                        callBack(_go);
                        // The EID_UISound event is dispatched only when a callback exists, after
                        // that callback has run.
                        EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[1] { 10001 }, 0);//事件向上抛出
                    }
                    // OnClickGo fires whether or not a callback was given.
                    OnClickGo?.Invoke(_go);

                }
                else if (CanControl(_go))
                {
                    if (callBack != null)
                    {
                        callBack(_go);
                        EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[1] { 10001 }, 0);
                    }
                    OnClickGo?.Invoke(_go);
                }
            };
        }
    }

    public static void AddOnClick(GameObject go, Action<GameObject> callBack)
    {
        if (go != null)
        {
            // Using += keeps earlier handlers, so calling this twice on one object runs the
            // callback twice per click.
            EventTriggerListener.Get(go).onClick += (_go) =>
            {
                if (CanControl == null)
                {
                    if (callBack != null) callBack(_go);
                    OnClickGo?.Invoke(_go);
                }
                else if (CanControl(_go))
                {
                    if (callBack != null) callBack(_go);
                    OnClickGo?.Invoke(_go);
                }
            };
        }
    }

    /// <summary>
    /// 拖拽时
    /// </summary>
    public static void SetOnDrag(GameObject go, Action<GameObject,PointerEventData> callBack)
    {
        if (go != null)
        {
            EventTriggerListener.Get(go).onDrag = (_go,data) =>
            {
                if (CanControl == null)
                {
                    if (callBack != null) callBack(_go,data);
                    // Raised on every drag event that passes the gate.
                    OnDragGo?.Invoke(_go);
                }
                else if (CanControl(_go))
                {
                    if (callBack != null) callBack(_go,data);
                    OnDragGo?.Invoke(_go);
                }
            };
        }
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    public static void SetOnDragStart(GameObject go, Action<GameObject, PointerEventData> callBack)
    {
        if (go != null)
        {
            // The start and end of a drag do not raise OnDragGo.
            EventTriggerListener.Get(go).onDragStart = (_go, data) =>
            {
                if (CanControl == null)
                {
                    if (callBack != null) callBack(_go, data);
                }
                else if (CanControl(_go))
                {
                    if (callBack != null) callBack(_go, data);
                }
            };
        }
    }

    /// <summary>
    /// 拖拽结束时
    /// </summary>
    public static void SetOnDragEnd(GameObject go, Action<GameObject,PointerEventData> callBack)
    {
        if (go != null)
        {
            // Callbacks receive the PointerEventData from the listener unchanged, so drag
            // positions and deltas come from it.
            EventTriggerListener.Get(go).onDragEnd = (_go,data) =>
            {
                if (CanControl == null)
                {
                    if (callBack != null) callBack(_go,data);
                }
                else if (CanControl(_go))
                {
                    if (callBack != null) callBack(_go,data);
                }
            };
        }
    }

    /// <summary>
    /// 按下时
    /// </summary>
    public static void SetOnPointDown(GameObject go, Action<GameObject,PointerEventData> callBack)
    {
        if (go != null)
        {
            // Down and up handlers use the same gate and raise no hook.
            EventTriggerListener.Get(go).onDown = (_go,data) =>
            {
                if (CanControl == null)
                {
                    if (callBack != null) callBack(_go, data);
                }

                else if (CanControl(go))
                {
                    if (callBack != null) callBack(_go,data);
                }
            };
        }
    }

    /// <summary>
    /// 抬起时
    /// </summary>
    public static void SetOnPointUp(GameObject go, Action<GameObject,PointerEventData> callBack)
    {
        if (go != null)
        {
            EventTriggerListener.Get(go).onUp = (_go,data) =>
            {
                if (CanControl == null)
                {
                    if (callBack != null) callBack(_go, data);
                }

                else if (CanControl(go))
                {
                    if (callBack != null) callBack(_go,data);
                }
            };
        }
    }
}
