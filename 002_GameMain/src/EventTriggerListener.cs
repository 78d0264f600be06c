/*
 * Pointer and drag events that the EventSystem raises on this object are passed on to optional
 * delegates. Clicks pass only the object, and the other events also pass the event data. A
 * delegate left null means that kind of event is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns pointer events on its object into delegate calls. Get adds the component once and
/// returns it afterwards, so UtilsUGUI can set one delegate per kind of event.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// These are plain fields, not events, so assigning one replaces any earlier handler instead of
    /// adding to it.
    /// </summary>
    public Action<GameObject> onClick;
    public Action<GameObject, PointerEventData> onDown;
    public Action<GameObject, PointerEventData> onUp;
    public Action<GameObject, PointerEventData> onDragStart;
    public Action<GameObject, PointerEventData> onDrag;
    public Action<GameObject, PointerEventData> onDragEnd;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// Unity sends this only when the press and the release both land on this object. The event
    /// data is dropped, so click handlers get just the GameObject.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject, eventData);
    }

    /// <summary>
    /// Because this type implements the drag interfaces, the object takes drags for itself, and a
    /// parent such as a ScrollRect no longer receives drags that start here.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onDragStart != null) onDragStart(gameObject, eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag(gameObject, eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onDragEnd != null) onDragEnd(gameObject, eventData);
    }
}
