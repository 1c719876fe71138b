// Stand-ins for Unity's UI (UnityEngine.UI, with UnityEvent) and TextMeshPro (TMPro): the members
// that src/ calls. Setting a different value fires onValueChanged, as a user's change does.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        // A control's value setter: a different value is kept and fired.
        internal void Set(ref T0 field, T0 value)
        {
            if (EqualityComparer<T0>.Default.Equals(field, value))
                return;
            field = value;
            foreach (var l in listeners.ToArray())
                l(value);
        }
    }

    public class Button : Component { }
    public class Text : Component { public string text = ""; }

    public class Slider : Component
    {
        float m_Value;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value { get => m_Value; set => onValueChanged.Set(ref m_Value, value); }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component { public string text = ""; }

    public class TMP_Dropdown : UnityEngine.Component
    {
        int m_Value;
        public readonly UnityEvent<int> onValueChanged = new UnityEvent<int>();
        public int value { get => m_Value; set => onValueChanged.Set(ref m_Value, value); }
    }
}
