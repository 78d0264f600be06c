using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One row of a DynamicInfinityListRenderer. The renderer binds a row by SetData with the row's
/// index as mData; subclasses override OnRenderer to rebuild the row from that index each time it
/// is bound, since rows are reused. A click on the row itself (not on a button inside it) calls
/// OnSelect.
/// </summary>
public class DynamicInfinityItem : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// The bound row's index (an int) into the renderer's data provider.
    /// </summary>
    protected object mData;

    public Action<DynamicInfinityItem> OnSelect;
    public Action<DynamicInfinityItem> OnUpdate;

    public void SetData(object data)
    {
        mData = data;
        OnRenderer();
        if (OnUpdate != null) OnUpdate(this);
    }

    /// <summary>
    /// Called every time a row is bound; the base has nothing to draw.
    /// </summary>
    protected virtual void OnRenderer()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (OnSelect != null) OnSelect(this);
    }

    public override string ToString()
    {
        return name + " [" + mData + "]";
    }
}
