using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torritix.Obviria.FrameworkCore.Threading
{
    /// <summary>
    /// A lock that is awaited rather than blocked on; one holder at a time.
    /// </summary>
    public sealed class LockAsync
    {
        #region Locals
        private readonly SemaphoreSlim _Semaphore = new SemaphoreSlim(1, 1);
        #endregion

        /// <summary>
        /// Waits for the lock; disposing the result releases it.
        /// </summary>
        public async Task<IDisposable> EnterAsync()
        {
            await _Semaphore.WaitAsync().ConfigureAwait(false);
            return new Releaser(_Semaphore);
        }

        private sealed class Releaser : IDisposable
        {
            private SemaphoreSlim _Semaphore;

            public Releaser(SemaphoreSlim semaphore)
            {
                _Semaphore = semaphore;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref _Semaphore, null)?.Release();
            }
        }
    }
}
