using System;

namespace Torritix.App.Core.Utilities
{
    /// <summary>
    /// Outcomes of single-instance start; only ContinueStartup and BecameFirstInstance suggest this
    /// process should keep running.
    /// </summary>
    public enum StartupResult
    {
        ContinueStartup,
        BreakStartup,
        FirstInstanceActivated,
        FirstInstanceMismatch,
        FailedActivateFirstInstance,
        BecameFirstInstance,
    }

    public delegate void SingleInstanceEventHandler(Object sender, SingleInstanceEventArgs e);
}
