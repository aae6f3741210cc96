/*
 * Applies setting options given on the command line to the program's stored settings.
 * ConfigureCliSettings first runs checks across options on the raw option dictionary: organization
 * policy, deferral options that need a certain automation mode and their companion options, and
 * XML catalog paths checked against the allowxml setting. It then removes -silent and -outputlog
 * and passes each remaining option through a pattern check and a switch to one
 * UpdateConfigureSettings setter, logging each change. After the loop it stamps a modification
 * time on Settings.General and calls the settings persist method; a failed check or an exception
 * leads to Program.Exit with a matching return code. The helper methods give presence checks for
 * deferral companions, two enum validators and a map from a settings-model name to a Settings
 * type.
 */
namespace Torritix.RALTARIO.CLI.Configuration
{
    using Torritix.Obviria.Configuration;
    using Torritix.Obviria.UserSettings.Configuration;
    using static Torritix.Obviria.UserSettings.Configuration.Constants;
    using Torritix.RALTARIO.CLI.Log;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security;

    /// <summary>
    /// Holds no instance state. ConfigureCliSettings works on the static Settings and builds its
    /// own UpdateConfigureSettings on each call, and the helpers read only their arguments, so one
    /// instance can serve many commands. Option keys are expected to carry a one-character prefix,
    /// which the code strips with Substring(1) or Remove(0, 1) before comparing lower-cased names.
    /// </summary>
    public class ConfigureSettings
    {
        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string INVALID_OPTION_PROVIDED = "Invalid option provided";

        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string INVALID_TIME_OPTION_PROVIDED = "Invalid time option provided";

        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string INVALID_DAY_OPTION_PROVIDED = "Invalid day option provided";

        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string INVALID_DATE_OPTION_PROVIDED = "Invalid date option provided";

        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string INVALID_DATETIME_OPTION_PROVIDED = "Invalid date time provided.Please provide a valid future date and time";

        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string INVALID_OPTION_VALUES = "Invalid values provided for option";

        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string INVALID_WEEK_OPTION_PROVIDED = "Invalid week option provided";

        /// <summary>
        /// Logged when a deferral option is given while the automation mode is not
        /// DownloadInstallAndNotify and the command does not switch to that mode.
        /// </summary>
        public const string INVALID_SCHEDULE_ACTION = "Invalid schedule action";

        /// <summary>
        /// Shown to the user when organization policy is in force and the command holds an option
        /// outside the allowed list.
        /// </summary>
        public const string LOCAL_ADMX_SETTING_INFO = "This setting isn't available due to your organization's policy.";

        /// <summary>
        /// The exact key looked up with ContainsKey and the indexer, so a key spelled with
        /// different case only matches if the dictionary's own comparer ignores case.
        /// </summary>
        public const string SCHEDULE_ACTION = "-scheduleAction";

        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string INVALID_FILE_PROVIDED = "Invalid file provided";

        /// <summary>
        /// Defines an invalid option provided message
        /// </summary>
        public const string EMPTY_FILE_PROVIDED = "Empty file provided";

        /// <summary>
        /// Names of settings groups; GetTypeValue turns one of these names into the Settings type
        /// that holds that group.
        /// </summary>
        public enum SettingsModels
        {
            /// <summary>
            /// Zero is Unknown so that a failed Enum.TryParse, which leaves the value at zero, maps
            /// to no type. The remaining members count up from 1, with Schedule as 1 and
            /// SuspendBitLocker as 12.
            /// </summary>
            Unknown = 0,
            Schedule,
            UserConsent,
            BiosSettings,
            ProxySettings,
            UpdateFilter,
            SourceLocationSettings,
            DownloadLocationSettings,
            AdvancedDriverRestoreSettings,
            ProxyPassword,
            ProxyUserName,
            BiosEncryptionKey,
            SuspendBitLocker
        }

