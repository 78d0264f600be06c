// Stand-in for Unity's Canvas, CanvasGroup, RectTransformUtility and ICanvasRaycastFilter: screen space = canvas space = world position.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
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

        [SerializeField]
        private string m_SortingLayerName = "Default";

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

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value; }
        }
    }

    /// <summary>Fades and switches input for everything below it.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float m_Alpha = 1f;

        [SerializeField]
        private bool m_Interactable = true;

        [SerializeField]
        private bool m_BlocksRaycasts = true;

        [SerializeField]
        private bool m_IgnoreParentGroups;

        /// <summary>Kept within 0..1.</summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }

        public bool ignoreParentGroups
        {
            get { return m_IgnoreParentGroups; }
            set { m_IgnoreParentGroups = value; }
        }

        /// <summary>False when an enabled group on the object or above it has interactable off.</summary>
        internal static bool AllowsInteraction(Transform t)
        {
            return Walk(t, false);
        }

        /// <summary>False when an enabled group on the object or above it has blocksRaycasts off.</summary>
        internal static bool AllowsRaycasts(Transform t)
        {
            return Walk(t, true);
        }

        private static bool Walk(Transform t, bool raycasts)
        {
            for (Transform cur = t; cur != null; cur = cur.parent)
            {
                foreach (CanvasGroup group in cur.GetComponents<CanvasGroup>())
                {
                    if (!group.enabled)
                    {
                        continue;
                    }
                    if (!(raycasts ? group.m_BlocksRaycasts : group.m_Interactable))
                    {
                        return false;
                    }
                    if (group.m_IgnoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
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

        /// <summary>The screen point in the rect's local space.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null)
            {
                return false;
            }
            Vector3 local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        /// <summary>The screen point of a world point: the point itself.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return new Vector2(worldPoint.x, worldPoint.y);
        }

        /// <summary>Whether the screen point falls in the rect.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            return RectangleContainsScreenPoint(rect, screenPoint, null);
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local))
            {
                return false;
            }
            return rect.rect.Contains(local);
        }
    }
}
