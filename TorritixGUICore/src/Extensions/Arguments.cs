/*
 * Parses the process arguments into static state that the rest of the GUI reads. ParseCommandLine
 * sets commandLineResult from the /oobe and /auto switches, refills argumentResult with the
 * notification keywords it recognises, and applies a /c culture to the current thread's UI
 * culture. CheckOption then answers whether a keyword was passed. Any error during parsing is
 * logged and swallowed, leaving whatever was set before it.
 */
using Torritix.Obviria.Logger;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;

namespace Torritix.GUI.Core.Extensions
{
    public class Arguments
    {
        #region CommandLine related
        
        public const string OPTION_AUTOMATION = "Automation";
        /// <summary>
        /// Matches a whole argument made of "/" or "-" followed by "auto" or "a", case-insensitive,
        /// such as "/auto" or "-A"; "/autox" does not match.
        /// </summary>
        private const string REGEX_AUTOMATION = @"^(?:/|-){1}(auto|a)$";


        public const string OPTION_OOBE = "OutOfBoxExperience";
        private const string REGEX_OOBE = @"^(?:/|-){1}oobe$";

        /// <summary>
        /// Keywords are matched whole and case-insensitively against each argument, and the
        /// constant itself becomes the key in argumentResult.
        /// </summary>
        public const string NEW_UPDATES_TO_DOWNLOAD = "NewUpdatesToDownload";
        public const string NEW_UPDATES_READY_TO_APPLY = "NewUpdatesReadyToApply";
        public const string NEW_UPDATES_READY_TO_APPLY_DEFERRED_NOTIFICATION = "NewUpdatesReadyToApplyDeferredNotification";
        public const string SYSTEM_REBOOT_SCHEDULED = "SystemRebootScheduled";
        public const string AC_REQUIRED = "acRequired";
        public const string FIRST_SCAN_AFTER_OOBE = "FirstScanAfterOOBE";
        public const string METERED_CONNECTION = "MeteredConnection";
        public const string UPDATES_APPLIED = "UpdatesApplied";
        public const string UPDATES_APPLIED_REQUIRES_REBOOT = "UpdatesAppliedRequiresReboot";
        public const string SYSTEM_RESTART_DEFERRAL_SCHEDULED = "SystemRestartDeferralScheduled";
        public const string PRESCRIBEDUPDATES_APPLIED_REQUIRES_REBOOT = "PrescribedUpdateScheduledSystemReboot";
        public const string BIOS_UPDATES_REQUIRES_REBOOT = "BIOSUpdatesRequiresReboot";
        public const string CUSTOM_NOTIFICATION_SCHEDULED = "CustomNotificationScheduled";
        public const string SHUTDOWN = "Shutdown";
        public const string INVALID_ARGUMENTS = "Invalid Command Line Argument";
        
        /// <summary>
        /// Only the keys matter; the values stored are empty strings.
        /// </summary>
        private static Dictionary<string, string> CmdLineOptions = new Dictionary<string, string>();
        /// <summary>
        /// Keeps its previous value, initially empty, when neither switch is found.
        /// </summary>
        public static string commandLineResult = string.Empty;
        public static Dictionary<string, object> argumentResult = new Dictionary<string, object>();

        #endregion
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(Arguments));