        /// <summary>
        /// This method helps to configure the settings based on the options provided
        /// </summary>
        /// <param name="commandOption"></param>
        public void ConfigureCliSettings(Dictionary<string, string> commandOption)
        {
            // Under organization policy only options in the non-configurable list may run. Each
            // option's name is checked, lower-cased with its leading dash removed (e.g.
            // "-scheduleAuto" becomes "scheduleauto").
            if (AdmxHelper.IsADMXConfigured && commandOption.Keys.Any(key => !Arguments.NonConfigurableADMXOptions.Contains(key.Remove(0, 1).ToLower())))
            {
                // One option outside the list blocks the whole command, even when every other
                // option is allowed. This check runs before the try block and before the null test
                // further down, so it needs a non-null dictionary whose keys each have at least
                // one character; Remove(0, 1) throws on an empty key.
                CliLog.LogInfo(LOCAL_ADMX_SETTING_INFO, true, true);
                Program.Exit(ReturnCodes.LocalAdmxSettingError);
            }

            // Deferral options need the automation mode DownloadInstallAndNotify. The saved mode
            // is read, so when it differs the same command must also switch to that mode through
            // -scheduleAction. These ContainsKey calls use the exact spellings with the
            // dictionary's own comparer, unlike the later checks that lower-case each key.
            if (commandOption.ContainsKey("-systemRestartDeferral")
                        || commandOption.ContainsKey("-installationDeferral"))
            {
                if (Settings.Schedule.AutomationMode != AutomationModes.DownloadInstallAndNotify)
                {
                    if (commandOption.ContainsKey(SCHEDULE_ACTION))
                    {
                        // A name that isn't an action fails the same way.
                        UpdateConfigureSettings.ScheduleActions scheduleAction;
                        // Enum.TryParse ignores case here, so 'downloadinstallandnotify' parses;
                        // the ToString comparison then requires the parsed member to be exactly
                        // DownloadInstallAndNotify, so any other valid action is rejected too. A
                        // numeric string equal to that member's value also passes, because
                        // ToString returns the member name.
                        if (!Enum.TryParse(commandOption[SCHEDULE_ACTION], true, out scheduleAction) || scheduleAction.ToString() != "DownloadInstallAndNotify")
                        {
                            CliLog.LogInfo(INVALID_SCHEDULE_ACTION, true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                    }
                    else
                    {
                        // A deferral option with no -scheduleAction at all is reported with the
                        // option combination return code, while a wrong action value above uses
                        // the invalid options code.
                        CliLog.LogInfo(INVALID_SCHEDULE_ACTION, true, true);
                        Program.Exit(ReturnCodes.ParseInvalidOptionCombinationError);
                    }
                }
            }

            // When both deferral options are given, the companion options of each are checked.
            if (commandOption.ContainsKey("-systemRestartDeferral"))
            {
                // Checking if the enable systemrestartdeferral command is issued without additional parameters.

                if (commandOption.First(item => item.Key.Substring(1).ToLower().Equals("systemrestartdeferral")).Value.Equals("enable", StringComparison.OrdinalIgnoreCase)
                        && !AreAllRestartOptionsPresent(commandOption))
                {
                    // Only the value 'enable', in any case, demands the companions; 'disable' or
                    // any other value passes here and is left to the setter. Example: enabling
                    // restart deferral with -deferralRestartInterval but no -deferralRestartCount
                    // ends here. The companions are checked only for presence, not for valid
                    // values.
                    CliLog.LogInfo(INVALID_OPTION_PROVIDED, true, true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }
            if (commandOption.ContainsKey("-installationDeferral"))
            {
                // Checking if the enable installationdeferral command is issued without additional parameters.

                if (commandOption.First(item => item.Key.Substring(1).ToLower().Equals("installationdeferral")).Value.Equals("enable", StringComparison.OrdinalIgnoreCase)
                        && !AreAllInstallOptionsPresent(commandOption))
                {
                    // Same rule for installation deferral: 'enable' needs both
                    // -deferralInstallInterval and -deferralInstallCount in the same command, e.g.
                    // giving only the count ends here with the invalid option data code.
                    CliLog.LogInfo(INVALID_OPTION_PROVIDED, true, true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }

            // To check cataloglocation option
            if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("cataloglocation")))
            {
                // Starts from the saved catalog XML setting, so a command without -allowXml is
                // judged against what is already stored.
                bool canUseXMLFileForCatalog = Settings.General.EnableCatalogXML;

                if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("allowxml")))
                {
                    // An -allowXml value in the same command overrides the saved setting for this
                    // check only: 'enable' gives true, 'disable' gives false, and any other value
                    // leaves the saved setting in force. The comparison lower-cases with the
                    // current culture.
                    var isEnableAllowXml = commandOption.First(item => item.Key.Substring(1).ToLower().Equals("allowxml")).Value.ToLower().Equals("enable");
                    if (isEnableAllowXml)
                    {
                        canUseXMLFileForCatalog = true;
                    }

                    var isDisableAllowXml = commandOption.First(item => item.Key.Substring(1).ToLower().Equals("allowxml")).Value.ToLower().Equals("disable");
                    if (isDisableAllowXml)
                    {
                        canUseXMLFileForCatalog = false;
                    }
                }

                // if allowxml is disabled, error when cataloglocation provided with xml
                if (!canUseXMLFileForCatalog)
                {
                    // Example: with XML not allowed, the value 'C:\Cat\a.cab;D:\Repo\catalog.xml'
                    // splits into two paths and the second has the extension .xml, so the command
                    // is rejected. An empty segment, as from a trailing ';', has no extension and
                    // passes.
                    var catalogLocation = commandOption.First(item => item.Key.Substring(1).ToLower().Equals("cataloglocation")).Value;

                    // to check for multiple sources provided with cataloglocation, separated by ';'
                    var catalogLocationList = catalogLocation.Split(new char[] { ';' });
                    foreach (var location in catalogLocationList)
                    {
                        // The extension compare ignores case, so ".XML" matches too.
                        if (string.Equals(Path.GetExtension(location), ".xml", StringComparison.OrdinalIgnoreCase))
                        {
                            // The full value goes only to the debug log; the user sees the shorter
                            // message below.
                            CliLog.LogDebug("The value '" + catalogLocation + "' provided for option 'cataloglocation' is not valid.");
                            CliLog.LogInfo("The path provided for option 'cataloglocation' specifies an incorrect file type.", true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                        }
                    }
                }
            }

            // This holds the plain value of the option being handled. Every case below reads it.
            var optionValue = string.Empty;
            // Starts as an empty SecureString and is replaced below by a value held on Program;
            // the cases for secure options read it instead of optionValue.
            var secureValue = new SecureString();

            // An exception from the filtering, the pattern check or any setter is caught below and
            // turned into a FatalError exit, so a setter may signal failure by throwing.
            try
            {
                // The checks above already read commandOption, so this test guards only the code
                // inside the try.
                if (commandOption != null)
                {
                    // removing silent & outputlog from the input collection
                    commandOption = commandOption.Where(x => x.Key.Substring(1).ToLower() != "silent".ToLower()
                    && x.Key.Substring(1).ToLower() != "outputlog".ToLower()).ToDictionary(y => y.Key, y => y.Value);

                    // One UpdateConfigureSettings instance serves every option of this command, so
                    // setters called for earlier keys and later keys share it.
                    var updateConfigureSettings = new UpdateConfigureSettings();

                    // Options are applied one at a time in the order the rebuilt dictionary
                    // enumerates its keys. Dictionary does not document that order, so a command
                    // mixing -restoreDefaults or -importSettings with other options depends on it.
                    // The loop never changes commandOption, so enumeration is not disturbed.
                    foreach (var cmd in commandOption.Keys)
                    {
                        // These tests look at the whole dictionary, not at the current key, so
                        // they give the same result on every pass of the loop.
                        if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("securebiospassword"))
                            || commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("secureproxypassword"))
                            || commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("securepassword")))
                        {
                            // These switches express NULL is being set and may be validated as such
                            // to supply the same level of Tolerance for NULL-valued switches as for their
                            // 'hard-coded' counterparts and to stabilize the validity of their behavior
                            // regardless of the way in which they are supplied in expressions it is neccessary
                            // to invert the approach to setting the secureString value here
                            secureValue = Program.SecurePasswordValue;
                        }

                        // When -secureEncryptionKey is present, its secure value is used and
                        // optionValue is not taken from the current option. Otherwise
                        // optionValue is the current option's value.
                        if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("secureencryptionkey")))
                        {
                            // This assignment comes after the password one, so when a secure
                            // password option and -secureEncryptionKey appear together,
                            // secureValue holds the encryption key for every option. Since
                            // optionValue is then never assigned, it stays string.Empty for every
                            // option in the command.
                            secureValue = Program.SecureEncryptionKeyValue;
                        }
                        else
                        {
                            optionValue = commandOption[cmd];
                        }

                        // keyName keeps the original case; the pattern lookup uses its invariant
                        // lower case and the switch its current-culture lower case.
                        string keyName = cmd.Substring(1);

                        // An option reaches the switch only if it matches the pattern Arguments
                        // returns for its name; otherwise the else branch below reports it and
                        // exits with the invalid options code.
                        string optPattern = Arguments.GetOptRegexPattern(keyName.ToLowerInvariant());
                        if (Arguments.IsValidMatch(cmd, optPattern))
                        {
                            // CPR2.0 : Settings Command
                            switch (keyName.ToLower())
                            {
                                // Each case calls one setter on the shared instance, logs, and
                                // uses continue to move to the next key. The log messages show cmd
                                // with its prefix and the raw optionValue, not what the setter
                                // stored.
                                case "advanceddriverrestore":
                                    updateConfigureSettings.SetAdvancedDriverRestoreValues(optionValue, keyName);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "scheduleaction":
                                    updateConfigureSettings.SetScheduleAction(keyName, optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "scheduledaily":
                                    updateConfigureSettings.SetScheduleDaily(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "schedulemonthly":
                                    // Monthly values are split on commas before the setter sees
                                    // them; no trimming is done, so spaces after a comma stay in
                                    // the item.
                                    updateConfigureSettings.SetScheduleMonthly(optionValue.Split(new char[] { ',' }));
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "scheduleweekly":
                                    // Example: 'monday,friday' becomes two items, while 'monday,
                                    // friday' gives ' friday' with a leading space.
                                    updateConfigureSettings.SetScheduleWeekly(optionValue.Split(new char[] { ',' }));
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "scheduleauto":
                                    // Auto and manual schedules take no value, so the log omits
                                    // optionValue.
                                    updateConfigureSettings.SetScheduleAuto();
                                    CliLog.LogInfo(string.Format("'{0}' setting updated.", cmd));
                                    continue;
                                case "schedulemanual":
                                    updateConfigureSettings.SetScheduleManual();
                                    CliLog.LogInfo(string.Format("'{0}' setting updated.", cmd));
                                    continue;
                                case "locksettings":
                                    // The whole value is handed to the setter unsplit, though the
                                    // log calls it values.
                                    updateConfigureSettings.EnableDisableLock(optionValue, keyName);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with values '{1}'.", cmd, optionValue));
                                    continue;
                                case "customproxy":
                                    // The custom proxy flag is also split on commas, so the setter
                                    // receives an array even for a single word.
                                    updateConfigureSettings.SetCustomProxyFlagValue(optionValue.Split(new char[] { ',' }));
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "proxyhost":
                                    // An empty or whitespace value is still passed to the setter,
                                    // and the log reports it as a clear rather than an update.
                                    updateConfigureSettings.SetCustomProxyHostValue(optionValue);

                                    if (!string.IsNullOrWhiteSpace(optionValue))
                                    {
                                        CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    }
                                    else
                                    {
                                        CliLog.LogInfo(string.Format("Cleared the value for '{0}'.", cmd));
                                    }

                                    continue;
                                case "proxyport":
                                    // Splitting an empty value gives an array with one empty
                                    // string, not an empty array, so the setter receives that when
                                    // the port is cleared.
                                    updateConfigureSettings.SetProxyPortValue(optionValue.Split(new char[] { ',' }));

                                    if (!string.IsNullOrWhiteSpace(optionValue))
                                    {
                                        CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    }
                                    else
                                    {
                                        CliLog.LogInfo(string.Format("Cleared the value for '{0}'.", cmd));
                                    }

                                    continue;
                                case "proxyusername":
                                    // The user name is logged in plain text when set.
                                    updateConfigureSettings.SetProxyUserName(optionValue);

                                    if (!string.IsNullOrWhiteSpace(optionValue))
                                    {
                                        CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    }
                                    else
                                    {
                                        CliLog.LogInfo(string.Format("Cleared the value for '{0}'", cmd));
                                    }

                                    continue;
                                case "proxypassword":
                                    // The password itself is never logged, only whether it was set
                                    // or cleared; a blank console line precedes the message in
                                    // both branches.
                                    updateConfigureSettings.SetProxyPassword(optionValue);

                                    if (!string.IsNullOrWhiteSpace(optionValue))
                                    {
                                        Console.WriteLine();
                                        CliLog.LogInfo(string.Format("'{0}' setting updated.", cmd));
                                    }
                                    else
                                    {
                                        Console.WriteLine();
                                        CliLog.LogInfo(string.Format("Cleared the value for '{0}'.", cmd));
                                    }

                                    continue;
                                case "secureproxypassword":
                                    // Its Length decides between the updated and cleared messages,
                                    // so a zero-length secure value is reported as a clear.
                                    updateConfigureSettings.SetSecureProxyPassword(secureValue);
                                    if (secureValue.Length != 0)
                                    {
                                        Console.WriteLine();
                                        CliLog.LogInfo(string.Format("'{0}' setting updated.", cmd));
                                    }
                                    else
                                    {
                                        Console.WriteLine();
                                        CliLog.LogInfo(string.Format("Cleared the value for '{0}'.", cmd));
                                    }

                                    continue;
                                case "biospassword":
                                    // The plain BIOS password follows the proxy password pattern:
                                    // the value goes to the setter and only set or cleared is
                                    // logged.
                                    updateConfigureSettings.SetBiosCredential(optionValue);

                                    if (!string.IsNullOrWhiteSpace(optionValue))
                                    {
                                        Console.WriteLine();
                                        CliLog.LogInfo(string.Format("'{0}' setting updated.", cmd));
                                    }
                                    else
                                    {
                                        Console.WriteLine();
                                        CliLog.LogInfo(string.Format("Cleared the value for '{0}'.", cmd));
                                    }

                                    continue;
                                case "securebiospassword":
                                    // Uses secureValue, which holds the encryption key instead of
                                    // the password when -secureEncryptionKey is also in the
                                    // command.
                                    updateConfigureSettings.SetBiosCredentialForSecureCommands(secureValue);
                                    if (secureValue.Length != 0)
                                    {
                                        Console.WriteLine();
                                        CliLog.LogInfo(string.Format("'{0}' setting updated.", cmd));
                                    }
                                    else
                                    {
                                        Console.WriteLine();
                                        CliLog.LogInfo(string.Format("Cleared the value for '{0}'.", cmd));
                                    }

                                    continue;
                                case "cataloglocation":
                                    // Split on ';' as in the XML check above, which has already
                                    // rejected .xml entries when XML catalogs are not allowed.
                                    updateConfigureSettings.SetSourceLocation(optionValue.Split(new char[] { ';' }), cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "driverlibrarylocation":
                                    // cmd, with its prefix, is passed along with the value, as for
                                    // the other setters that take a second argument.
                                    updateConfigureSettings.SetAdvancedDriverRestoreLocation(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "exportsettings":
                                    // Example: optionValue 'C:\Export' logs
                                    // 'C:\Export\TorritixCommandUpdateSettings.xml'. The logged
                                    // path is built here, not taken from ExportSettings.
                                    updateConfigureSettings.ExportSettings(optionValue);
                                    // The export target is a folder. The file name inside it is
                                    // always TorritixCommandUpdateSettings.xml.
                                    CliLog.LogInfo(string.Format("Successfully exported settings to '{0}'.", Path.Combine(optionValue, "TorritixCommandUpdateSettings.xml")));
                                    continue;
                                case "importsettings":
                                    // The log only echoes the given path.
                                    updateConfigureSettings.ImportSettings(optionValue);
                                    CliLog.LogInfo(string.Format("Successfully imported settings from '{0}'.", optionValue));
                                    continue;
                                case "outputlog":

                                    // Ignore since this is already handled
                                    continue;
                                case "downloadlocation":
                                    // Unlike most cases, this log message does not quote the
                                    // value.
                                    updateConfigureSettings.ConfigureDownloadLocation(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value {1}", cmd, optionValue));
                                    continue;
                                case "updatetype":
                                    // Update type, severity and device category each take a comma
                                    // list; e.g. 'bios,driver' becomes two strings.
                                    updateConfigureSettings.AssignUpdateTypeValues(optionValue.Split(new char[] { ',' }));
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "updateseverity":
                                    updateConfigureSettings.AssignRecommendedLevelValues(optionValue.Split(new char[] { ',' }));
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "updatedevicecategory":
                                    updateConfigureSettings.AssignDeviceCategoryValues(optionValue.Split(new char[] { ',' }));
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "proxyauthentication":
                                    // The value goes to the setter as one string.
                                    updateConfigureSettings.SetProxyAuthenticationValue(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "restoredefaults":
                                    // The option's value is ignored; only the presence of the key
                                    // matters.
                                    updateConfigureSettings.RestoreDefaultSettings();
                                    CliLog.LogInfo(string.Format("Restored settings to program defaults."));
                                    continue;
                                case "autosuspendbitlocker":
                                    updateConfigureSettings.SetAutoSuspendBitLockerValue(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "defaultsourcelocation":
                                    updateConfigureSettings.SetDefaultSourceLocation(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "updatesnotification":
                                    updateConfigureSettings.EnableDisableNotification(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "systemrestartdeferral":
                                    // For 'enable', the check above has already required the
                                    // interval and count options; this case sets only the switch,
                                    // and the companions are applied under their own cases.
                                    updateConfigureSettings.EnableDisableRestartDeferral(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "deferralrestartinterval":
                                    // Interval and count values are passed as raw strings; any
                                    // numeric parsing is left to the setters.
                                    updateConfigureSettings.SetDeferralRestartInterval(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "deferralrestartcount":
                                    updateConfigureSettings.SetDeferralRestartCount(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "installationdeferral":
                                    // Same split as restart deferral: the switch here, the install
                                    // interval and count under their own cases.
                                    updateConfigureSettings.EnableDisableAdvanceDeferUpdates(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "deferralinstallinterval":
                                    updateConfigureSettings.SetDeferralInstallInterval(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "deferralinstallcount":
                                    updateConfigureSettings.SetDeferralInstallCount(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "maxretry":
                                    updateConfigureSettings.SetMaximumRetryAttempts(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "allowxml":
                                    // This stores -allowXml in the settings; the catalog check
                                    // above only used its value locally.
                                    updateConfigureSettings.EnableCatalogXML(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "proxyfallbacktodirectconnection":
                                    updateConfigureSettings.SetProxyFallbackToDirectConnectionValue(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "delaydays":
                                    // The value is passed unparsed, as for the other numeric
                                    // options.
                                    updateConfigureSettings.SetExcludeUpdatesFromLastNDays(optionValue);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "forcerestart":
                                    // TryGetValue uses the current key, which is always present,
                                    // so it reads the raw value even when -secureEncryptionKey has
                                    // left optionValue empty. Only 'enable', in any case, is tied
                                    // to the mode; any other value goes straight to the setter.
                                    if (commandOption.TryGetValue(cmd, out string value) && string.Equals(value, "enable", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // The mode is read from Settings when this key is reached,
                                        // so whether a -scheduleAction earlier in the same command
                                        // counts depends on enumeration order and on what
                                        // SetScheduleAction changes.
                                        if (Settings.Schedule.AutomationMode != AutomationModes.DownloadInstallAndNotify)
                                        {
                                            CliLog.LogInfo(string.Format("The option '{0}' can be enabled only when Automation Mode is DownloadInstallAndNotify.", cmd));
                                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                                            // continue skips the setter and its log if
                                            // Program.Exit returns.
                                            continue;
                                        }
                                    }

                                    updateConfigureSettings.EnableForceRestart(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                case "ringdeployment":

                                    // The value and cmd go to the setter unchanged.
                                    updateConfigureSettings.EnableRingDeployment(optionValue, cmd);
                                    CliLog.LogInfo(string.Format("'{0}' setting updated with value '{1}'.", cmd, optionValue));
                                    continue;
                                default:
                                    {
                                        // Reached when a name passes its pattern check but has no
                                        // case here; break leaves the switch and the loop goes on
                                        // to the next key.
                                        CliLog.LogInfo(string.Format("Invalid option provided: '{0}'.", cmd), true, true);
                                        Program.Exit(ReturnCodes.ParseInvalidOptionsError);

                                        break;
                                    }
                            }
                        }
                        else
                        {
                            CliLog.LogInfo(string.Format("Invalid option provided: '{0}'.", cmd), true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                    }

                    // Local time formatted with the current culture, stored as a string on
                    // Settings.General so it is saved with the other changes.
                    string settingsModifiedTime = DateTime.Now.ToString();
                    Settings.General.SettingsModifiedTime = settingsModifiedTime;
                    // Saving happens once, after the loop. An exception in any setter jumps to the
                    // catch and skips both the timestamp and the save.
                    CliLog.LogInfo("Settings were modified at " + settingsModifiedTime);

                    // Persist General Settings
                    Settings.PersistDirtyViewItems();
                }
                else
                {
                    // Reached only for a null dictionary; the blank line separates the message
                    // from earlier console output.
                    Console.WriteLine();
                    CliLog.LogInfo("Command line options are missing or invalid.", true, true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                }
            }
            catch (Exception exception)
            {
                // The message and the exception go to the debug log; the user sees only a generic
                // message and the FatalError return code.
                CliLog.LogDebug(exception.Message, exception);
                CliLog.LogInfo("An error occurred while executing the provided CLI command.", true, true);
                Program.Exit(ReturnCodes.FatalError);
            }
        }

        /// <summary>
        /// Get type value
        /// </summary>
        /// <param name="optionType">option type value</param>
        /// <returns></returns>
        private Type GetTypeValue(string optionType)
        {
            // Stays null unless a known model name matches below.
            Type settingsModelType = null;

            // The parse is case-sensitive, and on failure it leaves Unknown (0). Numbers parse as
            // well: '3' gives BiosSettings and maps to Settings.General, while '99' parses to an
            // undefined value, falls to default and returns null.
            Enum.TryParse(optionType, out SettingsModels settingsModel);

            switch (settingsModel)
            {
                // Several models share one type: the three proxy models map to CustomProxySettings
                // nested in Settings.General, and six general models map to Settings.General.
                case SettingsModels.ProxySettings:
                case SettingsModels.ProxyPassword:
                case SettingsModels.ProxyUserName:
                    settingsModelType = typeof(Settings.General.CustomProxySettings);
                    break;

                case SettingsModels.AdvancedDriverRestoreSettings:
                    settingsModelType = typeof(Settings.AdvancedDriverRestore);
                    break;

                case SettingsModels.UserConsent:
                case SettingsModels.BiosSettings:
                case SettingsModels.SourceLocationSettings:
                case SettingsModels.DownloadLocationSettings:
                case SettingsModels.BiosEncryptionKey:
                case SettingsModels.SuspendBitLocker:
                    settingsModelType = typeof(Settings.General);
                    break;

                case SettingsModels.UpdateFilter:
                    settingsModelType = typeof(Settings.UpdateFilter);
                    break;

                case SettingsModels.Schedule:
                    settingsModelType = typeof(Settings.Schedule);
                    break;

                // Unknown and any undefined value both return null, so a caller has to handle a
                // null type.
                case SettingsModels.Unknown:
                    settingsModelType = null;
                    break;

                default:
                    settingsModelType = null;
                    break;
            }

            return settingsModelType;
        }

        /// <summary>
        /// This method help to validate options
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="options">options to check for validity</param>
        /// <returns></returns>
        public bool ValidateOptions<T>(string[] options)
             where T : struct
        {
            // T must be an enum type; Enum.TryParse throws ArgumentException for any other struct.
            // val only receives each parse result, so the method reports whether every entry
            // parsed, not which members they named.
            T val = new T();

            // An empty array skips the loop and returns true.
            foreach (string option in options)
            {
                if (!string.IsNullOrWhiteSpace(option))
                {
                    // Each entry is rewritten with its first letter upper-case and the rest
                    // lower-case, then parsed case-sensitively. Example: 'dAILY' becomes 'Daily'
                    // and parses if T has a member Daily, but 'downloadandnotify' becomes
                    // 'Downloadandnotify' and fails against a member named DownloadAndNotify. The
                    // first bad entry ends the check.
                    if (!Enum.TryParse(char.ToUpper(option[0]) + option.Substring(1).ToLower(), out val)) // To ignore case sensitive issues
                    {
                        return false;
                    }
                }
                else
                {
                    // An empty or whitespace entry fails the whole list, e.g. the middle item of
                    // 'a,,b' after splitting on commas.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This method help to validate options
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="options">option to check for validity</param>
        /// <returns></returns>
        public bool ValidateOptions<T>(string options)
             where T : struct
        {
            T value = default(T);
            // Unlike the array overload, this one ignores case entirely, so 'downloadandnotify'
            // matches DownloadAndNotify. A null or empty string returns false, and a numeric
            // string returns true even when no member has that value.
            return Enum.TryParse(options, true, out value);
        }

        public bool AreAllInstallOptionsPresent(Dictionary<string, string> commandOption)
        {
            // Both companions must be present, with any letter case; their values are not
            // examined. Example: -deferralInstallInterval alone returns false. Every key needs its
            // prefix, since Substring(1) on an empty key throws.
            return commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("deferralinstallinterval")) && commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("deferralinstallcount"));
        }

        public bool AreAllRestartOptionsPresent(Dictionary<string, string> commandOption)
        {
            // Same rule for restart deferral: both -deferralRestartInterval and
            // -deferralRestartCount must be present, regardless of their values.
            return commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("deferralrestartinterval")) && commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("deferralrestartcount"));
        }
    }
}
