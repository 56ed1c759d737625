// Stand-in for UnityEngine.UI.Slider (Unity UI): the value is kept within minValue and maxValue
// (whole when wholeNumbers), and a change invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float min;
        private float max = 1f;
        private bool whole;
        private float current;
        private SliderEvent changed = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public float minValue
        {
            get { return min; }
            set { min = value; Set(current); }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; Set(current); }
        }

        public bool wholeNumbers
        {
            get { return whole; }
            set { whole = value; Set(current); }
        }

        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float v = Mathf.Clamp(input, min, max);
            if (whole) v = Mathf.Round(v);
            if (current == v) return;
            current = v;
            changed.Invoke(v);
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }
    }
}
