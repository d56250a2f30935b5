/*
 * Provides a shared SynchronizationContext that runs posted callbacks on one thread. Posts made on
 * that thread run at once, and posts from other threads are queued until Update drains them.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace PrireLor.Net
{
    public class OneThreadSynchronizationContext: SynchronizationContext
    {
        private static OneThreadSynchronizationContext instance = new OneThreadSynchronizationContext();

        public static OneThreadSynchronizationContext Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The id is taken when the instance is created, so for the static instance it is whichever
        /// thread first touches this class.
        /// </summary>
        private readonly int mainThreadId = Thread.CurrentThread.ManagedThreadId;

        // 整个线程的同步上下文，Update在主线程中执行
        private readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

        public OneThreadSynchronizationContext() {}

        public void Update()
        {
            // Keeps draining until the queue is empty, so callbacks queued during draining also
            // run in this call.
            while (true)
            {
                if (!this.queue.TryDequeue(out Action a))
                {
                    return;
                }
                a();
            }
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            if (Thread.CurrentThread.ManagedThreadId == this.mainThreadId)
            {
                callback(state);
                return;
            }

            this.queue.Enqueue(() => { callback(state); });
        }
    }
}
