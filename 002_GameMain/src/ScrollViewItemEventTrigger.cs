using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener for an item inside a scroll view. It handles clicks only, so drags still reach
/// the ScrollRect and the list scrolls. Get adds the component once and returns it afterwards.
/// </summary>
public class ScrollViewItemEventTrigger : MonoBehaviour, IPointerClickHandler
{
    public Action<GameObject> onClick;

    public static ScrollViewItemEventTrigger Get(GameObject go)
    {
        ScrollViewItemEventTrigger trigger = go.GetComponent<ScrollViewItemEventTrigger>();
        if (trigger == null)
        {
            trigger = go.AddComponent<ScrollViewItemEventTrigger>();
        }
        return trigger;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
    }
}
