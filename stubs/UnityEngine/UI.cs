// Stand-in for the Unity engine's UI and events, not the engine: the widgets and events that the
// game's scripts call. Nothing is drawn; the host clicks, toggles and slides.
using System;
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
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        // Clamped to minValue..maxValue; onValueChanged fires when the value changes.
        public float value
        {
            get => current;
            set
            {
                // Math.Clamp throws when minValue is above maxValue. Unity's slider clamps with
                // Mathf.Clamp, which does not throw.
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current)
                    return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on = true;

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }
}
