/*
 * Sets the sortingOrder of every Renderer below this object to one value. The object's own
 * Renderer is left alone because the walk starts at its children.
 */
using UnityEngine;


public class UIDepth : MonoBehaviour
{
    public int orderInLayer = 0;

    void OnEnable()
    {
      
    }
    public void InitOrderInLayer(int order)
    {
        GetAllChildRenderer(transform, order);
    }

    public void GetAllChildRenderer(Transform parent, int orderInLayer)
    {
        TransformUtils.SetAllComponentItem<Renderer>(parent, (render)=> {
            render.sortingOrder = orderInLayer;
        });
    }
}
