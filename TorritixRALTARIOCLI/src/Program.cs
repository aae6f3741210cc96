/*
 * Runs the command-line front end. Main first handles help and prompts for any secure password or
 * encryption-key options. It then waits out the service's startup state, parses the arguments,
 * checks administrator rights and the system manufacturer, and only then claims the
 * single-instance lock and dispatches exactly one command. Scan, apply and driver-install commands
 * run on a worker thread that Main joins, while a timer-driven spinner and the message helper
 * share one lock and take turns pointing Console.Out at the real output. Every failure path ends
 * in Exit, which may replace the return code based on the service state before calling
 * Environment.Exit.
 */
using Torritix.App.Core.Configuration;
using Torritix.App.Core.ServiceAccessor;
using Torritix.App.Core.Utilities;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.Configuration.Provider;
using Torritix.Obviria.Configuration.RemoteStorage;
using Torritix.Obviria.Configuration.Storage;
using Torritix.Obviria.ServiceShell.Configuration;
using Torritix.Obviria.ServiceShell.Core;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.RALTARIO.CLI.Configuration;
using Torritix.RALTARIO.CLI.Log;
using Torritix.RALTARIO.CLI.Operations;
using RALTARIO.CLI.Encryption;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;

namespace Torritix.RALTARIO.CLI
{

    /// <summary>
    /// Entry point for the Torritix.RALTARIO.CLI executable.
    /// </summary>
    public class Program
    {
        #region Constants

        /// <summary>
        /// Each spinner frame lasts 150 ms, so the four frames below make one full turn every 600
        /// ms.
        /// </summary>
        const int                            WORKING_SPINNER_INTERVAL        = 150;
        const int                            STATE_CHECK_INTERVAL            = 1000; // in ms
        /// <summary>
        /// Frames are drawn in array order, and the cursor is stepped back after each one, so every
        /// frame overwrites the previous one in the same column.
        /// </summary>
        static readonly char[]               revolvingIndicatorCharacters    = { '|', '/', '-', '\\' };
        /// <summary>
        /// Only ShowWorkingIndicator (which resets it to 0) and the timer callback write this. It
        /// always stays in 0–3 because the callback wraps it at the array length.
        /// </summary>
        static int                           indicatorCharacterIndex         = 0;
        #endregion


        #region State Vars
        static bool                            __isCancellationRequested      = false;
        public static bool                     IsCancellationRequested
        {
            get { return __isCancellationRequested; }
            set { __isCancellationRequested = value; }
        }
        /// <summary>
        /// Holds the console operation currently running. The scan, apply and driver-install paths
        /// assign it before their worker thread starts, and the spinner dereferences it directly,
        /// so ShowWorkingIndicator must only run after one of those paths has set it.
        /// </summary>
        static IConsoleProcess                 __process                      = null;
        /// <summary>
        /// Captured when the type is initialized, before anything in this class calls
        /// Console.SetOut, so it wraps the real standard output. The Synchronized wrapper
        /// serializes writes coming from the spinner's timer thread and the main thread.
        /// </summary>
        static System.IO.TextWriter            __consoleOutput                = System.IO.TextWriter.Synchronized(System.Console.Out);
        /// <summary>
        /// Console.Out is pointed here between writes, so ordinary Console.Write calls made outside
        /// the two console helpers are discarded. It writes to Stream.Null.
        /// </summary>
        static readonly System.IO.StreamWriter __nullStream                   = new System.IO.StreamWriter(Stream.Null);
        /// <summary>
        /// Starts as Normal. It is read after the command has run, to pick the process exit code
        /// and to decide whether to schedule a restart.
        /// </summary>
        public static ReturnCodes              ReturnCode                     = ReturnCodes.Normal;
        /// <summary>
        /// The well-known SID of the built-in Administrators group; IsUserAdministrator checks that
        /// group through WindowsBuiltInRole.Administrator.
        /// </summary>
        const string                           ADMINGRP_SID                   = @"S-1-5-32-544";
        /// <summary>
        /// Consulted only together with ReturnCode == RebootRequired after a command finishes. Both
        /// must hold before the automatic restart is scheduled.
        /// </summary>
        static bool                            __canDoReboot                  = false;
        public static bool                     CanDoReboot
        {
            get { return __canDoReboot; }
            set { __canDoReboot = value; }
        }


        static System.Threading.Timer          __WorkingIndicatorTimer;
        /// <summary>
        /// Shared by UpdateWorkingIndicator and SendMessageToConsole so that a spinner frame and a
        /// message never write to the console at the same time.
        /// </summary>
        public static object                   AppIsWorkingLockObject         { get; } = new object();
        /// <summary>
        /// Counts messages written to an interactive console. While it is zero, the first message
        /// overwrites the current line instead of starting a new one.
        /// </summary>
        static int                             __outputLineCount              = 0;
        /// <summary>
        /// Created in DoStateMonitorChecks. Exit reads its current state to override the return
        /// code, and skips that step while it is still null, as on the help path.
        /// </summary>
        static ServiceStateMonitor             __monitor;
        /// <summary>
        /// Stays null until PerformExecution creates it. Exit disposes it with a null-conditional
        /// call, so earlier exits skip it.
        /// </summary>
        static SingleInstance                  _singleInstance;
        /// <summary>
        /// Option names are kept in upper case because each argument is upper-cased before the
        /// Contains test, so "-secureBiosPassword" and "-SECUREBIOSPASSWORD" both match.
        /// </summary>
        const string SecureBiosPassword = "-SECUREBIOSPASSWORD";
        const string SecureProxyPassword = "-SECUREPROXYPASSWORD";
        const string SecureEncryptionKey = "-SECUREENCRYPTIONKEY";
        const string SecurePassword = "-SECUREPASSWORD";
        const string SecureEncryptedPassword = "-SECUREENCRYPTEDPASSWORD";
        /// <summary>
        /// These three are lower-case keys looked up directly in the custom-notification option
        /// dictionary; they are not upper-cased like the secure options.
        /// </summary>
        const string Heading = "-heading";
        const string Body = "-body";
        const string Timestamp = "-timestamp";
        /// <summary>
        /// Filled in Main before any other check runs. It holds an empty SecureString, not null,
        /// when no password option was given.
        /// </summary>
        public static SecureString SecurePasswordValue;
        public static SecureString SecureEncryptionKeyValue = null;
        /// <summary>
        /// Per-instance deadline for the restart countdown. SetSystemForAutoRestart overwrites it
        /// before the timer exists, so its initial value is not used on that path.
        /// </summary>
        DateTime _restartAfterTime = DateTime.Now;
        /// <summary>
        /// Both the first tick and the repeat period of the restart countdown timer are 30 000 ms.
        /// </summary>
        private const int START_TIME_INTERVAL = 30000;
        private const int REPEAT_TIME_INTERVAL = 30000;
        /// <summary>
        /// Kept in a field so the countdown timer stays referenced by the Program instance that
        /// owns it.
        /// </summary>
        System.Threading.Timer _timerRestartCountdown;
        /// <summary>
        /// Set by the countdown once it has asked for the restart; PerformExecution waits for it
        /// before Exit ends the process and the timer with it.
        /// </summary>
        readonly ManualResetEvent _restartRequested = new ManualResetEvent(false);

