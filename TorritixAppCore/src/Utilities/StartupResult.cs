using System;

namespace Torritix.App.Core.Utilities
{
    /// <summary>
    /// Outcomes of single-instance start; only ContinueStartup and BecameFirstInstance suggest this
    /// process should keep running. Startup() without arguments reports both as
    /// ApplicationIsOnlyInstance. The GUI applications use the rest.
    /// </summary>
    public enum StartupResult
    {
        ContinueStartup,
        BreakStartup,
        FirstInstanceActivated,
        FirstInstanceMismatch,
        FailedActivateFirstInstance,
        BecameFirstInstance,
        ApplicationIsOnlyInstance,
        Success,
        RemoteScan,
        AutomationMode,
        AlreadyRunningRemoteScan,
        AlreadyRunning,
        CommandLineOPTIONSMissing,
    }

    public delegate void SingleInstanceEventHandler(Object sender, SingleInstanceEventArgs e);
}
