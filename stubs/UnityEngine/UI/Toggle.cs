// Stand-in for UnityEngine.UI.Toggle (Unity UI): setting isOn to a new value invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Setting isOn updates no toggle group or checkmark graphic, unlike Unity's Toggle.
    /// </summary>
    public class Toggle : Selectable
    {
        private bool on;
        private ToggleEvent changed = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                changed.Invoke(on);
            }
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }
}
