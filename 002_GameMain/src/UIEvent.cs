/*
 * Forwards pointer presses and releases on this UI element to two UnityEvents assigned in the
 * inspector; an unassigned event is skipped.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public UnityEvent m_OnDown;
    public UnityEvent m_OnUp;
    public void OnPointerDown( PointerEventData eventData)
    {
        if (m_OnDown != null)
            m_OnDown.Invoke();
    }
    public void OnPointerUp( PointerEventData eventData)
    {
        if (m_OnUp != null)
            m_OnUp.Invoke();
    }
}
