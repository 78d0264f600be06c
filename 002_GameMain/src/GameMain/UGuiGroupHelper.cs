/*
 * Gives each UI group its own Canvas, sorted by the group's depth. Awake adds a Canvas and
 * GraphicRaycaster when missing. SetDepth stores the depth and sets the sorting order to
 * DepthFactor times the depth, so depth 2 sorts at 20000. Start applies the stored depth again and
 * stretches the RectTransform to fill its parent.
 */
using GameFramework;
using GameFramework.Resource;
using GameFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace GameMain
{
    public class UGuiGroupHelper : UIGroupHelperBase
    {
        public const int DepthFactor = 10000;

        private int m_Depth = 0;
        private Canvas m_CachedCanvas = null;

        public override void SetDepth(int depth)
        {
            m_Depth = depth;
            // Without overrideSorting the canvas would keep its parent's order, and sortingOrder
            // would have no effect.
            m_CachedCanvas.overrideSorting = true;
            m_CachedCanvas.sortingOrder = DepthFactor * depth;
        }

        private void Awake()
        {
            m_CachedCanvas = gameObject.GetOrAddComponent<Canvas>();
            gameObject.GetOrAddComponent<GraphicRaycaster>();
        }

        private void Start()
        {
            m_CachedCanvas.overrideSorting = true;
            m_CachedCanvas.sortingOrder = DepthFactor * m_Depth;

            RectTransform transform = GetComponent<RectTransform>();
            transform.anchorMin = Vector2.zero;
            transform.anchorMax = Vector2.one;
            transform.anchoredPosition = Vector2.zero;
            // Zero offsets with anchors 0..1 make the group exactly cover its parent.
            transform.sizeDelta = Vector2.zero;
        }
    }

}