        #endregion

        #region Bootstrap

        /// <summary>
        /// Main method. Entry point for the Torritix.RALTARIO.CLI process.
        /// </summary>
        /// <param name="args">The arguments passed to the executable.</param>
        [STAThread]
        public static void Main(string[] args)
        {
            // A help request is handled before anything else, so it needs neither admin rights nor
            // the service. Exit ends the process, so nothing below runs.
            if (Arguments.IsHelpSpecified(args))
            {
                DisplayHelp();
                Exit(ReturnCodes.Normal);
            }
            // The prompt order follows the command line. When the second argument is the
            // encryption-key option, the key is asked for first; "/generateEncryptedPassword
            // -secureEncryptionKey -securePassword" prompts for the key and then the password,
            // while the reverse option order prompts for the password first.
            if (args.Length >= 2 && args[1].ToUpper().Contains(SecureEncryptionKey))
            {
                SecureEncryptionKeyValue = DetectSecureEncryptionKeyCommandOptions(args);
                SecurePasswordValue = DetectSecurePasswordCommandOptions(args);
            }
            else
            {
                SecurePasswordValue = DetectSecurePasswordCommandOptions(args);
                SecureEncryptionKeyValue = DetectSecureEncryptionKeyCommandOptions(args);
            }            
            // Both handlers are attached before the checks below, so Ctrl+C and process exit are
            // covered during the wait for the service to leave its starting state.
            Console.CancelKeyPress += Operations.UpdateCliModel.CancellationHandler;
            AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
            
            // The checks run in a fixed order: service state, then argument parsing (which also
            // loads configuration), then administrator rights, then manufacturer. Each helper has
            // already called Exit before returning false.
            if (!DoStateMonitorChecks()) return; // If there are any failures, exit.

            List<CommandInfo> commands = new List<CommandInfo>();
            if (!InitAndParseInputArguments(args, ref commands)) return; // If there are any failures, exit.            
            
            if (!IsRunningAsAdmin()) return; // If there are any failures, exit.

            if (!IsSupportedManufacturer()) return; // If there are any failures, exit.

            // The single-instance lock is taken inside PerformExecution, only after all the checks
            // above have passed.
            PerformExecution(commands);
        }

        //Checks for ServiceStateMonitor, ensure Service is not Starting or Stopped
        static bool DoStateMonitorChecks()
        {
            // The state-change handler is attached before the wait loop, so a stop reported during
            // the wait ends the process through Exit.
            __monitor = StateMonitorFactory.CreateClientInstance();
            __monitor.StateChangedEvent += __monitor_StateChangedEvent;
            // Polls once per second while the service is starting. The loop has no limit of its
            // own and ends only when the reported state changes.
            while (ServiceStateMonitor.IsStarting(__monitor.CurrentServiceState))
            {
                Thread.Sleep(Program.STATE_CHECK_INTERVAL);
            }
            // The state is read once after the wait, so the three checks below all judge the same
            // snapshot.
            ServiceStateMonitor.ServiceStates current = __monitor.CurrentServiceState;
            // A service that is applying approved updates, doing a self update, or waiting for a
            // reboot each maps to its own return code. Any other state lets the CLI continue.
            if (current == ServiceStateMonitor.ServiceStates.ChainedApplyApprovedUpdates || current == ServiceStateMonitor.ServiceStates.ApplyApprovedUpdates)
            {
                CliLog.LogInfo(Torritix.RALTARIO.CLI.Constants.MSG_SERVICE_APPLYING_UPDATES, false, true);
                Exit(ReturnCodes.ServicePendingUpdatesProcess);
                return false;
            }
            else if (ServiceStateMonitor.IsSelfOrChainedUpdate(current))
            {
                CliLog.LogInfo(Torritix.RALTARIO.CLI.Constants.MSG_SERVICE_IN_SELFUPDATE_STATE, false, true);
                Exit(ReturnCodes.ServiceInSelfUpdateProcess);
                return false;
            }
            else if (ServiceStateMonitor.IsRebootNeeded(current))
            {
                CliLog.LogInfo(Torritix.RALTARIO.CLI.Constants.MSG_SERVICE_IN_REBOOTREQUIRED_STATE, false, true);
                Exit(ReturnCodes.RebootPendingError);
                return false;
            }
            return true;
        }

        //Input Argument Parsing and Validations
        static bool InitAndParseInputArguments(string[] args, ref List<CommandInfo> commandsList)
        {
            try
            {
                // An empty argument list is rejected before InitCLI, so no configuration is loaded
                // for it.
                if (args.Length == 0)
                {
                    CliLog.LogInfo("Please enter a command.", true, true);
                    Exit(ReturnCodes.ParseNoInputArgumentsError);
                    return false;
                }

                // Configuration and the service connection are set up here, before parsing, so
                // every later step runs with them in place.
                Program.InitCLI();

                commandsList = Arguments.ParseAndEvaluateCommands(args);
                // A null result from the parser is treated the same as an empty one: no valid
                // command.
                if (commandsList == null || commandsList.Count == 0)
                {
                    CliLog.LogInfo("Invalid input provided.", true, true);
                    Exit(ReturnCodes.ParseNoCommandsProvidedError);
                    return false;
                }
                // Log silence is configured from the parsed commands only after parsing succeeds,
                // so messages written earlier in startup are not affected by it.
                CliLog.ConfigureLogSilent(commandsList);
            }
            catch (Exception ex)
            {
                // Any exception during initialization or parsing becomes FatalError. The details
                // go only to the debug log, and the user sees a generic line.
                CliLog.LogDebug(ex.Message, ex);
                CliLog.LogInfo("An unexpected fatal error occurred.", true, true);
                Exit(ReturnCodes.FatalError);
                return false;
            }

            return true;
        }


