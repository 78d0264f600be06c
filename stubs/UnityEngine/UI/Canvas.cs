// Stand-in for Unity's Canvas, CanvasGroup, RectTransformUtility and ICanvasRaycastFilter: screen space = canvas space = world position.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1
    }

    /// <summary>Root or nested canvas: its sorting data.</summary>
    public sealed class Canvas : Behaviour
    {
        [SerializeField]
        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;

        [SerializeField]
        private Camera m_Camera;

        [SerializeField]
        private bool m_OverrideSorting;

        [SerializeField]
        private int m_SortingOrder;

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; }
        }

        public Camera worldCamera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        public bool overrideSorting
        {
            get { return m_OverrideSorting; }
            set { m_OverrideSorting = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    /// <summary>Fades everything below it.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float m_Alpha = 1f;

        /// <summary>Kept within 0..1.</summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }
    }

    /// <summary>Implemented by UI components that decide whether a pointer at a screen point hits them.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    /// <summary>Screen/rect conversions. Screen space is canvas space: a UI object's world position is its screen position.</summary>
    public static class RectTransformUtility
    {
        /// <summary>The world point under a screen point on the rect's plane: the screen point itself, with the rect's z.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect != null ? rect.position.z : 0f);
            return rect != null;
        }
    }
}
