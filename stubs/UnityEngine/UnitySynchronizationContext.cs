// Part of the UnityEngine stand-in (Unity engine's UnitySynchronizationContext): the main thread's
// synchronization context. Callbacks posted to it from other threads (e.g. WebClient's progress and
// completion events) run on the main thread in the next frame, as in Unity.
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        internal static readonly UnitySynchronizationContext Main = new UnitySynchronizationContext();
        private readonly Queue<(SendOrPostCallback callback, object state)> queue = new Queue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue) queue.Enqueue((d, state));
        }

        public override SynchronizationContext CreateCopy() { return this; }

        // Makes this the calling (main) thread's context and runs what was posted so far.
        internal static void ExecuteTasks()
        {
            if (Current != Main) SetSynchronizationContext(Main);
            while (true)
            {
                (SendOrPostCallback callback, object state) task;
                lock (Main.queue)
                {
                    if (Main.queue.Count == 0) return;
                    task = Main.queue.Dequeue();
                }
                task.callback(task.state);
            }
        }

        internal static void Clear()
        {
            lock (Main.queue) Main.queue.Clear();
        }
    }
}
