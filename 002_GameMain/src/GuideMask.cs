using UnityEngine;
using UnityEngine.UI;

namespace MyCode.Project.Tools
{
    /// <summary>
    /// The dark layer of the tutorial with a hole over one target: pointer events inside the
    /// target's rectangle pass through to the game, events anywhere else are blocked. Without a
    /// target everything is blocked. UI world positions are screen positions, and the target's
    /// pivot is taken to be its centre.
    /// </summary>
    public class GuideMask : MonoBehaviour, ICanvasRaycastFilter
    {
        private Image m_target;

        public void InitMask(Image target)
        {
            m_target = target;
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            if (m_target == null)
            {
                return true;
            }
            RectTransform rect = m_target.GetComponent<RectTransform>();
            if (rect == null)
            {
                return true;
            }
            Vector3 center = rect.position;
            Vector3 scale = rect.lossyScale;
            float halfWidth = rect.sizeDelta.x * scale.x / 2f;
            float halfHeight = rect.sizeDelta.y * scale.y / 2f;
            bool inHole = sp.x >= center.x - halfWidth && sp.x <= center.x + halfWidth
                && sp.y >= center.y - halfHeight && sp.y <= center.y + halfHeight;
            return !inHole;
        }
    }
}
