// Stand-in for the game engine's UI and events (namespaces UnityEngine.UI and UnityEngine.Events):
// the widgets the panels read and write, and events with listeners. Nothing is drawn or laid out.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }

    public class UnityEvent<T0, T1, T2>
    {
        readonly List<UnityAction<T0, T1, T2>> listeners = new List<UnityAction<T0, T1, T2>>();

        public void AddListener(UnityAction<T0, T1, T2> call) => listeners.Add(call);

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (UnityAction<T0, T1, T2> call in listeners.ToArray()) call(arg0, arg1, arg2);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class InputField : MonoBehaviour
    {
        public string text;
    }

    /// <summary>A value held in its range; listeners hear each change but SetValueWithoutNotify's.</summary>
    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value, m_MinValue, m_MaxValue = 1f;

        public SliderEvent onValueChanged = new SliderEvent();

        public float value { get => m_Value; set => Set(value, true); }

        public float minValue
        {
            get => m_MinValue;
            set
            {
                m_MinValue = value;
                Set(m_Value, true);
            }
        }

        public float maxValue
        {
            get => m_MaxValue;
            set
            {
                m_MaxValue = value;
                Set(m_Value, true);
            }
        }

        public void SetValueWithoutNotify(float input) => Set(input, false);

        void Set(float input, bool notify)
        {
            input = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (input == m_Value) return;
            m_Value = input;
            if (notify) onValueChanged.Invoke(input);
        }
    }

    public static class LayoutRebuilder
    {
        // Nothing is laid out here.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
