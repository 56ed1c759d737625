// Stand-in for UnityEngine.EventSystems.EventTrigger (Unity UI): runs the callbacks of its entries
// for the pointer events it receives.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private List<Entry> delegates = new List<Entry>();

        public List<Entry> triggers
        {
            get { return delegates; }
            set { delegates = value; }
        }

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var entry in delegates.ToArray())
                if (entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
        }

        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }

        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }

        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            /// <summary>
            /// Entries left at the default PointerClick never fire in this stub, which only handles
            /// pointer down and up; Unity's EventTrigger also runs them on a click and on other
            /// pointer events.
            /// </summary>
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
    }

    public enum EventTriggerType
    {
        PointerDown,
        PointerUp,
        PointerClick
    }
}
