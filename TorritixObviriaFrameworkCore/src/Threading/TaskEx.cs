using System.Threading.Tasks;
using Torritix.Obviria.Logger;

namespace Torritix.Obviria.FrameworkCore.Threading
{
    /// <summary>
    /// Helpers for tasks.
    /// </summary>
    public static class TaskEx
    {
        #region Locals
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(TaskEx));
        #endregion

        /// <summary>
        /// Lets the task run on without waiting for it; a failure is logged rather than left unobserved.
        /// </summary>
        public static void GoOn(Task task)
        {
            task.ContinueWith(t => _Logger.Error("Background task failed", t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
