using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Torritix.Obviria.Logger;

namespace Torritix.App.Core.Utilities
{
    /// <summary>
    /// Keeps one main instance per user session. A later launch sends its arguments over a named
    /// pipe to the first instance and then exits. Every mutex, event and pipe name ends with the
    /// session id, so different sessions never share them.
    /// </summary>
    public sealed class SingleInstance : IDisposable
    {
        #region [Constants]
        // First Run Process Mutex: this process performs all the S.I. context processing
        private const string PROCESS_START_MUTEX_NAME = @"Global\3E8DD68B-8038-49C0-8210-94BF548542B6";
        /// <summary>
        /// The field initializer reads the ACK constant, so this is the length of the ACK token.
        /// </summary>
        private static readonly int ACK_BUFFER_SIZE = ACK.Length;
        // Headless Process Mutex: only one of these may exist until the FirstRun process starts, then they exit
        private const string HEADLESS_MUTEX_NAME = @"Global\EE805CE5-F8E8-41BA-86FD-66140709E2B9";
        // Key used by any Headless process to talk with the first run
        private const string PIPE_KEY = @"96C18A20-073F-4D11-9FD6-FC57F4D25D24";
        // Key used by First Run process to Activate it's main window
        private const string ACTIVATE_KEY = @"920E8969-9D7B-4B9A-BC90-FD48624A51BF";
        private const int NAMEDPIPE_CONNECT_TIMEOUT = 5000;
        /// <summary>
        /// This is how long a second launch waits to become the single headless sender: 300000 ms,
        /// which is 5 minutes.
        /// </summary>
        public const int HEADLESS_SYNC_TIMEOUT = 300000;
        private const int TRANSFER_BUFFER_SIZE = 4096;
        private const string ACK = @"/_ACK/";
        private const string NACK = @"/NACK/";
        #endregion [Constants]

        #region [Variables]
        private static readonly object _singleInstanceLock = new object();
        private readonly string _processName;
        private readonly Mutex _processStartMutex = null;
        private readonly Mutex _headlessProcessStartMutex = null;
        private readonly EventWaitHandle _firstInstanceActivateEvent = null;
        private RegisteredWaitHandle _firstInstanceActivateCallbackHandle = null;
        private bool _isHeadless = false;
        private readonly string _pipeName;
        private static BlockingCollection<SingleInstanceEventArgs> _notificationQueue = new BlockingCollection<SingleInstanceEventArgs>();
        private static Task _notificationQueueTask;
        private readonly string _processStartLockPath;
        private FileStream _processStartLock = null;
        #endregion [Variables]

        #region [Properties]
        /// <summary>
        /// Returns whether first instance is hit
        /// </summary>
        public bool IsFirstInstance { get; private set; }
        #endregion [Properties]
        #region [Events]
        /// <summary>
        /// Performs the application validation that needs to be handled when a second instance is launched, e.g. User attempts to open the second instance.
        /// </summary>
        public event SingleInstanceEventHandler ValidateArguments;
        /// <summary>
        /// Performs the application processing that needs to be handled when a second instance is launched, e.g. Bring the existing instance to the foreground.
        /// </summary>
        public event SingleInstanceEventHandler ProcessArguments;
        #endregion [Events]

        #region [Constructors]
        public SingleInstance()
        {
            // Initialize mutexes, events, startup check - this must be first
            using (var process = Process.GetCurrentProcess())
            {
                _processName = process.ProcessName;
                _pipeName = string.Format("{0}{1}", PIPE_KEY, process.SessionId);
                bool mutexCreated;
                // Authenticated users get Modify and Synchronize, so processes under other
                // accounts in the same session can open and wait on these Global mutexes.
                MutexSecurity everyoneAllow_ModifyAndSynchronize = new MutexSecurity();
                everyoneAllow_ModifyAndSynchronize.AddAccessRule(
                    new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                                        MutexRights.Modify | MutexRights.Synchronize,
                                        AccessControlType.Allow));

                // The mutex is created without an owner. Ownership is taken only in
                // CheckFirstInstance.
                _processStartMutex = new Mutex(false, string.Format("{0}{1}", PROCESS_START_MUTEX_NAME, process.SessionId), out mutexCreated, everyoneAllow_ModifyAndSynchronize);
                _processStartLockPath = Path.Combine(Path.GetTempPath(), string.Format("{0}{1}.lock", PROCESS_START_MUTEX_NAME.Substring(PROCESS_START_MUTEX_NAME.IndexOf('\\') + 1), process.SessionId));

                _headlessProcessStartMutex = new Mutex(false, string.Format("{0}{1}", HEADLESS_MUTEX_NAME, process.SessionId), out mutexCreated, everyoneAllow_ModifyAndSynchronize);

                // This is an auto-reset event: each Set wakes the listener once, to handle one
                // connection.
                _firstInstanceActivateEvent = new EventWaitHandle(false, EventResetMode.AutoReset, string.Format("{0}{1}", ACTIVATE_KEY, process.SessionId));
            }
            // This runs last because it needs the mutex created above.
            CheckFirstInstance();
        }
        #endregion [Constructors]

