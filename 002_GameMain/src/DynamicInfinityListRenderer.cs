using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a list: one item per row of the data provider, cloned from m_RenderGO under this object
/// (the scroll view's content) and named "Item" plus the row index. Rows are laid out top-down,
/// m_CellSize apart; a zero cell height takes the template's own height. Calling SetDataProvider
/// again reuses the existing items, hides surplus ones and binds every row again.
/// </summary>
public class DynamicInfinityListRenderer : MonoBehaviour
{
    /// <summary>
    /// The row template: a prefab, or an inactive child that stays hidden.
    /// </summary>
    public GameObject m_RenderGO;
    public Vector2 m_CellSize;

    private Action<DynamicInfinityItem> m_onSelect;
    private Action<DynamicInfinityItem> m_onUpdate;
    private List<DynamicInfinityItem> m_items = new List<DynamicInfinityItem>();

    public void InitRendererList(Action<DynamicInfinityItem> onSelect, Action<DynamicInfinityItem> onUpdate = null)
    {
        m_onSelect = onSelect;
        m_onUpdate = onUpdate;
        for (int i = 0; i < m_items.Count; i++)
        {
            m_items[i].OnSelect = onSelect;
            m_items[i].OnUpdate = onUpdate;
        }
    }

    public void SetDataProvider(IList dataProvider)
    {
        int count = dataProvider == null ? 0 : dataProvider.Count;
        m_items.RemoveAll(item => item == null);
        float cellHeight = CellHeight();
        for (int i = 0; i < count; i++)
        {
            if (i >= m_items.Count)
            {
                m_items.Add(CreateItem(i));
            }
            DynamicInfinityItem item = m_items[i];
            item.gameObject.SetActive(true);
            RectTransform rect = item.GetComponent<RectTransform>();
            if (rect != null)
            {
                rect.anchoredPosition = new Vector2(0f, -i * cellHeight);
            }
        }
        for (int i = count; i < m_items.Count; i++)
        {
            m_items[i].gameObject.SetActive(false);
        }
        RectTransform content = GetComponent<RectTransform>();
        if (content != null)
        {
            content.sizeDelta = new Vector2(content.sizeDelta.x, count * cellHeight);
        }
        // Binding comes after every row is placed and active, so a row's OnRenderer may look at
        // the others.
        for (int i = 0; i < count; i++)
        {
            m_items[i].SetData(i);
        }
    }

    private DynamicInfinityItem CreateItem(int index)
    {
        GameObject go = Instantiate(m_RenderGO);
        go.transform.SetParent(transform, false);
        go.name = "Item" + index;
        go.SetActive(true);
        DynamicInfinityItem item = go.GetComponent<DynamicInfinityItem>();
        if (item == null)
        {
            item = go.AddComponent<DynamicInfinityItem>();
        }
        item.OnSelect = m_onSelect;
        item.OnUpdate = m_onUpdate;
        return item;
    }

    private float CellHeight()
    {
        if (m_CellSize.y > 0f)
        {
            return m_CellSize.y;
        }
        RectTransform rect = m_RenderGO == null ? null : m_RenderGO.GetComponent<RectTransform>();
        return rect == null ? 0f : rect.sizeDelta.y;
    }
}
