// Stand-in for Unity's UI packages (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// the texts, images, buttons and slider the scripts use, the event system's selection and the
// events their listeners are added to. What each one shows goes on the text screen.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public EventSystem() => current = this;

        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
        internal override string Show() => $"\"{text}\"";
    }

    public class Image : Behaviour
    {
        internal override string Show() => enabled ? "image on" : "image off";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        internal override string Show() => enabled ? "button" : "button (disabled)";
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>Kept between minValue and maxValue; a change invokes onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                var clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current)
                    return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        internal override string Show() => FormattableString.Invariant($"slider {current}");
    }
}
