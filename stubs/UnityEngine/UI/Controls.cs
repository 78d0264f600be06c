// Stand-in for Unity's UnityEngine.UI controls (Selectable, Button, Slider, ScrollRect, InputField) and canvas helpers (CanvasScaler, GraphicRaycaster).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the controls the pointer can use.</summary>
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>Interactable itself and not switched off by a CanvasGroup above it.</summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable && CanvasGroup.AllowsInteraction(transform);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>A left click runs <see cref="onClick"/> when the button is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (IsActive() && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_MinValue = 0f;

        [SerializeField]
        private float m_MaxValue = 1f;

        [SerializeField]
        protected float m_Value;

        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); }
        }

        /// <summary>Kept within minValue..maxValue; a change fires <see cref="onValueChanged"/>.</summary>
        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        private void Set(float input)
        {
            float newValue = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            m_OnValueChanged.Invoke(newValue);
        }
    }

    /// <summary>
    /// A scroll view: dragging moves its content inside the viewport along the enabled axes; the normalized
    /// positions are 0 at the bottom/left end and 1 at the top/right end of the content's spare length.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private RectTransform m_Viewport;

        [SerializeField]
        private bool m_Horizontal = true;

        [SerializeField]
        private bool m_Vertical = true;

        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        [NonSerialized]
        private Vector2 m_Normalized = new Vector2(0f, 1f);

        [NonSerialized]
        private Vector2 m_Velocity;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>Scroll speed of the content (the stand-in does not glide: drags move the content directly).</summary>
        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        public Vector2 normalizedPosition
        {
            get { return m_Normalized; }
            set { SetNormalized(value); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Normalized.y; }
            set { SetNormalized(new Vector2(m_Normalized.x, value)); }
        }

        /// <summary>How far the content can move on each axis: its size less the viewport's, not below 0.</summary>
        private Vector2 SpareLength()
        {
            if (m_Content == null)
            {
                return Vector2.zero;
            }
            RectTransform view = m_Viewport != null ? m_Viewport : transform as RectTransform;
            Vector2 viewSize = view != null ? view.sizeDelta : Vector2.zero;
            Vector2 contentSize = m_Content.sizeDelta;
            return new Vector2(Mathf.Max(0f, contentSize.x - viewSize.x), Mathf.Max(0f, contentSize.y - viewSize.y));
        }

        /// <summary>Moves the content to the given normalized position (x: 0 = left end, y: 1 = top end).</summary>
        private void SetNormalized(Vector2 target)
        {
            target = new Vector2(Mathf.Clamp01(target.x), Mathf.Clamp01(target.y));
            if (m_Content != null)
            {
                Vector2 spare = SpareLength();
                Vector3 p = m_Content.localPosition;
                p.x -= (target.x - m_Normalized.x) * spare.x;
                p.y -= (target.y - m_Normalized.y) * spare.y;
                m_Content.localPosition = p;
            }
            if (target == m_Normalized)
            {
                return;
            }
            m_Normalized = target;
            m_OnValueChanged.Invoke(m_Normalized);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            m_Velocity = Vector2.zero;
        }

        /// <summary>Moves the content with the pointer along the enabled axes, within its spare length.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || m_Content == null)
            {
                return;
            }
            Vector2 spare = SpareLength();
            Vector2 target = m_Normalized;
            if (m_Horizontal && spare.x > 0f)
            {
                target.x -= eventData.delta.x / spare.x;
            }
            if (m_Vertical && spare.y > 0f)
            {
                target.y -= eventData.delta.y / spare.y;
            }
            m_Velocity = Time.deltaTime > 0f ? eventData.delta / Time.deltaTime : Vector2.zero;
            SetNormalized(target);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Velocity = Vector2.zero;
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected string m_Text = string.Empty;

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        /// <summary>The typed text; a change fires <see cref="onValueChanged"/>.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? string.Empty;
                if (newText == m_Text)
                {
                    return;
                }
                m_Text = newText;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField]
        private float m_MatchWidthOrHeight = 0f;

        /// <summary>0 matches the screen width, 1 the height.</summary>
        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = Mathf.Clamp01(value); }
        }
    }

    /// <summary>Marks a canvas whose graphics take pointer hits (the host's input reaches objects by path).</summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
