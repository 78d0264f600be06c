using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Logs pointer release on this object and does nothing else.
/// </summary>
public class Trash : MonoBehaviour,IPointerUpHandler// 垃圾
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("OnTriggerEnter:" + eventData);
    }
}
