// Stand-in for the Unity engine's UI and text packages (not here): a button with its click event,
// a horizontal scroll view that moves its content as the engine does (drag, inertia, clamped at
// the ends) and a text label.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event Action m_Listeners;

        public void AddListener(Action call) { m_Listeners += call; }
        public void Invoke() { m_Listeners?.Invoke(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool inertia = true;
        public Vector2 velocity;
        bool m_Dragged;

        // How far the content can move: its width less the view's.
        float Range
        {
            get { return content.rect.width - ((RectTransform)transform).rect.width; }
        }

        public float horizontalNormalizedPosition
        {
            get { return Range <= 0.0f ? 0.0f : 0.5f - content.localPosition.x / Range; }
            set { content.localPosition.x = Range * (0.5f - value); }
        }

        // Sent by the host: the player's finger moves the content by delta pixels this frame.
        public void OnDrag(float delta)
        {
            m_Dragged = true;
            velocity = new Vector2(delta / Math.Max(Time.deltaTime, 0.001f), 0.0f);
            Move(delta);
        }

        void Update()
        {
            if (m_Dragged)
            {
                m_Dragged = false;
                return;
            }
            velocity.x = inertia ? velocity.x * Mathf.Pow(0.135f, Time.deltaTime) : 0.0f;
            if (Mathf.Abs(velocity.x) < 1.0f)
            {
                velocity.x = 0.0f;
            }
            Move(velocity.x * Time.deltaTime);
        }

        void Move(float delta)
        {
            content.localPosition.x += delta;
            float l_fPosition = horizontalNormalizedPosition;
            if (l_fPosition < 0.0f || l_fPosition > 1.0f)
            {
                horizontalNormalizedPosition = Math.Clamp(l_fPosition, 0.0f, 1.0f);
                velocity.x = 0.0f;
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = string.Empty;
    }
}
