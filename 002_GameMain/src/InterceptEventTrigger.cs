/*
 * Lets a UI element take raycast hits or let them pass, switched at runtime through isIntercept.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InterceptEventTrigger : MonoBehaviour, ICanvasRaycastFilter
{
    public bool isIntercept = false;
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return isIntercept;
    }
}