        public static void ParseCommandLine(string[] args, Application application)
        {
            _Logger.Info("Parse CommandLine");
            try {
                string cultureInfoToSet = string.Empty;
                int argCount = 0;

                // The /oobe and /auto switches are only recognised when the application type lives
                // in the Torritix.RALTARIO namespace.
                if (string.Compare(application.GetType().Namespace, "Torritix.RALTARIO", StringComparison.CurrentCultureIgnoreCase) == 0) {
                    for (int i = 0; i < args.Length; i++) {
                        string arg = args[i];

                        if (MatchOption(arg, REGEX_OOBE)) {
                            // CmdLineOptions is static and never cleared; the indexer lets a second
                            // call, or a repeated /oobe or /auto, set the key again.
                            CmdLineOptions[OPTION_OOBE] = string.Empty;
                        }
                        if (MatchOption(arg, REGEX_AUTOMATION)) {
                            CmdLineOptions[OPTION_AUTOMATION] = string.Empty;
                        }
                    }
                    // If both switches were passed, OOBE takes precedence over automation.
                    if (CmdLineOptions.ContainsKey(OPTION_OOBE))
                        commandLineResult = OPTION_OOBE;
                    else if (CmdLineOptions.ContainsKey(OPTION_AUTOMATION))
                        commandLineResult = OPTION_AUTOMATION;
                }

                // Replaced on every call. Add throws on a repeated keyword such as "Shutdown
                // shutdown"; the catch logs it, the rest of the parse including /c is skipped, and
                // only the keys added before the repeat remain.
                argumentResult = new Dictionary<string, object>();
                foreach (string item in args) {
                    _Logger.Info("Command Line Argument from Service :" + item);
                    if (item.Equals(NEW_UPDATES_TO_DOWNLOAD, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(NEW_UPDATES_TO_DOWNLOAD, true);
                    }
                    else if (item.Equals(NEW_UPDATES_READY_TO_APPLY, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(NEW_UPDATES_READY_TO_APPLY, true);
                    }
                    else if (item.Equals(NEW_UPDATES_READY_TO_APPLY_DEFERRED_NOTIFICATION, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(NEW_UPDATES_READY_TO_APPLY_DEFERRED_NOTIFICATION, true);
                    }
                    else if (item.Equals(SYSTEM_REBOOT_SCHEDULED, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(SYSTEM_REBOOT_SCHEDULED, true);
                    }
                    else if (item.Equals(AC_REQUIRED, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(AC_REQUIRED, true);
                    }
                    else if (item.Equals(FIRST_SCAN_AFTER_OOBE, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(FIRST_SCAN_AFTER_OOBE, true);
                    }
                    else if (item.Equals(METERED_CONNECTION, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(METERED_CONNECTION, true);
                    }
                    else if (item.Equals(UPDATES_APPLIED, StringComparison.InvariantCultureIgnoreCase)) {
                        argumentResult.Add(UPDATES_APPLIED, true);
                    }
                    else if (item.Equals(UPDATES_APPLIED_REQUIRES_REBOOT, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(UPDATES_APPLIED_REQUIRES_REBOOT, true);
                    }
                    else if (item.Equals(SYSTEM_RESTART_DEFERRAL_SCHEDULED, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(SYSTEM_RESTART_DEFERRAL_SCHEDULED, true);
                    }
                    else if (item.Equals(PRESCRIBEDUPDATES_APPLIED_REQUIRES_REBOOT, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(PRESCRIBEDUPDATES_APPLIED_REQUIRES_REBOOT, true);
                    }
                    else if (item.Equals(BIOS_UPDATES_REQUIRES_REBOOT, StringComparison.InvariantCultureIgnoreCase))
                    {
                        argumentResult.Add(BIOS_UPDATES_REQUIRES_REBOOT, true);
                    }
                    else if (item.Equals(CUSTOM_NOTIFICATION_SCHEDULED, StringComparison.InvariantCultureIgnoreCase)) {
                        argumentResult.Add(CUSTOM_NOTIFICATION_SCHEDULED, true);
                    }
                    else if (item.Equals(SHUTDOWN, StringComparison.InvariantCultureIgnoreCase)) {
                        argumentResult.Add(SHUTDOWN, true);
                    }
                }

                //Parameter: /c language
                foreach (string arg in args) {
                    argCount++;
                    if (arg.ToLower() == "/c") {
                        if (args.Length > (argCount)) cultureInfoToSet = args[argCount].Trim();
                    }
                    // This also runs on each later iteration once a culture name is known, so the
                    // culture follows the latest /c value.
                    if (!String.IsNullOrEmpty(cultureInfoToSet)) Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureInfoToSet);
                }

            }
            catch (Exception ex) {
                _Logger.Error("Error Occurred.", ex);
            }

        }

        /// <summary>
        /// True only if the keyword was passed in the last parse. Keys are the constants above and
        /// are compared case-sensitively, so callers must pass the constant rather than the raw
        /// argument.
        /// </summary>
        public static bool CheckOption(string key)
        {
            return argumentResult.ContainsKey(key) && (bool)argumentResult[key];
        }

        /// <summary>
        /// IgnoreCase lets "/OOBE" match, and the anchored patterns require the whole argument to
        /// match.
        /// </summary>
        private static bool MatchOption(string argText, string regexOption)
        {
            return Regex.IsMatch(argText,
                    regexOption,
                    RegexOptions.IgnoreCase |
                    RegexOptions.Compiled |
                    RegexOptions.Singleline);
        }
    }
}
