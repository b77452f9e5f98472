// Stand-in for UnityEngine.UI and UnityEngine.Events: the UI components keep the state the game sets and reads,
// and their events call their listeners. No renderer. Not the real engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() { listeners.Clear(); }
        internal UnityEventBase Copy()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = new List<Delegate>(listeners);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        /// <summary>
        /// Returns the text itself, while Unity's ToString on a component gives the object's name
        /// and type.
        /// </summary>
        public override string ToString() { return text; }
    }

    public class Image : Graphic
    {
        float _fillAmount = 1;
        public Sprite sprite;
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Math.Clamp(value, 0, 1); } }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public void Select() { selected = this; }
        internal static Selectable selected;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float _value;
        public float minValue = 0;
        public float maxValue = 1;
        public float value { get { return _value; } set { _value = Math.Clamp(value, minValue, maxValue); } }
        public override string ToString() { return _value.ToString(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool _isOn;
        public ToggleEvent onValueChanged { get; private set; } = new ToggleEvent();
        public bool isOn
        {
            get { return _isOn; }
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
        public override string ToString() { return _isOn.ToString(); }
    }

    public class Dropdown : Selectable
    {
        public class OptionData { public string text; }
        /// <summary>
        /// A plain field in this stub, whereas Unity's Dropdown.value clamps to the option range
        /// and raises onValueChanged when it changes.
        /// </summary>
        public int value;
        public List<OptionData> options { get; private set; } = new List<OptionData>();
    }

    public class InputField : Selectable
    {
        public string text = "";
        public override string ToString() { return text; }
    }

    public class ScrollRect : Behaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged { get; private set; } = new ScrollRectEvent();
    }

    public class VerticalLayoutGroup : Behaviour { }
}
