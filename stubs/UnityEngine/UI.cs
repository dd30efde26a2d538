// Stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.Events) and one plain type each in
// UnityEngine.EventSystems and UnityEngine.Experimental.Director. Nothing is drawn; the host reads the
// texts and taps the buttons.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}

namespace UnityEngine.Experimental.Director
{
    public class DirectorPlayer : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        // Nothing fades over time here: the alpha is set at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Unity's CrossFadeAlpha fades the canvas renderer's alpha and leaves color as it is;
            // this one writes the alpha into color.
            color = new Color(color.r, color.g, color.b, alpha);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public Image image
        {
            get { return GetComponent<Image>(); }
        }

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class Slider : Behaviour
    {
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}
