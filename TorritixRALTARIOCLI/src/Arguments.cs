/*
 * The CLI's own command-line parser. It splits the arguments into commands ("/name") and their
 * options ("-name" or "-name=value", split at the first '='), keeps the spelling of the help text
 * for both, and rejects what the help text does not allow: the message goes through CliLog and the
 * process ends in Program.Exit with the return code of the case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Torritix.RALTARIO.CLI.Configuration;
using Torritix.RALTARIO.CLI.Log;

namespace Torritix.RALTARIO.CLI
{
    /// <summary>
    /// Parses and checks the arguments of the CLI.
    /// </summary>
    public static class Arguments
    {
        #region Constants
        public const string CatalogLocation = "catalogLocation";
        public const string Reboot = "reboot";
        public const string Report = "report";
        public const string AutoSuspendBitLocker = "autoSuspendBitLocker";
        public const string EncryptionKey = "encryptionKey";
        public const string SecureEncryptionKey = "secureEncryptionKey";
        public const string EncryptedPassword = "encryptedPassword";
        public const string SecureEncryptedPassword = "secureEncryptedPassword";
        public const string EncryptedPasswordFile = "encryptedPasswordFile";
        public const string UpdateSeverity = "updateSeverity";
        public const string UpdateType = "updateType";
        public const string UpdateDeviceCategory = "updateDeviceCategory";
        public const string ForceUpdate = "forceUpdate";

        private const int HEADING_MAX_LENGTH = 80;
        private const int BODY_MAX_LENGTH = 750;
        private const string TIMESTAMP_FORMAT = "M/d/yyyy,HH:mm";
        #endregion

        #region Locals
        private static readonly string[] _HelpArguments = { "/help", "/?", "-help", "-?" };

        /// <summary>
        /// Options every command takes.
        /// </summary>
        private static readonly string[] _CommonOptions = { "-silent", "-outputLog" };

        /// <summary>
        /// The commands and the options each takes, as the help text spells them.
        /// </summary>
        private static readonly Dictionary<string, string[]> _CommandOptions = new Dictionary<string, string[]>
        {
            { "/scan", new[] { "-catalogLocation", "-defaultSourceLocation", "-updateSeverity", "-updateType", "-updateDeviceCategory", "-report" } },
            { "/applyUpdates", new[] { "-catalogLocation", "-defaultSourceLocation", "-updateSeverity", "-updateType", "-updateDeviceCategory", "-reboot", "-autoSuspendBitLocker", "-encryptionKey", "-secureEncryptionKey", "-encryptedPassword", "-secureEncryptedPassword", "-encryptedPasswordFile", "-forceUpdate" } },
            { "/driverInstall", new[] { "-driverLibraryLocation", "-reboot" } },
            { "/configure", new[] { "-importSettings", "-exportSettings", "-lockSettings", "-biosPassword", "-secureBiosPassword", "-advancedDriverRestore", "-driverLibraryLocation", "-catalogLocation", "-defaultSourceLocation", "-allowXML", "-updatesNotification", "-downloadLocation", "-updateSeverity", "-updateType", "-updateDeviceCategory", "-customProxy", "-proxyAuthentication", "-proxyHost", "-proxyPort", "-proxyFallbackToDirectConnection", "-proxyUsername", "-proxyPassword", "-secureProxyPassword", "-scheduleAction", "-scheduleDaily", "-scheduleWeekly", "-scheduleMonthly", "-scheduleManual", "-scheduleAuto", "-systemRestartDeferral", "-deferralRestartInterval", "-deferralRestartCount", "-installationDeferral", "-deferralInstallInterval", "-deferralInstallCount", "-restoreDefaults", "-autoSuspendBitLocker", "-maxRetry", "-delayDays", "-forceRestart", "-ringdeployment" } },
            { "/generateEncryptedPassword", new[] { "-encryptionKey", "-secureEncryptionKey", "-password", "-securePassword", "-outputPath" } },
            { "/customnotification", new[] { "-heading", "-body", "-timestamp" } },
            { "/version", new string[0] }
        };

        /// <summary>
        /// Options that take no value; every other option needs one.
        /// </summary>
        private static readonly string[] _FlagOptions = { "-silent", "-scheduleManual", "-scheduleAuto", "-restoreDefaults", "-secureBiosPassword", "-secureProxyPassword", "-securePassword", "-secureEncryptionKey", "-secureEncryptedPassword" };

        /// <summary>
        /// At most one of these may be given.
        /// </summary>
        private static readonly string[] _ScheduleOptions = { "-scheduleDaily", "-scheduleWeekly", "-scheduleMonthly", "-scheduleManual", "-scheduleAuto" };

        /// <summary>
        /// These may only be given with -silent and -outputLog.
        /// </summary>
        private static readonly string[] _StandaloneOptions = { "-importSettings", "-exportSettings", "-lockSettings" };
        #endregion

        /// <summary>
        /// The /configure options, dash-less and lower case, that may still be set while the
        /// settings come from an ADMX policy.
        /// </summary>
        public static readonly HashSet<string> NonConfigurableADMXOptions = new HashSet<string> { "silent", "outputlog", "exportsettings", "locksettings", "biospassword", "securebiospassword" };

        /// <summary>
        /// True when any argument asks for the help: /help, /?, -help or -?, in any case.
        /// </summary>
        public static bool IsHelpSpecified(string[] args)
        {
            return args.Any(x => _HelpArguments.Contains(x, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns one CommandInfo per command, in the order given, with its options in the order
        /// given. A value is the text after the first '='; an option without '=' has a null value.
        /// </summary>
        public static List<CommandInfo> ParseAndEvaluateCommands(string[] args)
        {
            List<CommandInfo> commands = new List<CommandInfo>();
            CommandInfo current = null;
            foreach (string arg in args)
            {
                if (arg.StartsWith("/"))
                {
                    string command = _CommandOptions.Keys.FirstOrDefault(x => x.Equals(arg, StringComparison.OrdinalIgnoreCase));
                    if (command == null)
                    {
                        Program.DisplayHelp();
                        Reject(string.Format("Invalid command provided: '{0}'.", arg), ReturnCodes.ParseInvalidCommandsProvidedError);
                    }
                    if (commands.Any(x => x.Command == command))
                    {
                        Reject(string.Format("Duplicate command provided: '{0}'.", arg), ReturnCodes.ParseInvalidDuplicateCommandError);
                    }
                    current = new CommandInfo { Command = command, CommandOption = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
                    commands.Add(current);
                }
                else if (arg.StartsWith("-") && current != null)
                {
                    int separator = arg.IndexOf('=');
                    string name = separator < 0 ? arg : arg.Substring(0, separator);
                    string option = _CommandOptions[current.Command].Concat(_CommonOptions).FirstOrDefault(x => x.Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (option == null)
                    {
                        Reject(string.Format("Invalid option provided: '{0}'.", name), ReturnCodes.ParseInvalidOptionsError);
                    }
                    if (current.CommandOption.ContainsKey(option))
                    {
                        Reject(string.Format("Duplicate option provided: '{0}'.", name), ReturnCodes.ParseInvalidDuplicateOptionError);
                    }
                    current.CommandOption.Add(option, separator < 0 ? null : arg.Substring(separator + 1));
                }
                else
                {
                    Reject(string.Format("Invalid command syntax provided: '{0}'.", arg), ReturnCodes.ParseInvalidCommandSyntaxError);
                }
            }
            commands.ForEach(EvaluateOptions);
            return commands;
        }

        /// <summary>
        /// True when the whole input matches the pattern, ignoring case; false for null.
        /// </summary>
        public static bool IsValidMatch(string input, string pattern)
        {
            return input != null && pattern != null && Regex.IsMatch(input, "^(?:" + pattern + ")$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The pattern that the option key (with its '-') of the given dash-less name matches.
        /// </summary>
        public static string GetOptRegexPattern(string option)
        {
            return "-" + Regex.Escape(option);
        }

        #region Private Helpers
        /// <summary>
        /// Checks the options of one command: the presence of a value, the value itself, and the
        /// options that may not be combined.
        /// </summary>
        private static void EvaluateOptions(CommandInfo command)
        {
            UpdateConfigureSettings configureSettings = new UpdateConfigureSettings();
            foreach (KeyValuePair<string, string> option in command.CommandOption)
            {
                if (_FlagOptions.Contains(option.Key) != (option.Value == null))
                {
                    Reject(string.Format("Invalid option syntax provided: '{0}'.", option.Key), ReturnCodes.ParseInvalidOptionSyntaxError);
                }
                if ((option.Key == "-heading" && option.Value.Length > HEADING_MAX_LENGTH) || (option.Key == "-body" && option.Value.Length > BODY_MAX_LENGTH))
                {
                    Reject(string.Format("The value provided for option '{0}' is too long.", option.Key), ReturnCodes.ParseExcessToastCharacterLengthError);
                }
                if (option.Value != null && !IsValidValue(option.Key, option.Value, configureSettings))
                {
                    Reject(string.Format("{0}: '{1}'.", ConfigureSettings.INVALID_OPTION_VALUES, option.Key), ReturnCodes.ParseInvalidOptionDataError);
                }
            }
            if (command.CommandOption.Keys.Count(x => _ScheduleOptions.Contains(x)) > 1
                || (command.CommandOption.Keys.Any(x => _StandaloneOptions.Contains(x)) && command.CommandOption.Keys.Count(x => !_CommonOptions.Contains(x)) > 1))
            {
                Reject("Invalid combination of options provided.", ReturnCodes.ParseInvalidOptionCombinationError);
            }
        }

        /// <summary>
        /// Checks an option's value against what the help text expects of it.
        /// </summary>
        private static bool IsValidValue(string option, string value, UpdateConfigureSettings configureSettings)
        {
            switch (option)
            {
                case "-reboot":
                case "-forceUpdate":
                case "-defaultSourceLocation":
                case "-autoSuspendBitLocker":
                case "-advancedDriverRestore":
                case "-lockSettings":
                case "-customProxy":
                case "-proxyAuthentication":
                case "-proxyFallbackToDirectConnection":
                case "-allowXML":
                case "-updatesNotification":
                case "-systemRestartDeferral":
                case "-installationDeferral":
                case "-forceRestart":
                case "-ringdeployment":
                    return IsValidMatch(value, UpdateConfigureSettings.ENABLE) || IsValidMatch(value, UpdateConfigureSettings.DISABLE);
                case "-updateSeverity":
                case "-updateType":
                case "-updateDeviceCategory":
                    return configureSettings.VerifyUpdateFilterOptions(option.Substring(1), value);
                case "-scheduleAction":
                    return configureSettings.ConfigureSettings.ValidateOptions<UpdateConfigureSettings.ScheduleActions>(value);
                case "-deferralRestartInterval":
                case "-deferralInstallInterval":
                    return IsInRange(value, 1, UpdateConfigureSettings.DEFERRALINTERVALLIMIT);
                case "-deferralRestartCount":
                case "-deferralInstallCount":
                    return IsInRange(value, 1, UpdateConfigureSettings.DEFERRALCOUNTLIMIT);
                case "-maxRetry":
                    return IsInRange(value, 1, 3);
                case "-delayDays":
                    return IsInRange(value, 0, 45);
                case "-proxyPort":
                    return value.Length == 0 || IsInRange(value, 1, 65535);
                case "-proxyHost":
                    return value.Length <= UpdateConfigureSettings.VALIDSERVERNAMELENGTH && value.Split('.').All(x => x.Length <= UpdateConfigureSettings.SERVERNAMELABELMAXLENGTH);
                case "-catalogLocation":
                    return !configureSettings.VerifyUniqueSourceLocationPaths(value.Split(';'));
                case "-report":
                    return Directory.Exists(value);
                case "-timestamp":
                    DateTime timestamp;
                    return DateTime.TryParseExact(value, TIMESTAMP_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out timestamp) && timestamp > DateTime.Now;
                default:
                    return true;
            }
        }

        /// <summary>
        /// True when the value is a whole number from min to max.
        /// </summary>
        private static bool IsInRange(string value, int min, int max)
        {
            int number;
            return int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out number) && number >= min && number <= max;
        }

        /// <summary>
        /// Shows the message, even with -silent, and ends the process with the code.
        /// </summary>
        private static void Reject(string message, ReturnCodes code)
        {
            CliLog.LogInfo(message, true, true);
            Program.Exit(code);
        }
        #endregion
    }
}