        //User should have Admin properties
        static bool IsRunningAsAdmin()
        {
            try
            {
                CliLog.LogDebug("Checking the administrative privileges", null);
                // An exception thrown while checking the role is reported as FatalError, not as
                // missing privileges.
                if (!IsUserAdministrator())
                {
                    CliLog.LogInfo("This application requires Administrative privileges.", true, true);
                    Exit(ReturnCodes.NoAdminPrivilegesError);
                    return false;
                }
                CliLog.LogDebug("Administrative privileges verified successfully", null);
            }
            catch (Exception ex)
            {
                CliLog.LogDebug(ex.Message, ex);
                CliLog.LogInfo("An unexpected fatal error occurred", false, true);
                Exit(ReturnCodes.FatalError);
                return false;
            }
            return true;
        }


        //Is running on a supported system
        static bool IsSupportedManufacturer()
        {
            try
            {
                CliLog.LogDebug("Checking system manufacturer", null);
                // The manufacturer is obtained through the service, so this call is where a
                // missing or disabled service first surfaces as one of the exceptions caught
                // below.
                Obviria.UserSettings.Configuration.Constants.Manufacturer manufacturer = SystemManufacturer.GetSystemManufacturerViaService();
                // Only the two accepted manufacturer values pass. Any other value, including an
                // unrecognized one, exits with the unsupported-system return code.
                if ((manufacturer != Obviria.UserSettings.Configuration.Constants.Manufacturer.Torritix) && (manufacturer != Obviria.UserSettings.Configuration.Constants.Manufacturer.Alienware))
                {
                    CliLog.LogInfo("This application is designed to only operate on supported Torritix systems.\r\n\r\nPlease contact your system administrator if you believe you have received this message in error.", true, true);
                    Exit(ReturnCodes.NonTorritixSystemError);
                    return false;
                }
                CliLog.LogDebug("Manufacturer verified successfully", null);
            }
            catch (ServiceNotInstalledException)
            {
                // A missing service and a disabled service each get their own return code. These
                // catches come before the general one, so those exceptions are not reported as
                // FatalError.
                System.Diagnostics.Trace.WriteLine("Service is unavailable. ServiceName: 'TorritixClientManagementService'.");
                CliLog.LogInfo("Torritix Command | Update requires the TorritixClientManagementService. You can download the TorritixClientManagementService from downloads.example.", false, true);
                Exit(ReturnCodes.ServiceIsUnavailableError);
                return false;
            }
            catch (ServiceDisabledException)
            {
                System.Diagnostics.Trace.WriteLine("Service is disabled. ServiceName: 'TorritixClientManagementService'.");
                CliLog.LogInfo("The TorritixClientManagementService is disabled. To proceed, enable the TorritixClientManagementService.", false, true);
                Exit(ReturnCodes.ServiceIsDisabledError);
                return false;
            }
            catch (Exception ex)
            {
                CliLog.LogDebug(ex.Message, ex);
                CliLog.LogInfo("An unexpected fatal error occurred.", false, true);
                Exit(ReturnCodes.FatalError);
                return false;
            }
            return true;
        }

        //Executes the commands as the only running instance.
        static void PerformExecution(List<CommandInfo> commandsList)
        {
            try
            {
                // ensure this is the only instance of the application
                // this operation should be performed as late in the startup as possible to
                // avoid setting needlessly locking up the single instance mechanism 
                CliLog.LogDebug("Checking client instance", null);
                // Startup must report ApplicationIsOnlyInstance to continue. Any other result
                // exits with AnotherClientInstanceRunningError before a command runs.
                _singleInstance = new SingleInstance();
                if (_singleInstance.Startup() != StartupResult.ApplicationIsOnlyInstance)
                {
                    CliLog.LogInfo("An instance of the application is already running on this system.", true, true);
                    Exit(ReturnCodes.AnotherClientInstanceRunningError);
                    return;
                }
                // Runs exactly one command synchronously. The scan, apply and driver-install paths
                // block here until their worker thread finishes.
                ExecuteCommands(commandsList);
                CliLog.LogInfo("Execution completed.", false, true);
                // A restart is scheduled only for a RebootRequired result when rebooting is
                // allowed. A Program instance is created because the countdown deadline and timer
                // are instance fields.
                if(ReturnCode == ReturnCodes.RebootRequired && CanDoReboot)
                {
                    Program prog = new Program();
                    prog.SetSystemForAutoRestart();
                    prog._restartRequested.WaitOne();
                }
                // Normal completion also leaves through Exit, which may still replace the code
                // with a service-state code.
                Exit(ReturnCode);
            }
            catch (ServiceNotInstalledException)
            {
                // The same missing/disabled service mapping as in IsSupportedManufacturer applies
                // here, because the command itself also talks to the service.
                System.Diagnostics.Trace.WriteLine("Service is unavailable. ServiceName: 'TorritixClientManagementService'.");
                CliLog.LogInfo("Torritix Command | Update requires the TorritixClientManagementService. You can download the TorritixClientManagementService from downloads.example.", false, true);
                Exit(ReturnCodes.ServiceIsUnavailableError);
            }
            catch (ServiceDisabledException)
            {
                System.Diagnostics.Trace.WriteLine("Service is disabled. ServiceName: 'TorritixClientManagementService'.");
                CliLog.LogInfo("The TorritixClientManagementService is disabled. To proceed, enable the TorritixClientManagementService.", false, true);
                Exit(ReturnCodes.ServiceIsDisabledError);
            }
            catch (Exception ex)
            {
                // The full exception goes to the trace output and the debug log, while the console
                // shows only a generic message.
                System.Diagnostics.Trace.WriteLine("Exception occurred in CLI. Details: " + ex);
                CliLog.LogDebug(ex.Message, ex);
                CliLog.LogInfo("An unexpected fatal error occurred.", false, true);
                Exit(ReturnCodes.FatalError);
            }
        }

