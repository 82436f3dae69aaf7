// Stand-in for the Unity engine's UI: labels, images, buttons and sliders with their events.
using System;

namespace UnityEngine.UI
{
    public class UnityEventBase
    {
    }

    public class ButtonClickedEvent : UnityEventBase
    {
        Action calls;

        public void AddListener(Action call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }

    public class SliderEvent : UnityEventBase
    {
        Action<float> calls;

        public void AddListener(Action<float> call)
        {
            calls += call;
        }

        public void Invoke(float value)
        {
            calls?.Invoke(value);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>Fires onValueChanged when the value changes.</summary>
        public float value
        {
            get { return current; }
            set
            {
                // The value is stored as given, whereas Unity's Slider clamps it between minValue
                // and maxValue.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
