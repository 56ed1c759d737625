// Stand-in for UnityEngine.MonoBehaviour (Unity engine): coroutines and Invoke on the stand-in
// engine's frames (EngineLoop).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakeCalled;
        internal bool startCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(Messages.Send(this, methodName, null) as IEnumerator);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.MethodName == methodName).ToList()) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines.ToList()) c.Stop();
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new InvokeEntry { MethodName = methodName, Due = Time.time + time, Rate = -1f });
        }

        public void CancelInvoke() { invokes.Clear(); }

        public static void print(object message) { Debug.Log(message); }

        internal void RunInvokes()
        {
            foreach (var entry in invokes.ToList())
            {
                if (isDestroyed) return;
                if (!invokes.Contains(entry) || entry.Due > Time.time) continue;
                if (entry.Rate > 0f) entry.Due += entry.Rate;
                else invokes.Remove(entry);
                Messages.Send(this, entry.MethodName, null);
            }
        }

        internal class InvokeEntry
        {
            public string MethodName;
            public float Due;
            public float Rate;
        }
    }
}
