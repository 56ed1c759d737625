// Stand-in for UnityEngine.Events (Unity engine): delegates and events with runtime listeners. The
// GetPersistent* members, which in Unity read the listeners bound in the inspector, here read every listener.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        /// <summary>
        /// List.Remove drops only the first match, so a listener added twice still runs once;
        /// Unity's RemoveListener drops every runtime listener with that target and method.
        /// </summary>
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public int GetPersistentEventCount() { return listeners.Count; }
        public Object GetPersistentTarget(int index) { return listeners[index].Target as Object; }
        public string GetPersistentMethodName(int index) { return listeners[index].Method.Name; }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray()) listener();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in listeners.ToArray()) listener(arg0);
        }
    }
}