        #region entry methods
        /// <summary>
        /// Checks whether this is first instance or not
        /// </summary>
        /// <returns>Returns whether this is first instance or not</returns>
        public bool CheckFirstInstance()
        {
            try
            {
                // The wait has a zero timeout, so this tests for ownership without blocking. Only
                // the owner is the first instance.
                IsFirstInstance = _processStartMutex.WaitOne(0, false);
            }
            catch (AbandonedMutexException)
            {
                //Mutex ownership goes to the next thread so the current thread will get the ownership
                IsFirstInstance = true;
            }
            // Outside Windows a named mutex does not reach other processes, so the first instance
            // also holds a lock on a file named after the mutex until Dispose.
            if (IsFirstInstance && Environment.OSVersion.Platform != PlatformID.Win32NT && _processStartLock == null)
            {
                var lockFile = new FileStream(_processStartLockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    lockFile.Lock(0, 1);
                    _processStartLock = lockFile;
                }
                catch (IOException)
                {
                    lockFile.Dispose();
                    IsFirstInstance = false;
                }
            }
            return IsFirstInstance;
        }

        /// <summary>
        /// Startup as the command line calls it, without arguments.
        /// </summary>
        /// <returns>ApplicationIsOnlyInstance when this process goes on as the only instance, else the result of Startup(string[]).</returns>
        public StartupResult Startup()
        {
            var startupResult = Startup(new string[0]);
            return (startupResult == StartupResult.ContinueStartup || startupResult == StartupResult.BecameFirstInstance) ? StartupResult.ApplicationIsOnlyInstance : startupResult;
        }

