// Stand-in for Unity's coroutines and yield instructions (Unity engine): a coroutine is resumed
// once a frame by EngineLoop when what it waits for is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingFor;
        private float resumeAt;
        internal bool IsDone;

        internal string MethodName { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            var typeName = routine.GetType().Name;
            MethodName = typeName.StartsWith("<") ? typeName.Substring(1, typeName.IndexOf('>') - 1) : typeName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            IsDone = true;
            owner.coroutines.Remove(this);
        }

        internal bool WaitsForEndOfFrame { get { return waitingFor is WaitForEndOfFrame; } }

        private bool Ready()
        {
            switch (waitingFor)
            {
                case null:
                    return true;
                case WaitForSeconds _:
                    return Time.time >= resumeAt;
                case Coroutine inner:
                    return inner.IsDone;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        // Resumes the coroutine if what it waits for is done; endOfFrame resumes only those
        // waiting for the end of the frame. A yielded IEnumerator (CustomYieldInstruction too)
        // runs as a nested routine.
        internal void Step(bool endOfFrame = false)
        {
            if (IsDone) return;
            if (endOfFrame != WaitsForEndOfFrame) return;
            if (!Ready()) return;
            waitingFor = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = current;
                if (current is WaitForSeconds seconds) resumeAt = Time.time + seconds.Seconds;
                return;
            }
            Stop();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float waitUntil = -1f;
        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0f) waitUntil = Time.unscaledTime + waitTime;
                return Time.unscaledTime < waitUntil;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// A handler added after Complete has run is never called in this stub, whereas Unity calls
        /// a handler added to an operation that has already completed at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
