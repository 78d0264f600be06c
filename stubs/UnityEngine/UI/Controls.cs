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

        public virtual bool IsInteractable()
        {
            return m_Interactable;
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
        protected float m_Value;

        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        /// <summary>Kept within 0..1 (Unity's default range); a change fires <see cref="onValueChanged"/>.</summary>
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
            float newValue = Mathf.Clamp01(input);
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            m_OnValueChanged.Invoke(newValue);
        }
    }

    /// <summary>
    /// A scroll view: dragging moves its content inside the view along the enabled axes; the normalized
    /// positions are 0 at the bottom/left end and 1 at the top/right end of the content's spare length.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private bool m_Vertical = true;

        [NonSerialized]
        private Vector2 m_Normalized = new Vector2(0f, 1f);

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Normalized.y; }
            set { SetNormalized(new Vector2(m_Normalized.x, value)); }
        }

        /// <summary>How far the content can move on each axis: its size less the view's, not below 0.</summary>
        private Vector2 SpareLength()
        {
            if (m_Content == null)
            {
                return Vector2.zero;
            }
            RectTransform view = transform as RectTransform;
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
            m_Normalized = target;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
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
            if (spare.x > 0f)
            {
                target.x -= eventData.delta.x / spare.x;
            }
            if (m_Vertical && spare.y > 0f)
            {
                target.y -= eventData.delta.y / spare.y;
            }
            SetNormalized(target);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected string m_Text = string.Empty;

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