        /// <summary>
        /// Reports any changes to the service state.
        /// </summary>
        static void __monitor_StateChangedEvent(object sender, ServiceStateChangedEventArgs e)
        {
            // A stopping or stopped service ends the process at once through Exit, whatever the
            // main thread is doing. The other branches here only log.
            if (e.NewState == ServiceStateMonitor.ServiceStates.Starting)
            {
                CliLog.LogInfo(Torritix.RALTARIO.CLI.Constants.MSG_SERVICE_STARTING, false, true);
            }
            else if (ServiceStateMonitor.IsStopping(e.NewState) || ServiceStateMonitor.IsStopped(e.NewState))
            {
                Exit(ReturnCodes.ServiceIsStopped);
            }
            else if (e.NewState == ServiceStateMonitor.ServiceStates.ChainedApplyApprovedUpdates || e.NewState == ServiceStateMonitor.ServiceStates.ApplyApprovedUpdates)
            {
                CliLog.LogInfo(Torritix.RALTARIO.CLI.Constants.MSG_SERVICE_APPLYING_UPDATES, false, true);
                CliLog.LogInfo("The requested command will be processed when the installation has completed.", false, true);
                // The blocked progress is multiplied by 100 for display, so a value of 0.4 prints
                // "40 percent". These blocking states only log here, unlike the same states found
                // during startup, which exit.
                CliLog.LogInfo(string.Format("The installation is {0} percent completed.", ServiceStateMonitor.GetBlockedProgress(e.NewState) * 100), false, true);
            }
            else if (ServiceStateMonitor.IsSelfOrChainedUpdate(e.NewState))
            {
                CliLog.LogInfo(Torritix.RALTARIO.CLI.Constants.MSG_SERVICE_IN_SELFUPDATE_STATE, false, true);
                CliLog.LogInfo("The requested command will be processed when the self update has completed.", false, true);
                CliLog.LogInfo(string.Format("The program self update is {0} percent completed.", ServiceStateMonitor.GetBlockedProgress(e.NewState) * 100), false, true);
            }
        }


        //Restore the console cursor at exit.
        static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            try
            {
                // The spinner hides the cursor, and this puts it back on exit. The
                // redirected-output check and the empty catch keep a console error from disturbing
                // shutdown.
                if (!Console.IsOutputRedirected)
                    Console.CursorVisible = true;
            }
            catch (Exception) { } // ignore errors    
        }
        #endregion


        #region Initialize Service
        /// <summary>
        /// Initializes the RALTARIO-CLI into a ready state
        /// </summary>
        public static void InitCLI()
        {
            //Globals
            const string GLOBAL_CFG_LOCATION = "Global.cfg";
            const string CLIENT_CFG_LOCATION = "Client.cfg";
            // Common and client settings come from XML files. Both are configured before the
            // service is initialized below.
            ConfigManager.Configure(typeof(CommonCfg), new FirstReadLastWriteSelector(new XmlFileStorage(GLOBAL_CFG_LOCATION)));
            ConfigManager.Configure(typeof(ClientCfg), new FirstReadLastWriteSelector(new XmlFileStorage(CLIENT_CFG_LOCATION)));

            // Init the service
            ServiceInitialization.InitService();
            // With ADMX configuration active, settings marked with ADMXSupportedAttribute get
            // their own registry provider at the ADMX location, while the rest of RALTARIOCfg uses the
            // normal registry location. Without it, a single provider serves the whole RALTARIOCfg
            // type.
            if (AdmxHelper.IsADMXConfigured)
            {
                // Setup the ADMX-supported-only config dictionary.
                Dictionary<Type, ConfigProvider> admxOnlyConfigTypes = new Dictionary<Type, ConfigProvider>() {
                { typeof(ADMXSupportedAttribute), new WriteThroughCacheProvider(new RemoteRegistryStorage(RALTARIOCfg.ADMX_REGISTRY_STORAGE_CFG_LOCATION)) }
                };
                // Provide the ConfigManager with a default provider for anything encountering an unrecognized manufacturer type.
                ConfigManager.Configure(typeof(RALTARIOCfg),
                                        new WriteThroughCacheProvider(new RemoteRegistryStorage(RALTARIOCfg.REGISTRY_STORAGE_CFG_LOCATION)),
                                        true,
                                        admxOnlyConfigTypes);
            }
            else
            {
                ConfigManager.Configure(typeof(RALTARIOCfg),
                                        new WriteThroughCacheProvider(new RemoteRegistryStorage(RALTARIOCfg.REGISTRY_STORAGE_CFG_LOCATION)));
            }


            //Add headers to the write-through cache provider
            Obviria.UserSettings.Configuration.SettingsConfiguration.ConfigureSettingsWriteThroughCacheProvider();

            // Check for retired catalogs paths.
            Settings.RetireOldCatalogsPathSetting();

            // Configure settings.
            Settings.CreateWritableView();


        }
        #endregion


        #region Show Indicator

        /// <summary>
        /// Show Revolving indicator.
        /// </summary>
        internal static void ShowWorkingIndicator()
        {
            // Do nothing if output redirected or process is not running.
            if (Console.IsOutputRedirected ||
                !__process.IsRunning ||
                Log.CliLog.Silent)
                return;

            // Each start restarts the frames at '|'. The timer fires immediately (due time 0) and
            // then every 150 ms on a thread-pool thread.
            indicatorCharacterIndex = 0;
            Console.CursorVisible = false;
            __WorkingIndicatorTimer = new System.Threading.Timer(UpdateWorkingIndicator, null, 0, WORKING_SPINNER_INTERVAL);
        }


