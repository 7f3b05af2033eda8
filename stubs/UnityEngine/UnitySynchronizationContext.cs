// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// The main thread's synchronization context, as in the engine: work posted from any thread runs on the thread
    /// that runs the frames, at the start of the next frame.
    /// </summary>
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        static readonly UnitySynchronizationContext instance = new UnitySynchronizationContext();
        readonly ConcurrentQueue<PostedWork> queue = new ConcurrentQueue<PostedWork>();

        struct PostedWork
        {
            public SendOrPostCallback callback;
            public object state;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Enqueue(new PostedWork { callback = d, state = state });
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Current == this)
            {
                d(state);
                return;
            }
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Post(s => { d(s); done.Set(); }, state);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>
        /// Makes the frame thread's context this one and runs the work posted so far.
        /// </summary>
        internal static void ExecuteTasks()
        {
            if (Current != instance)
            {
                SetSynchronizationContext(instance);
            }
            PostedWork item;
            int count = instance.queue.Count;
            while (count-- > 0 && instance.queue.TryDequeue(out item))
            {
                try
                {
                    item.callback(item.state);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
