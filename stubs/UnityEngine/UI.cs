// Stand-in for Unity's UI components (UnityEngine.UI), plus the outside Gradient effect script that
// the scenes put beside them: plain holders of what the scripts set, with Button and Toggle events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public HorizontalWrapMode horizontalOverflow;
        public bool resizeTextForBestFit;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool _isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return _isOn; }
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Dropdown : Behaviour
    {
        public readonly List<string> options = new List<string>();
        public int value;

        public void AddOptions(List<string> labels) { options.AddRange(labels); }
        public void ClearOptions() { options.Clear(); }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1;
    }

    /// <summary>Stand-in for the third-party UI gradient effect: it only holds its offset.</summary>
    public class Gradient : Behaviour
    {
        public float Offset;
    }
}
