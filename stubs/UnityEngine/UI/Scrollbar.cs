// Stand-in for UnityEngine.UI.Scrollbar (Unity UI): the value is kept within 0 and 1, and a change
// invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float current;
        private ScrollEvent changed = new ScrollEvent();

        public ScrollEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (current == v) return;
                current = v;
                changed.Invoke(v);
            }
        }

        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }
    }
}
