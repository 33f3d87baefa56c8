// Stands in for Unity's UI package (com.unity.ugui): Slider. Values only; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>A value between minValue and maxValue. Setting value clamps it into the range and, when
    /// it changes, invokes onValueChanged with the new value.</summary>
    public class Slider : Selectable
    {
        [System.Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_MinValue = 0f;
        private float m_MaxValue = 1f;
        private float m_Value = 0f;

        // Instantiate gives a copy its own, empty event (run-time listeners are not copied, as in
        // Unity).
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); }
        }

        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float clamped = input;
            if (clamped < m_MinValue) clamped = m_MinValue;
            if (clamped > m_MaxValue) clamped = m_MaxValue;
            if (m_Value == clamped)
                return;
            m_Value = clamped;
            onValueChanged.Invoke(clamped);
        }
    }
}
