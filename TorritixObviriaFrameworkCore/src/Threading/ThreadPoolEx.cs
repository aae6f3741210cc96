using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Torritix.Obviria.FrameworkCore.Threading
{
    /// <summary>
    /// Helpers for the thread pool.
    /// </summary>
    public static class ThreadPoolEx
    {
        /// <summary>
        /// Awaiting the result continues on a thread pool thread.
        /// </summary>
        public static ThreadPoolAwaitable Yield()
        {
            return new ThreadPoolAwaitable();
        }

        /// <summary>
        /// Awaitable that always queues the continuation to the thread pool.
        /// </summary>
        public struct ThreadPoolAwaitable : INotifyCompletion
        {
            /// <summary>
            /// Returns the awaiter.
            /// </summary>
            public ThreadPoolAwaitable GetAwaiter() => this;

            /// <summary>
            /// Always false, so the continuation is queued.
            /// </summary>
            public bool IsCompleted => false;

            /// <summary>
            /// Queues the continuation to the thread pool.
            /// </summary>
            public void OnCompleted(Action continuation)
            {
                ThreadPool.QueueUserWorkItem(state => continuation());
            }

            /// <summary>
            /// Ends the await.
            /// </summary>
            public void GetResult()
            {
            }
        }
    }
}