        /// <summary>
        /// Print the working indicator.
        /// </summary>
        /// <param name="state"></param>
        private static void UpdateWorkingIndicator(object state)
        {
            // The spinner stops itself: once the operation is no longer running, the callback
            // restores the cursor and disposes its own timer, so no separate stop call is needed.
            if (!__process.IsRunning)
            {
                if (!Console.IsOutputRedirected) // redirected output must be not be modified
                    Console.CursorVisible = true;

                __WorkingIndicatorTimer.Dispose();
                return;
            }

            bool lockTaken = false;
            try
            {
                // TryEnter does not wait, so a frame is skipped rather than queued while a message
                // is being written. The next tick, 150 ms later, tries again.
                Monitor.TryEnter(AppIsWorkingLockObject, ref lockTaken);
                if (lockTaken)
                {
                    // Console.Out points at the real output only for the duration of this frame.
                    Console.SetOut(__consoleOutput);
                    Console.CursorVisible = false;
                    System.Console.Write(revolvingIndicatorCharacters[indicatorCharacterIndex]);
                    // Stepping the cursor back one column makes the next frame, or the leading
                    // space of the next message, overwrite this character.
                    System.Console.CursorLeft--;
                    __consoleOutput.Flush();
                    // For example, after '\\' is drawn at index 3 the index becomes 4, which
                    // equals the length, so it wraps to 0 and '|' is drawn next.
                    indicatorCharacterIndex++;
                    if (indicatorCharacterIndex == revolvingIndicatorCharacters.Length)
                        indicatorCharacterIndex = 0;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Console.Out is reset to the null stream only when this frame took the lock, so a
                // message being written meanwhile keeps the real output.
                if (lockTaken)
                {
                    System.Console.SetOut(__nullStream);
                    Monitor.Exit(AppIsWorkingLockObject);
                }
            }
        }
        #endregion


        #region Console Helpers


        /// <summary>
        /// Displays help
        /// </summary>
        public static void DisplayHelp()
        {
            // The help text goes through the same message helper as every other message, so it
            // honours console redirection and the spinner lock.
            SendMessageToConsole(UsageInformation.Usage(), true);
        }

        /// <summary>
        /// Displays message in the appropriate console.
        /// </summary>
        /// <param name="message">Message to output.</param>
        /// <param name="newline">If true, output will be on a new line.</param>
        public static void SendMessageToConsole(string message, bool newline, bool copyToStdError = false)
        {
            try
            {
                // Holding the same lock as the spinner keeps a spinner frame from landing in the
                // middle of a message.
                lock (AppIsWorkingLockObject)
                {
                    // The interactive branch needs both output and error to be real consoles. If
                    // either is redirected, the plain-stream branch below is used.
                    if(!Console.IsOutputRedirected && !Console.IsErrorRedirected)
                    {
                        Console.SetOut(__consoleOutput);
                        // After the first message, a new-line message writes a space over any
                        // spinner character at the cursor and then breaks the line.
                        if (newline && __outputLineCount > 0)
                        {
                            Console.Write(' ');
                            Console.Write(Environment.NewLine);
                        }
                        else
                        {
                            // Otherwise the current line is blanked and overwritten. With the
                            // cursor at column 12, thirteen spaces (columns 0–12) are written, and
                            // the cursor returns to column 0 before the message.
                            int lastCursorPos = Console.CursorLeft;
                            Console.CursorLeft = 0;
                            for (int i = 0; i <= lastCursorPos; i++)
                                Console.Write(' ');
                            Console.CursorLeft = 0;
                        }
                        Console.Write(message);
                        __consoleOutput.Flush();
                        // The count grows only in the interactive branch, and it only chooses
                        // between the two layouts above.
                        __outputLineCount++;
                        // Console.Out goes back to the null stream, so writes made outside these
                        // helpers stay hidden.
                        Console.SetOut(__nullStream);
                    }
                    else
                    {
                        // With copyToStdError, the message is also written to standard error,
                        // prefixed with a line break when newline is set. Standard output always
                        // gets the message followed by a line break.
                        if (copyToStdError && !Console.IsErrorRedirected)
                        {
                            using(StreamWriter writer = new StreamWriter(Console.OpenStandardError()))
                            {
                                if (newline)
                                    writer.Write(Environment.NewLine + message);
                                else
                                    writer.Write(message);
                                writer.Flush();
                            }
                        }

                        // A new StreamWriter is opened on standard output for each message and
                        // disposed after flushing, so nothing stays buffered between calls.
                        using(StreamWriter writer = new StreamWriter(Console.OpenStandardOutput()))
                        {
                            writer.WriteLine(message);
                            writer.Flush();
                        }
                    }
                }
            }
            // Ignore errors. We can't recover.
            catch (Exception)
            {
            }
        }
        #endregion


        #region Clean Up
        /// <summary>
        /// Performs cleanup, then exits the process.
        /// </summary>
        /// <param name="code">Exit code</param>
        public static void Exit(ReturnCodes code)
        {
            // The service state can override the requested code. A stop for self update yields
            // ServiceInSelfUpdateProcess, and a stopping or stopped service yields
            // ServiceIsStopped, whatever code the caller passed.
            if(__monitor != null)
            {
                ServiceStateMonitor.ServiceStates state = __monitor.CurrentServiceState;
                if (ServiceStateMonitor.IsSelfUpdateStopped(state))
                {
                    CliLog.LogInfo("The program exited to allow the self update install to complete", false, true);
                    code = ReturnCodes.ServiceInSelfUpdateProcess;
                }
                else if (ServiceStateMonitor.IsStopping(state) || ServiceStateMonitor.IsStopped(state))
                {
                    CliLog.LogInfo(Torritix.RALTARIO.CLI.Constants.MSG_SERVICE_STOPPED_ERROR, false, true);
                    code = ReturnCodes.ServiceIsStopped;
                }
            }

            // The logged code is the final one, after any override, and it is the same value
            // passed to Environment.Exit.
            CliLog.LogInfo(string.Format("The program exited with return code: {0}", (int)code), false, true);
            // The instance object is null when Exit runs before PerformExecution, so the
            // null-conditional call skips it.
            _singleInstance?.Dispose();
            StateMonitorFactory.Dispose();
            // Environment.Exit terminates the process, so no caller ever continues past a call to
            // Exit.
            Environment.Exit((int)code);
        }
        #endregion


        #region Message Processor

        /// <summary>
        /// Execute the commands
        /// </summary>
        /// <param name="commandsList">List of commands Info</param>
        static void ExecuteCommands(List<CommandInfo> commandsList)
        {
            // With more than one command, a version request among them wins and exits with Normal.
            // Any other combination exits with ParseMultipleCommandsError, so the switch below
            // always sees exactly one command.
            if (commandsList.Count > 1)
            {
                CliLog.LogDebug("Checking if the command /version in the provided inputs", null);
                // Substring(1) drops the leading prefix character, so "/version" compares as
                // "version", ignoring case.
                if (commandsList.Any(x => x.Command.Substring(1).Equals("version", StringComparison.InvariantCultureIgnoreCase)))
                {
                    CliLog.LogInfo("Version information displayed: " + Program.GetVersion(), false, true);
                    Exit(ReturnCodes.Normal);
                }
                else
                {
                    CliLog.LogInfo("Multiple commands provided.", true, true);
                    Exit(ReturnCodes.ParseMultipleCommandsError);
                }
            }
            var commandDetail = commandsList[0];
            // For example, "/ApplyUpdates" becomes "applyupdates" and matches the case below.
            var command = commandDetail.Command.Substring(1).ToLowerInvariant();
            CliLog.LogDebug("Started executing the command '" + command + "'.", null);
            
            switch (command)
            {
                case "scan":
                    CliLog.LogDebug("Scan Updates command execution started", null);
                    ExecuteScanCommand(commandDetail);
                    CliLog.LogDebug("Scan Updates command execution completed", null);
                    break;
                case "applyupdates":
                    CliLog.LogDebug("Apply Updates command execution started", null);
                    ExecuteApplyCommand(commandDetail);
                    CliLog.LogDebug("Apply Updates command execution completed", null);
                    break;
                case "driverinstall":
                    // Driver install is refused with DriverInstallFeatureDisabled unless the
                    // Advanced Driver Restore setting is on. This is checked before any option is
                    // read.
                    if (!Settings.AdvancedDriverRestore.IsAdvancedDriverRestoreEnabled)
                    {
                        CliLog.LogInfo("Please enable Advanced Driver Restore feature, to execute this command.", false, true);
                        Exit(ReturnCodes.DriverInstallFeatureDisabled);
                        return;
                    }

                    CliLog.LogDebug("Advanced Driver Restore command execution started", null);
                    ExecuteDriverInstallCommand(commandDetail); 
                    CliLog.LogDebug("Advanced Driver Restore command execution completed", null);
                    break;
                case "configure":
                    CliLog.LogDebug("Configure command execution started", null);
                    // Configure and custom notification receive the list or its option dictionary
                    // rather than the CommandInfo, unlike the scan, apply and driver-install
                    // paths.
                    ExecuteConfigureCommand(commandsList);
                    break;
                case "generateencryptedpassword":
                    CliLog.LogDebug("Password encryption command execution started", null);
                    EncryptionSettings encryptSettings = new EncryptionSettings();
                    // The option dictionary of the single command is handed to EncryptionSettings.
                    encryptSettings.EncryptCliSettings(commandsList[0].CommandOption);
                    CliLog.LogInfo("Password encryption command execution completed", false, true);
                    break;
                case "version":
                    CliLog.LogDebug("Version command execution started", null);
                    // Version uses the four-argument LogInfo overload and then exits with Normal
                    // at once.
                    Torritix.RALTARIO.CLI.Log.CliLog.LogInfo("Version information displayed: " + GetVersion(), null, true, true);
                    Torritix.RALTARIO.CLI.Log.CliLog.LogDebug("Version command execution completed", null);
                    Exit(ReturnCodes.Normal);
                    break;
                case "customnotification":
                    CliLog.LogDebug("Custom Notification command execution started", null);
                    ExecuteCustomNotificationCommands(commandsList[0].CommandOption);
                    break;
                default:
                    // An unrecognized command shows the help text and exits with Normal, not with
                    // a parse error.
                    DisplayHelp();
                    Exit(ReturnCodes.Normal);
                    break;
            }
        }

        static void ExecuteCustomNotificationCommands(Dictionary<string, string> commandsList)
        {
            // All three of -heading, -body and -timestamp must be present. A null dictionary or
            // any missing key exits with ParseInvalidOptionSyntaxError before anything is stored.
            if (commandsList == null || !commandsList.ContainsKey(Heading) || !commandsList.ContainsKey(Body) || !commandsList.ContainsKey(Timestamp))
            {
                CliLog.LogInfo("Incomplete command information provided", false, true);
                Exit(ReturnCodes.ParseInvalidOptionSyntaxError);
            }
            UpdateCliModel updateCLIModel = new UpdateCliModel();
            // The whole dictionary is passed on, including any options beyond the three required
            // keys.
            updateCLIModel.StoreCustomNotification(commandsList);           
            CliLog.LogDebug("Custom Notification command executed", null);
        }

        /// <summary>
        /// Execute Configure command
        /// </summary>
        /// <param name="commandsList">List of command details.</param>
        static void ExecuteConfigureCommand(List<CommandInfo> commandsList)
        {
            // Counts options other than -silent and -outputlog, comparing each key in lower case
            // without its first character. "-silent" alone gives 0 and is rejected, while
            // "-silent" plus one setting gives 1 and passes the full dictionary, -silent included,
            // to ConfigureCliSettings.
            if ((from x in commandsList[0].CommandOption where (x.Key.Substring(1).ToLower() != "silent".ToLower() && x.Key.Substring(1).ToLower() != "outputlog".ToLower()) select x).ToDictionary((y)=>y.Key, (y)=>y.Value).Count > 0)
            {
                ConfigureSettings config = new ConfigureSettings();
                config.ConfigureCliSettings(commandsList[0].CommandOption);
                CliLog.LogDebug("Configure command execution completed", null);
            }
            else
            {
                CliLog.LogInfo("Input does not contain options to configure a setting.", true, true);
                Exit(ReturnCodes.ParseRequiredOptionsNotProvidedError);
            }
        }

        /// <summary>
        /// Executes Driver Install command.
        /// </summary>
        /// <param name="cmd">Driver Install command arguments.</param>
        static void ExecuteDriverInstallCommand(CommandInfo cmd)
        {
            bool rebootConsent = false;

            if (cmd != null)
            {
                // The driver library location and the reboot consent are both read from the
                // command's options.
                var driverCabFile = OperationData.GetDriverLibraryLocationValue(cmd);
                rebootConsent = OperationData.GetRebootConsentValue(cmd);
                
                // __process is assigned before the worker starts, so the spinner and other readers
                // see this operation.
                __process = new DriverInstallConsole(driverCabFile, rebootConsent);
                // The operation runs on a named worker thread, and Join blocks the main thread
                // until it returns, so from Main's point of view the command stays synchronous.
                Thread worker = new Thread(__process.Run) { Name = "DriverInstallWorker" };
                worker.Start();
                worker.Join();
            }
            else
            {
                // A null command exits with ParseNoCommandsProvidedError.
                CliLog.LogInfo("Invalid input provided.", true, true);
                Exit(ReturnCodes.ParseNoCommandsProvidedError);
            }

        }

        /// <summary>
        /// Execute Apply command
        /// </summary>
        /// <param name="cmd">Apply command arguments.</param>
        static void ExecuteApplyCommand(CommandInfo cmd)
        {
            // These defaults apply only on the null-command path, which exits. A non-null command
            // overwrites each of them from its options.
            Uri catalogLocation = null;
            bool rebootConsent = false, autoSuspendBitLocker = false;
            bool? isDefault = false;
            string password = string.Empty;
            string encryptPassword = string.Empty;
            bool forceUpdate = false;

            if (cmd != null)
            {
                
                var filterCriteria = OperationData.GetFilterCriteria(cmd);
                catalogLocation = OperationData.GetCatalogLocationValue(cmd);
                rebootConsent = OperationData.GetRebootConsentValue(cmd);
                autoSuspendBitLocker = OperationData.GetAutoSuspendBitLockerValue(cmd);
                isDefault = OperationData.GetIsDefaultSourceLocationValue(cmd);
                forceUpdate = OperationData.GetForceUpdateValue(cmd);
                // The BIOS password comes back through two out parameters, one plain and one
                // encrypted, and both are passed to the apply operation.
                OperationData.GetBIOSPasswordInfo(cmd, out password, out encryptPassword);
                // __process is set before the worker starts, so the spinner sees this operation.
                __process = new ApplyUpdatesConsole(filterCriteria, catalogLocation, rebootConsent, autoSuspendBitLocker, password, encryptPassword, isDefault, forceUpdate);

                     // Join keeps Main waiting until the apply operation returns.
                     Thread worker = new Thread(__process.Run) { Name = "ApplyUpdatesWorker" };
                     worker.Start();
                    worker.Join();
            }
            else
            {
                CliLog.LogInfo("Invalid input provided.", true, true);
                Exit(ReturnCodes.ParseNoCommandsProvidedError);
            }
        }

        /// <summary>
        /// Executes Scan Command.
        /// </summary>
        /// <param name="cmd">Scan Command Arguments.</param>
        static void ExecuteScanCommand(CommandInfo cmd)
        {
            UpdateCliModel updateCLIModel = new Operations.UpdateCliModel();
            var reportPath = string.Empty;
            bool? isDefault = null;
            Uri catalogLocation = null;
            if (cmd != null)
            {
                
                // The filter, report path, catalog location and default-source flag are read from
                // the command. The third constructor argument is fixed to false.
                var filterCriteria = OperationData.GetFilterCriteria(cmd);
                reportPath = OperationData.GetReportPathValue(cmd);
                catalogLocation = OperationData.GetCatalogLocationValue(cmd);
                isDefault = OperationData.GetIsDefaultSourceLocationValue(cmd);

                __process = new ScanUpdatesConsole(filterCriteria, catalogLocation, false,
                     reportPath,isDefault);
                
                    // Join keeps Main waiting until the scan finishes.
                    Thread worker = new Thread(__process.Run) { Name = "ScanUpdatesWorker" };
                    worker.Start();
                    worker.Join();
            }
            else
            {
                CliLog.LogInfo("Invalid input provided.", true, true);
                Exit(ReturnCodes.ParseNoCommandsProvidedError);
            }
        }
        #endregion

        /// <summary>
        /// Checks if the user has administrative privileges.
        /// </summary>
        /// <returns>Boolean indicating if the user is administrator.</returns>
        static bool IsUserAdministrator()
        {
            // Succeeds when the current Windows user is in the built-in Administrators group
            // (root under Mono).
            if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the version of the client.
        /// </summary>
        /// <returns>String denoting the client version.</returns>
        public static string GetVersion()
        {
            string message = ClientApplicationInfo.AppDisplayName + " v{0}";
            string assemblyVersion = GetCLIAssemblyVersion();
            return string.Format(message, assemblyVersion ?? "");
        }

        /// <summary>
        /// Gets the CLI version specified in its assembly
        /// </summary>
        /// <returns>String denoting the CLI version.</returns>
        public static string GetCLIAssemblyVersion()
        {
            // The version comes from the executing assembly, so it reflects this executable. Only
            // major, minor and build are shown; the revision is dropped.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1}.{2}",version.Major.ToString(),version.Minor.ToString(),version.Build.ToString()); 
        }

        #region CountDown to Restart
        /// <summary>
        /// Display the reboot count during countdown
        /// </summary>
        public void SystemRestartCountDown(object state = null)
        {
            try
            {
                // Called by the countdown timer. Once the current time passes the deadline it asks
                // for a restart; otherwise it only logs the time remaining.
                if (DateTime.Now > _restartAfterTime)
                {
                    // Restart the system.
                    RebootSystem();
                    _restartRequested.Set();
                }
                else
                {
                    // For example, with 90 seconds left a TimeSpan of about 00:01:30 (plus
                    // fractions) is logged.
                    TimeSpan remain = _restartAfterTime - DateTime.Now;
                    CliLog.LogDebug(string.Format("Reboot wait time is set to: {0}", remain), null);
                }
            }
            catch (Exception err)
            {
                // Errors are logged at debug level only, so an exception never escapes to the
                // timer thread.
                CliLog.LogDebug("Error Occurred", err);

            }
        }
        /// <summary>
        /// Set the system for automatic restart and display reboot count
        /// </summary>
        public void SetSystemForAutoRestart()
        {
                // The logged 5 is written separately from rebootMin, so changing one does not
                // change the other.
                CliLog.LogDebug(string.Format("Reboot wait time is set to: {0}", 5), null);
                var rebootMin = 5;
                // The deadline is five minutes from now. The timer ticks at about 30 s, 60 s and
                // so on, and the first tick after the five-minute mark, normally the tenth, calls
                // RebootSystem.
                _restartAfterTime = DateTime.Now.AddMinutes(rebootMin);
                _timerRestartCountdown = new System.Threading.Timer(this.SystemRestartCountDown, null, START_TIME_INTERVAL, REPEAT_TIME_INTERVAL);
            
        }
        /// <summary>
        /// restart the machine automatically.
        /// </summary>
        private static bool RebootSystem()
        {
            // Returns the result of the shared restart helper. The countdown callback ignores this
            // value.
            return WindowsManagement.DoSystemRestart();
        }
        #endregion CountDown to Restart

        #region ENCRYPTION FUNCTIONALITY
        /// <summary>
        /// Scans every argument for the four password option names and prompts once per match.
        /// "-secureBiosPassword -secureProxyPassword" asks twice and keeps the proxy value, because
        /// each prompt replaces the previous result; with no match, an empty SecureString is
        /// returned.
        /// </summary>
        public static SecureString DetectSecurePasswordCommandOptions(string[] args)
        {
            SecureString securePassword = new SecureString();
            try
            {
                //Check if secure bios password is been provided as command option
                foreach (string val in args)
                {
                    // The else-if chain handles each argument only once, under the first name it
                    // contains. The name test ignores case because the argument is upper-cased
                    // first.
                    if (val.ToUpper().Contains(SecureBiosPassword))
                    {
                        // The value must be typed at the prompt. An inline value such as
                        // "-secureBiosPassword=x" is rejected with ParseInvalidOptionsError.
                        if (val.Contains("="))
                        {
                            CliLog.LogInfo("Please do not provide the value to the command option", true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                        else
                        {
                            // The upper-cased option name is passed so that UserInputPrompt can
                            // choose between the password prompt and the key prompt.
                            securePassword = UserInputPrompt(val.ToUpper());
                        }
                    }
                    //Check if secure proxy password is been provided as command option
                    else if (val.ToUpper().Contains(Program.SecureProxyPassword))
                    {
                        if (val.Contains("="))
                        {
                            CliLog.LogInfo("Please do not provide the value to the command option", true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                        else
                        {
                            securePassword = UserInputPrompt(val.ToUpper());
                        }
                    }
                    else if (val.ToUpper().Contains(Program.SecurePassword))
                    {
                        if (val.Contains("="))
                        {
                            CliLog.LogInfo("Please do not provide the value to the command option", true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                        else
                        {
                            securePassword = UserInputPrompt(val.ToUpper());
                        }
                    }
                    else if (val.ToUpper().Contains(SecureEncryptedPassword))
                    {
                        if (val.Contains("="))
                        {
                            CliLog.LogInfo("Please do not provide the value to the command option", true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                        else
                        {
                            securePassword = UserInputPrompt(val.ToUpper());
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure while prompting ends the process with FatalError, so the return
                // after Exit is never reached.
                CliLog.LogDebug(exception.Message, exception);
                CliLog.LogInfo("An unexpected fatal error occurred.", true, true);
                Program.Exit(ReturnCodes.FatalError);
                return securePassword;
            }
            return securePassword;
        }

        /// <summary>
        /// Returns an empty SecureString when the key option is absent. Each occurrence of the
        /// option prompts again, and the last key typed is kept; the local variable holds the key.
        /// </summary>
        public static SecureString DetectSecureEncryptionKeyCommandOptions(string[] args)
        {
            SecureString secureKey = new SecureString();
            try
            {
                //Check if secure encryption key is been provided as command option
                foreach (string val in args)
                {                   
                    if(val.ToUpper().Contains(SecureEncryptionKey))
                    {
                        // The same inline-value rule as for passwords applies:
                        // "-secureEncryptionKey=x" exits with ParseInvalidOptionsError.
                        if (val.Contains("="))
                        {
                            CliLog.LogInfo("Please do not provide the value to the command option", true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                        else
                        {
                            secureKey = UserInputPrompt(val.ToUpper());
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                CliLog.LogDebug(exception.Message, exception);
                CliLog.LogInfo("An unexpected fatal error occurred.", true, true);
                Program.Exit(ReturnCodes.FatalError);
                return secureKey;
            }
            
            return secureKey;
        }

       
        /// <summary>
        /// Reads a secret one key at a time until Enter is pressed. The prompt text is chosen from
        /// the option name it receives.
        /// </summary>
        public static SecureString UserInputPrompt(string commandOption)
        {
            SecureString secure = new SecureString();
            // Any of the four password names selects the password prompt. Every other name, such
            // as the encryption-key option, gets the key prompt.
            if (commandOption.ToUpper().Contains(SecureBiosPassword) || commandOption.ToUpper().Contains(SecureProxyPassword) || commandOption.ToUpper().Contains(SecureEncryptedPassword) || commandOption.ToUpper().Contains(SecurePassword))
            {
                Console.WriteLine();
                Console.Write("Enter your password:");
            }
            else
            {
                Console.WriteLine();
                Console.Write("Enter your encryption key: ");
            }
            ConsoleKeyInfo key;
            do
            {
                // ReadKey(true) keeps the typed key off the screen. Enter, Tab and other control
                // keys are never appended, so Enter ends input without becoming part of the
                // secret.
                key = Console.ReadKey(true);
                // Ignore any key out of range.
                if (!Char.IsControl(key.KeyChar))
                {
                    // Each printable character is added to the SecureString and echoed as a single
                    // asterisk.
                    secure.AppendChar(key.KeyChar);
                    //change the last typed character to asterisk
                    Console.Write("*");
                }
                // Allow backspace key to remove the characters from password string              
                else if (key.Key == ConsoleKey.Backspace && secure.Length > 0)
                {
                    // Backspace on an empty entry does nothing. Otherwise it removes the last
                    // character, and "\b \b" erases one asterisk from the screen.
                    secure.RemoveAt(secure.Length - 1);
                    // move well-placed cursor back
                    Console.Write("\b \b");
                }
                // Stops Receving Keys Once Enter is Pressed.
            }
            while (key.Key != ConsoleKey.Enter); 

            // The SecureString is returned still writable; it is not made read-only here.
            return secure;
        }
        #endregion
    }
}