        /// <summary>
        /// Check the first instance and executes the relevant code with the provided command line arguments.
        /// </summary>
        /// <param name="strarrArg">Command line arguments to be provided.</param>
        /// <returns>Returns different status codes for further processing.</returns>
        public StartupResult Startup(string[] strarrArg)
        {
            if (IsFirstInstance)
            {
                //Register the main instance process to listen for further instance running requests
                _firstInstanceActivateCallbackHandle = ThreadPool.RegisterWaitForSingleObject(_firstInstanceActivateEvent, 
                    FirstInstanceActivate_Callback, 
                    null, -1, false);

                return StartupResult.ContinueStartup;
            }

            // neither main process or needing to interrupt
            // therefore it will be a headless Process which will activate the instanace in this case
            if (CliIsRunningAsAnotherProcess())
            {
                // While raltario-cli is running, a second launch never contacts the first instance. A
                // launch with arguments gives BreakStartup, and one without gives
                // FirstInstanceMismatch.
                return (strarrArg.Length > 0) ? StartupResult.BreakStartup : StartupResult.FirstInstanceMismatch;
            }

            StartupResult startupResult = StartupResult.FailedActivateFirstInstance;

            // locks until our uncanceleable wait time has elapsed
            // illegal states can wait a long time here, considering that is is uncancelable and so can we (BreakStartup)
            // so in this query window, let's be headless.
            try 
            {
                // Only one waiting launch is headless at a time. Others block here for up to
                // HEADLESS_SYNC_TIMEOUT.
                _isHeadless = _headlessProcessStartMutex.WaitOne(HEADLESS_SYNC_TIMEOUT);
            }
            catch (Exception)
            {
                //Mutex ownership goes to the next thread so the current thread will get the ownership
                _isHeadless = true;
            }
            // someone is faster than us, get out of the way
            if (!_isHeadless) 
            {
                return startupResult;
            }

            // Launches from raltario-cli send a fixed marker instead of their real arguments, and they
            // never take over as the first instance.
            bool attemptGoesAway = ("raltario-cli").Equals(_processName, StringComparison.InvariantCultureIgnoreCase);
            try
            {
                // Trigger the EventWaitHandle here for other instances that are running
                _firstInstanceActivateEvent.Set();

                // Ok, the triggered instance should activate itself and get ready to receive our request
                // however, this instance may be FirstInstance by the time we get a hit on the pipe
                // in that case, we do not want to lose arguments.  example "raltario-cli.exe /scan" will spawn
                // TorritixCommandUpdate.exe /raltario-cli-passthrough as a race condition, if we do not bring arguments along
                // we risk losing them

                // connect to it's pipe
                using (NamedPipeClientStream namedPipe = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut))
                {
                    // If the server does not accept within 5000 ms this throws. The catch below
                    // then leaves the result as FailedActivateFirstInstance.
                    namedPipe.Connect(NAMEDPIPE_CONNECT_TIMEOUT);
                    // local instance of namedPipe StreamWriter
                    using (StreamWriter streamWriter = new StreamWriter(namedPipe, Encoding.UTF8, TRANSFER_BUFFER_SIZE, true))
                    {
                        // Write the first message out - this is our hello
                        streamWriter.WriteLine(_processName);
                        // Message format, one item per line: the process name, then either the
                        // arguments or "raltario-cli", then ACK as the terminator. The server reads
                        // until it sees ACK.
                        if (!attemptGoesAway)
                        {
                            foreach(String item in strarrArg)
                            {
                                streamWriter.WriteLine(item);
                            }
                        }
                        else
                        {
                            // another hello, existing behavior (argument stripping) is preserved
                            streamWriter.WriteLine("raltario-cli");
                        }
                        // write the ACK
                        streamWriter.WriteLine(ACK);
                    }

                    // now see if they are listening
                    // local instance of namedPipe StreamReader
                    using (StreamReader streamReader = new StreamReader(namedPipe, Encoding.UTF8, false, ACK_BUFFER_SIZE, true))
                    {
                        // The reply is ACK or NACK. Any other reply, or none, leaves
                        // FailedActivateFirstInstance.
                        string contact = streamReader.ReadLine();

                        if (ACK.Equals(contact))
                        {
                            //contact is established, we are both legal
                            startupResult = StartupResult.FirstInstanceActivated;
                        }
                        else if (NACK.Equals(contact))
                        {
                            //(the other instance has disabled this ability)
                            startupResult = StartupResult.FirstInstanceMismatch;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                String msg = e.Message;
            }

            // If the first instance has exited in the meantime, this launch takes ownership,
            // starts listening, and gives up the headless mutex.
            if (!attemptGoesAway && CheckFirstInstance())
            {
                //Now that the other process has completely torn down, became the first instance
                //Register the main instance process to listen for further instance running requests
                _firstInstanceActivateCallbackHandle = ThreadPool.RegisterWaitForSingleObject(_firstInstanceActivateEvent,
                    FirstInstanceActivate_Callback,
                    null, -1, false);

                // we are first instance now
                _headlessProcessStartMutex.ReleaseMutex();
                _isHeadless = false;
                startupResult = StartupResult.BecameFirstInstance;
            }

            return startupResult;
        }

        /// <summary>
        /// Disposes the single instance and does the necessary cleanup if required
        /// </summary>
        public void Dispose()
        {
            // The headless mutex is only owned while waiting to send. Release errors are ignored,
            // because the mutex may already have been released.
            if(_isHeadless)
            {
                try
                {
                    _headlessProcessStartMutex.ReleaseMutex();
                }
                catch
                {
                    /*Ignore the exception*/
                }
            }

            _headlessProcessStartMutex.Dispose();
            if (IsFirstInstance)
            {
                //This is first instance. Unregister the first instance handler
                try
                {
                    _processStartMutex.ReleaseMutex();
                }
                catch
                {
                    /*Ignore the exception*/
                }
                // The callback handle is only set after Startup has run, hence the null check.
                _firstInstanceActivateCallbackHandle?.Unregister(_firstInstanceActivateEvent);
                _firstInstanceActivateEvent.Dispose();
            }
            _processStartLock?.Dispose();
            _processStartMutex.Dispose();
        }

        private void FirstInstanceActivate_Callback(object state, bool timedOut)
        {
            // The lock is static, so pipe sessions are handled one at a time across all instances.
            // The pipe allows only one server instance anyway.
            lock (_singleInstanceLock)
            {
                try
                {
                    // The reply defaults to NACK, so a client with a different process name is
                    // refused.
                    string contact = NACK;
                    List<string> args = new List<string>();

                    PipeSecurity pipeSa = new PipeSecurity();
                    pipeSa.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow));
                    pipeSa.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow));

                    using (NamedPipeServerStream pipeServer = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, TRANSFER_BUFFER_SIZE, TRANSFER_BUFFER_SIZE, pipeSa, HandleInheritability.None))
                    {
                        // The wait can run at most 5000 ms. If it times out, the pipe is disposed
                        // and nothing is queued.
                        IAsyncResult result = pipeServer.BeginWaitForConnection((x) => { return; }, pipeServer);
                        result.AsyncWaitHandle.WaitOne(NAMEDPIPE_CONNECT_TIMEOUT);
                        if (!result.IsCompleted)
                        {
                            //timeout failed to acknowledge
                            return;
                        }
                        pipeServer.EndWaitForConnection(result);

                        // local instance of namedPipe StreamReader
                        using (StreamReader streamReader = new StreamReader(pipeServer, Encoding.UTF8, false, TRANSFER_BUFFER_SIZE, true))
                        {
                            string otherProcessName = streamReader.ReadLine();
                            bool ackExceptionProcessName = "raltario-cli".Equals(otherProcessName, StringComparison.InvariantCultureIgnoreCase);
                            // A raltario-cli first instance refuses every caller. Otherwise a caller is
                            // accepted if it has the same process name, or if it is raltario-cli and
                            // this process is TorritixCommandUpdate.
                            if("raltario-cli".Equals(_processName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // we are the CLI, the other process is not acknowledged
                                contact = NACK;
                            }
                            else if (_processName.Equals(otherProcessName) || (ackExceptionProcessName && "TorritixCommandUpdate".Equals(_processName, StringComparison.InvariantCultureIgnoreCase))) // ackExceptionProcessName is there because raltario-cli.exe can run us
                            {
                                // we are the same process
                                contact = ACK;
                            }
                            // if we have any functional data to collect, we accumulate it here
                            string arg;
                            // Arguments are read until the ACK terminator or the end of the
                            // stream. Any line equal to ACK ends the list early.
                            while((arg = streamReader.ReadLine()) != null && !ACK.Equals(arg))
                            {
                                args.Add(arg);
                            }
                        }

                        // The writer is disposed before the pipe, so the reply is flushed before
                        // the pipe closes.
                        using (StreamWriter streamWriter = new StreamWriter(pipeServer, Encoding.UTF8, ACK_BUFFER_SIZE, true))
                        {
                            streamWriter.WriteLine(contact);
                        }
                    }

                    if (NACK.Equals(contact))
                    {
                        //no further processing
                        return;
                    }

                    //we can't count on the singleton to be alive for the longer running tasks such as 
                    //app state changed events
                    if (null == _notificationQueueTask)
                    {
                        _notificationQueueTask = Task.Factory.StartNew(ProcessNotificationQueue);
                    }
                    _notificationQueue.Add(new SingleInstanceEventArgs(false, args.ToArray()));

                    return;
                }
                catch (Exception)
                {
                    // Nothing to do 
                    return;
                }
            } //lock
        }

        private void ProcessNotificationQueue()
        {
            // The queue is never marked complete, so this loop only ends with the process. An
            // exception from a handler is swallowed and the loop carries on.
            while(!_notificationQueue.IsCompleted)
            {
                try
                {
                    SingleInstanceEventArgs args = _notificationQueue.Take();
                    OnValidateArguments(args);

                    // A validation handler that throws, or that sets Cancel, stops the arguments
                    // from being processed.
                    if (!args.Cancel)
                    {
                        OnProcessArguments(args);
                    }
                }
                catch(Exception) { }
            }
        }
        /// <summary>
        /// Called when a message is sent from a secondary instance
        /// </summary>
        /// <param name="eventArgs">eventargs</param>
        public void OnValidateArguments(SingleInstanceEventArgs eventArgs)
        {
            try
            {
                ValidateArguments?.Invoke(this, eventArgs);
            }
            catch (Exception)
            {
                eventArgs.Cancel = true;
            }
        }

        /// <summary>
        /// Called when a message is sent from a secondary instance
        /// </summary>
        /// <param name="eventArgs">eventargs</param>
        public void OnProcessArguments(SingleInstanceEventArgs eventArgs)
        {
            try
            {
                ProcessArguments?.Invoke(this, eventArgs);
            }
            catch (Exception)
            {
                eventArgs.Cancel = true;
            }
        }

        public static bool CliIsRunningAsAnotherProcess()
        {
            // This comparison is case sensitive, unlike the other raltario-cli name checks.
            using (var currentProcess = Process.GetCurrentProcess())
            {
                if ("raltario-cli".Equals(currentProcess.ProcessName))
                {
                    return false;
                }
            }
            var processes = Process.GetProcessesByName("raltario-cli");
            foreach (var process in processes)
            {
                process.Dispose();
            }
            if (processes.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the command line arguments.
        /// For Clickonce apps returns the URL activation uri if present otherwise the arguments is returned.
        /// </summary>
        /// <returns>Command line arguments</returns>
        public static string[] GetCommandLineArgs()
        {
            //For Non Clickonce app returns the command line arguments
            string[] strarrCmdLineArgs = Environment.GetCommandLineArgs();
            int paramsCount = strarrCmdLineArgs.Length;
            // Element 0 is the program path. With only that element, this returns an empty array.
            var arrCmdLineArgs = new string[paramsCount - 1];
            //First argument is always app path, so we should return next index onwards
            if (paramsCount > 1)
            {
                Array.Copy(strarrCmdLineArgs, 1, arrCmdLineArgs, 0, paramsCount - 1);
            }
            return arrCmdLineArgs;
        }
        #endregion entry methods
    }
}
