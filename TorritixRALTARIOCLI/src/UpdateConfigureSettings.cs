/*
 * Turns command-line option values into changes on the shared Settings object, and on the RALTARIOCfg
 * lock flag for the settings lock. Each value is checked first. On most bad input the code logs a
 * message and calls Program.Exit with a return code; some enable/disable setters only log. Text
 * that names an enum value is matched against the member names of the nested enums, so those names
 * are the words a user types. Schedule setters choose a mode and then fill in day, week and time.
 * Filter setters rewrite every flag in a group at once, path setters store the normalized output
 * of FilePathUtility validators, and export and import move the whole Settings object to or from
 * one XML file.
 */
using Torritix.App.Core.Configuration;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.Utility;
using Torritix.Obviria.Update;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.Obviria.UserSettings.Configuration.Security;
using Torritix.Obviria.UserSettings.Configuration.Utilities;
using Torritix.RALTARIO.CLI.Configuration;
using Torritix.RALTARIO.CLI.Log;
using Torritix.RALTARIO.CLI.Utility;
using System;
using System.Linq;
using System.IO;
using Torritix.Obviria.ServiceShell.Configuration;
using System.Security;
using static Torritix.Obviria.UserSettings.Configuration.Constants;

namespace Torritix.RALTARIO.CLI
{
    /// <summary>
    /// This class defines the Logic for Configure CLI
    /// </summary>
    public class UpdateConfigureSettings
    {
        /// <summary>
        /// Property defining the ApplicationInfo.
        /// </summary>
        public static ApplicationInfo ApplicationInfo
        {
            get
            {
                // A new lookup runs on every read, because this class does not cache the value.
                return ClientApplicationInfo.GetRALTARIOAppInfo();
            }
        }

        /// <summary>
        /// These are setting-group names and fixed file extensions. The extension constants are
        /// passed to the FilePathUtility validators below to limit which files a path may point to.
        /// </summary>
        public const string UPDATEFILTER = "UpdateFilter";
        public const string PROXYSETTINGS = "ProxySettings";
        public const string PROXYPASSWORD = "ProxyPassword";
        public const string SCHEDULE = "Schedule";
        public const string DOWNLOADLOCATIONSETTINGS = "DownloadLocationSettings";
        public const string USERPROFILE = "USERPROFILE";
        public const string SOURCELOCATIONSETTINGS = "SourceLocationSettings";
        public const string ADVANCEDDRIVERRESTORESETTINGS = "AdvancedDriverRestoreSettings";
        public const string CABEXTENSION = ".cab";
        public const string XMLEXTENSION = ".xml";
        public const string DUPEXTENSION = ".exe";
        public const string TEXTEXTENSION = ".txt";
        public const string BIOSPASSWORD = "BiosSettings";
        public const string SUSPENDBITLOCKER = "SuspendBitLocker";
        /// <summary>
        /// This holds the same text as ADVANCEDDRIVERRESTORESETTINGS, so both constants name the
        /// same setting group.
        /// </summary>
        public const string ADVANCEDDRIVERRESTORE = "AdvancedDriverRestoreSettings";
        public const string PROXYUSERNAME = "ProxyUserName";
        public const int VALIDSERVERNAMELENGTH = 253;
        public const int SERVERNAMELABELMAXLENGTH = 63;
        /// <summary>
        /// Every enable/disable setter below compares user input to these words, ignoring case, so
        /// "ENABLE", "Enable" and "enable" all match.
        /// </summary>
        public const string ENABLE = "enable";
        public const string DISABLE = "disable";
        public const int DEFERRALCOUNTLIMIT = 9;
        public const int DEFERRALINTERVALLIMIT = 99;
        public const string BIOSENCRYPTIONKEY = "BiosEncryptionKey";
        /// <summary>
        /// This is the fixed name of the export file. ExportSettings appends it to the folder the
        /// user gives, and the overwrite warning in ExportSettings repeats the same name in its
        /// text.
        /// </summary>
        public const string EXPORTFILENAME = "TorritixCommandUpdateSettings.xml";

        /// <summary>
        /// Provides the Configuration settings applied to client
        /// </summary>
        public Configuration.ConfigureSettings ConfigureSettings { get; private set; }

        #region  Enum
        /// <summary>
        /// Enum definition for UpdateFilter option
        /// </summary>
        [Flags]
        public enum UpdateFilter
        {
            /// <summary>
            /// Only the member names of this enum are used. VerifyUpdateFilterOptions compares the
            /// option type to them, ignoring case, so renaming a member changes which option name
            /// is accepted.
            /// </summary>
            Unknown = 0,
            UpdateDeviceCategory = 1,
            UpdateSeverity = 2,
            UpdateType = 4
        }

        /// <summary>
        /// Enum definition for Schedule Actions
        /// </summary>
        public enum ScheduleActions
        {
            /// <summary>
            /// The values start at 1. SetScheduleAction matches these names ignoring case and maps
            /// each one to an AutomationModes value in its switch.
            /// </summary>
            NotifyAvailableUpdates = 1,
            DownloadAndNotify = 2,
            DownloadInstallAndNotify = 3
        }

        /// <summary>
        /// Enum definition for Deferral Schedule Action
        /// </summary>
        public enum ScheduleDeferUpdateActions
        {
            /// <summary>
            /// Each value equals its hour count, so FourHours is 4 and EightHours is 8. Never is 0.
            /// </summary>
            Never = 0,
            OneHour = 1,
            FourHours = 4,
            EightHours = 8
        }

        /// <summary>
        /// Enum definition for Update Types
        /// </summary>
        [Flags]
        public enum UpdateTypes
        {
            /// <summary>
            /// The names are also the words accepted for the update-type filter.
            /// AssignUpdateTypeValues matches each name, ignoring case, against the user's list.
            /// Unknown has no setting of its own and is skipped in that switch.
            /// </summary>
            Unknown = 0,
            Bios = 1,
            Firmware = 2,
            Driver = 4,
            Application = 8,
            Others = 16,
            Utility = 32
        }
        /// <summary>
        /// Enum definition for Device Categories
        /// </summary>
        [Flags]
        public enum DeviceCategory
        {
            /// <summary>
            /// The names are the words accepted for the device-category filter.
            /// AssignDeviceCategoryValues writes one selection flag per member except Unknown.
            /// </summary>
            Unknown = 0,
            Audio = 1,
            Video = 2,
            Network = 4,
            Storage = 8,
            Input = 16,
            Chipset = 32,
            Others = 64
        }

        /// <summary>
        /// Enum definition for Recommended levels
        /// </summary>
        [Flags]
        public enum Severity
        {
            /// <summary>
            /// The names are the words accepted for the severity filter.
            /// AssignRecommendedLevelValues writes one selection flag per member except Unknown.
            /// </summary>
            Unknown = 0,
            Critical = 1,
            Recommended = 2,
            Optional = 4,
            Security = 8
        }

        /// <summary>
        /// AutoSuspendBitLocker option values
        /// </summary>
        public enum SuspendBitLockerValues
        {
            /// <summary>
            /// Before parsing, the setters change the user text to a first capital letter and lower
            /// case after it, so any casing of these two words matches its member by name.
            /// </summary>
            Enable,
            Disable
        }

        /// <summary>
        /// Advanced Driver Restore option values
        /// </summary>
        public enum AdvancedDriverRestoreTypes
        {
            Enable,
            Disable
        }

        /// <summary>
        /// Default Source Location option values
        /// </summary>
        public enum DefaultSourceLocation
        {
            Enable,
            Disable
        }

        /// <summary>
        /// Custom proxy option flag values
        /// </summary>
        public enum CustomProxyFlagValues
        {
            Enable,
            Disable
        }

        /// <summary>
        /// Custom Proxy Authentication flags
        /// </summary>
        public enum ProxyAuthenticationValues
        {
            Enable,
            Disable,
        }
        #endregion Enum


        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateConfigureSettings()
        {
            // One helper is created per instance and used only to validate. ValidateOptions checks
            // user text against the nested enums before any setting is written.
            ConfigureSettings = new Configuration.ConfigureSettings();
        }

        #region Schedule
        /// <summary>
        /// Sets the client on monthly schedule
        /// </summary>
        /// <param name="values">Monthly schedule with day, week and time</param>
        public void SetScheduleMonthly(string[] values)
        {
            // Select Monthly schedule
            Settings.Schedule.ScheduleMode = ScheduleModeOption.Monthly;

            // Two values mean a calendar day plus a time. Three values mean week of month, weekday
            // and time. Any other count is rejected. In every case ScheduleMode has already been
            // set to Monthly before these checks run.
            if (values.Length == 2)
            {
                // Calendar type of schedule: settings monthlyModeSchedule to zero - known schedule type for - ZeroBasedCalendar
                Settings.Schedule.MonthlyScheduleMode = MonthlyScheduleModes.ZeroBasedCalendar;
                int day;
                // The bound comes from MonthDay.ThirtyFirstDay. The parsed number is stored back
                // as text through day.ToString(), so an input of "07" is saved as "7".
                if (int.TryParse(values[0].Trim(), out day) && day >= 1 && Convert.ToInt32(values[0]) <= (int)MonthDay.ThirtyFirstDay)
                {
                    //Day of the month
                    Settings.Schedule.DayOfMonth = day.ToString();
                }
                else
                {
                    // Each bad part is logged in quotes, so the user sees which part failed, and
                    // the run exits with ParseInvalidOptionDataError.
                    CliLog.LogInfo("Invalid day option provided: '" + values[0] + "'.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }

                // The time must appear in ScheduleConfiguration.TimeOptions exactly as given, with
                // no trimming before the check. It is then split at ':' into hour and minute, so
                // an accepted "02:30" gives hour 2 and minute 30. The date part is today's date
                // and has no meaning. Seconds come from Other.NumericalZeroValue.
                if (ScheduleConfiguration.TimeOptions.Contains(values[1]))
                {
                    // Time
                    Settings.Schedule.Time = new DateTime(DateTime.Now.Year,
                    DateTime.Now.Month,
                    DateTime.Now.Day,
                    Convert.ToInt32(values[1].Split(':')[0].Trim()),
                    Convert.ToInt32(values[1].Split(':')[1].Trim()),
                    (int)Other.NumericalZeroValue);
                }
                else
                {
                    CliLog.LogInfo("Invalid time option provided: '" + values[1] + "'.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }
            else if (values.Length == 3)
            {
                // DayOfWeek type of schedule: settings monthlyModeSchedule to one - known schedule type for - DayOfWeek
                Settings.Schedule.MonthlyScheduleMode = MonthlyScheduleModes.DayOfWeek;

                //Week Number
                string weekOfMonth = FindWeekOfMonth(values[0]);
                // FindWeekOfMonth returns the input only when it is already a key of
                // weekNumberDict. The week must therefore be typed exactly as a key, and the
                // dictionary then supplies the value stored in WeekOfMonth.
                if (!string.IsNullOrEmpty(weekOfMonth))
                {
                    Settings.Schedule.WeekOfMonth = ScheduleConfiguration.weekNumberDict[weekOfMonth];
                }
                else
                {
                    CliLog.LogInfo("Invalid week option provided: '" + values[0] + "'.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }

                //Day of the week
                string dayOfWeek = FindDayOfWeek(values[1]);
                // FindDayOfWeek accepts either a weekDaysDict key or a day name matched against
                // the dictionary values. When this check passes, the indexer below always receives
                // a known key.
                if (!string.IsNullOrEmpty(dayOfWeek))
                {
                    Settings.Schedule.DayOfWeek = ScheduleConfiguration.weekDaysDict[dayOfWeek];
                }
                else
                {
                    CliLog.LogInfo("Invalid day option provided: '" + values[1] + "'.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }

                // The third value goes through the same TimeOptions check and the same hour and
                // minute split as the two-value form.
                if (ScheduleConfiguration.TimeOptions.Contains(values[2]))
                {
                    // Time
                    Settings.Schedule.Time = new DateTime(DateTime.Now.Year,
                    DateTime.Now.Month,
                    DateTime.Now.Day,
                    Convert.ToInt32(values[2].Split(':')[0].Trim()),
                    Convert.ToInt32(values[2].Split(':')[1].Trim()),
                    (int)Other.NumericalZeroValue);
                }
                else
                {
                    CliLog.LogInfo("Invalid time option provided: '" + values[2] + "'.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }
            else
            {
                // string.Join echoes all values back, so the input {"1","2","3","4"} is shown as
                // '1,2,3,4' in the message.
                CliLog.LogInfo("Invalid values provided for option ScheduleMonthly: '" + string.Join(",", values) + "'.", true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
        }

        /// <summary>
        /// Sets the client on weekly schedule
        /// </summary>
        /// <param name="values">Weekly schedule with day and time</param>
        public void SetScheduleWeekly(string[] values)
        {
            //Selecting weekly schedule
            Settings.Schedule.ScheduleMode = ScheduleModeOption.Weekly;

            // Weekly needs exactly a day and a time. ScheduleMode is set to Weekly before any
            // check, so it has already changed when an exit is reached for bad input.
            if (values.Length == 2)
            {
                //Day of the week
                string day = FindDayOfWeek(values[0]);
                if (!string.IsNullOrEmpty(day))
                {
                    Settings.Schedule.DayOfWeek = ScheduleConfiguration.weekDaysDict[day];
                }
                else
                {
                    CliLog.LogInfo("Invalid day option provided: '" + values[0] + "'.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }

                if (ScheduleConfiguration.TimeOptions.Contains(values[1]))
                {
                    // Time
                    Settings.Schedule.Time = new DateTime(DateTime.Now.Year,
                    DateTime.Now.Month,
                    DateTime.Now.Day,
                    Convert.ToInt32(values[1].Split(':')[0].Trim()),
                    Convert.ToInt32(values[1].Split(':')[1].Trim()),
                    (int)Other.NumericalZeroValue);
                }
                else
                {
                    CliLog.LogInfo("Invalid time option provided: '" + values[1] + "'.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option ScheduleWeekly: '" + string.Join(",", values) + "'.", true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
        }

        /// <summary>
        /// Sets the client on daily schedule
        /// </summary>
        /// <param name="values">Daily schedule with time </param>
        public void SetScheduleDaily(string values)
        {
            // Selecting daily schedule
            Settings.Schedule.ScheduleMode = ScheduleModeOption.Daily;

            // Daily takes a single time string. It uses the same TimeOptions check and hour and
            // minute split, so an accepted "23:00" gives hour 23 and minute 0 on today's date.
            if (ScheduleConfiguration.TimeOptions.Contains(values))
            {
                Settings.Schedule.Time = new DateTime(DateTime.Now.Year,
                DateTime.Now.Month,
                DateTime.Now.Day,
                Convert.ToInt32(values.Split(':')[0].Trim()),
                Convert.ToInt32(values.Split(':')[1].Trim()),
                (int)Other.NumericalZeroValue);
            }
            else
            {
                CliLog.LogInfo("Invalid time option provided: '" + values + "'.", true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
        }

        /// <summary>
        /// Returns the day of week value for the given input
        /// </summary>
        /// <param name="input">day of week keyword</param>
        /// <returns>day of the week</returns>
        private string FindDayOfWeek(string input)
        {
            // A direct key hit returns the text unchanged, compared as the dictionary compares its
            // keys.
            if (ScheduleConfiguration.weekDaysDict.ContainsKey(input))
            {
                return input;
            }
            else if (ConfigureSettings.ValidateOptions<DayOfWeek>(input))
            {
                // Otherwise the method returns the key whose value prints the same as the input,
                // ignoring case. If no entry matches, FirstOrDefault gives a default pair whose
                // Key is null, and callers treat null as an invalid day.
                return ScheduleConfiguration.weekDaysDict.FirstOrDefault(x => x.Value.ToString().Equals(input, StringComparison.OrdinalIgnoreCase)).Key;
            }
            // Null tells callers the day is unknown, and they then log and exit.
            return null;
        }

        /// <summary>
        /// Returns the corresponding week keyword for the given input
        /// </summary>
        /// <param name="input">Week of month</param>
        /// <returns>Week of month</returns>
        private string FindWeekOfMonth(string input)
        {
            // Only exact keys of weekNumberDict are accepted. Unlike FindDayOfWeek, there is no
            // second lookup by value.
            if (ScheduleConfiguration.weekNumberDict.ContainsKey(input))
            {
                return input;
            }
            return null;
        }

        /// <summary>
        /// Sets the client on Automatic schedule mode
        /// </summary>
        public void SetScheduleAuto()
        {
            // Startup mode changes only ScheduleMode. Day, week, time and automation mode keep
            // whatever values they already have.
            Settings.Schedule.ScheduleMode = ScheduleModeOption.Startup;
        }

        /// <summary>
        /// Sets the client on Manual schedule mode
        /// </summary>
        public void SetScheduleManual()
        {
            // Manual mode changes only ScheduleMode and leaves the other schedule fields as they
            // are.
            Settings.Schedule.ScheduleMode = ScheduleModeOption.Manual;
        }

        /// <summary>
        /// Sets the action to be taken after the update found
        /// <param name="option">ScheduleAction option</param>
        /// <param name="value">Action selected</param>
        /// </summary>
        public void SetScheduleAction(string option, string value)
        {
            // ValidateOptions screens the text first. Enum.Parse with ignoreCase set to true then
            // turns, for example, "downloadandnotify" into ScheduleActions.DownloadAndNotify.
            if (ConfigureSettings.ValidateOptions<ScheduleActions>(value))
            {
                var scheduleAction = (ScheduleActions)Enum.Parse(typeof(ScheduleActions), value, true);
                switch (scheduleAction)
                {
                    case ScheduleActions.NotifyAvailableUpdates:
                        Settings.Schedule.AutomationMode = AutomationModes.NotifyAvailableUpdates;
                        break;
                    case ScheduleActions.DownloadAndNotify:
                        Settings.Schedule.AutomationMode = AutomationModes.DownloadAndNotify;
                        break;
                    case ScheduleActions.DownloadInstallAndNotify:
                        // The third action is stored as AutomationModes.InstallUpdates. Because
                        // the two enums use different names here, the mapping is written out case
                        // by case rather than done by name.
                        Settings.Schedule.AutomationMode = AutomationModes.InstallUpdates;
                        break;
                    // This branch runs only for a parsed value outside the three declared members.
                    // It gives the same log message and exit as text that fails validation.
                    default:
                        CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
                        Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                        break;
                }
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
        }
        #endregion  Schedule

        #region UpdateFilter

        /// <summary>
        /// Verifies the selected Update Filter option type
        /// </summary>
        /// <param name="optionType">Upadte Filter option selected</param>
        /// <param name="values">Upadte Filter option type selected</param>
        /// <returns></returns>
        public bool VerifyUpdateFilterOptions(string optionType, string values)
        {
            // The result stays false unless one of the three option-type branches returns.
            bool validity = false;
            // Any space rejects the whole value, so "audio, video" fails while "audio,video" is
            // split into "audio" and "video". Null and whitespace-only values also return false.
            if (!String.IsNullOrWhiteSpace(values) && !values.Contains(" "))
            {
                //Read multiple values
                string[] optionValues = values.Split(',');

                // The option type is compared to the UpdateFilter member names, ignoring culture
                // and case. For example, "updateseverity" selects the Severity check, and an
                // option type that matches none of the three falls through to false.
                if (optionType.Equals(UpdateFilter.UpdateDeviceCategory.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    return ConfigureSettings.ValidateOptions<DeviceCategory>(optionValues);
                }
                else if (optionType.Equals(UpdateFilter.UpdateSeverity.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    return ConfigureSettings.ValidateOptions<Severity>(optionValues);
                }
                else if (optionType.Equals(UpdateFilter.UpdateType.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    return ConfigureSettings.ValidateOptions<UpdateTypes>(optionValues);
                }
            }
            return validity;
        }

        /// <summary>
        /// Assigns the available values for update type in Updates filter
        /// </summary>
        /// <param name="values">Selected values in the option</param>
        public void AssignUpdateTypeValues(string[] values)
        {
            // Every enum member is visited, so each flag in the group is rewritten: members named
            // in values become true and all others become false. For {"BIOS","driver"}, Bios and
            // Driver are set true, while Firmware, Application, Others and Utility are set false.
            foreach (var updateType in Enum.GetValues(typeof(UpdateTypes)))
            {
                // Matching is by member name, ignoring case. Duplicates in values change nothing,
                // and words that name no member are ignored here, so callers check the list with
                // VerifyUpdateFilterOptions first.
                bool retValue = values.Where(v => updateType.ToString().Equals(v, StringComparison.InvariantCultureIgnoreCase)).Any();
                if (updateType is UpdateTypes)
                {
                    switch ((UpdateTypes)updateType)
                    {
                        case UpdateTypes.Bios:
                            Settings.UpdateFilter.UpdateType.IsBiosSelected = retValue;
                            break;
                        case UpdateTypes.Driver:
                            Settings.UpdateFilter.UpdateType.IsDriverSelected = retValue;
                            break;
                        case UpdateTypes.Firmware:
                            Settings.UpdateFilter.UpdateType.IsFirmwareSelected = retValue;
                            break;
                        case UpdateTypes.Application:
                            Settings.UpdateFilter.UpdateType.IsApplicationSelected = retValue;
                            break;
                        case UpdateTypes.Others:
                            Settings.UpdateFilter.UpdateType.IsUpdateTypeOtherSelected = retValue;
                            break;
                        case UpdateTypes.Utility:
                            Settings.UpdateFilter.UpdateType.IsUtilitySelected = retValue;
                            break;
                        // Unknown, value 0, arrives here and writes nothing.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the available values for device category in Updates filter
        /// </summary>
        /// <param name="values">Selected values in the option</param>
        public void AssignDeviceCategoryValues(string[] values)
        {
            // The same rewrite-all rule applies. {"audio","network"} sets Audio and Network true
            // and clears Video, Storage, Input, Chipset and Others.
            foreach (var deviceCategory in Enum.GetValues(typeof(DeviceCategory)))
            {
                bool retValue = values.Where(v => deviceCategory.ToString().Equals(v, StringComparison.InvariantCultureIgnoreCase)).Any();
                if (deviceCategory is DeviceCategory)
                {
                    switch ((DeviceCategory)deviceCategory)
                    {
                        case DeviceCategory.Audio:
                            Settings.UpdateFilter.DeviceCategory.IsAudioSelected = retValue;
                            break;
                        case DeviceCategory.Chipset:
                            Settings.UpdateFilter.DeviceCategory.IsChipsetSelected = retValue;
                            break;
                        case DeviceCategory.Input:
                            Settings.UpdateFilter.DeviceCategory.IsInputSelected = retValue;
                            break;
                        case DeviceCategory.Network:
                            Settings.UpdateFilter.DeviceCategory.IsNetworkSelected = retValue;
                            break;
                        case DeviceCategory.Others:
                            Settings.UpdateFilter.DeviceCategory.IsDeviceCategoryOtherSelected = retValue;
                            break;
                        case DeviceCategory.Storage:
                            Settings.UpdateFilter.DeviceCategory.IsStorageSelected = retValue;
                            break;
                        case DeviceCategory.Video:
                            Settings.UpdateFilter.DeviceCategory.IsVideoSelected = retValue;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the available values for severity in Updates filter
        /// </summary>
        /// <param name="values">Selected values in the option</param>
        public void AssignRecommendedLevelValues(string[] values)
        {
            // The same rewrite-all rule applies. {"critical"} leaves only
            // IsCriticalUpdatesSelected true and sets Recommended, Optional and Security false.
            foreach (var severity in Enum.GetValues(typeof(Severity)))
            {
                bool retValue = values.Where(v => severity.ToString().Equals(v, StringComparison.InvariantCultureIgnoreCase)).Any();
                if (severity is Severity)
                {
                    switch ((Severity)severity)
                    {
                        case Severity.Critical:
                            Settings.UpdateFilter.RecommendedLevel.IsCriticalUpdatesSelected = retValue;
                            break;
                        case Severity.Recommended:
                            Settings.UpdateFilter.RecommendedLevel.IsRecommendedUpdatesSelected = retValue;
                            break;
                        case Severity.Optional:
                            Settings.UpdateFilter.RecommendedLevel.IsOptionalUpdatesSelected = retValue;
                            break;
                        case Severity.Security:
                            Settings.UpdateFilter.RecommendedLevel.IsSecurityUpdatesSelected = retValue;
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        #endregion UpdateFilter

        #region General

        /// <summary>
        /// Sets the AutoSuspendBitLocker option based on the value selected
        /// </summary>
        /// <param name="autoSuspendBitLocker">Auto Suspend BitLocker value</param>
        /// <param name="option">AutoSuspendBitLocker option selected</param>
        public void SetAutoSuspendBitLockerValue(string autoSuspendBitLocker, string option)
        {
            // The input must hold at least one character, because index 0 is read, and an empty
            // string throws IndexOutOfRangeException. The text is recased, so "ENABLE" or "eNaBlE"
            // becomes "Enable" before Enum.TryParse runs. A word that names no value goes to the
            // default branch.
            SuspendBitLockerValues isAutoSuspendBitLockerEnabled;
            if (!Enum.TryParse(char.ToUpper(autoSuspendBitLocker[0]) + autoSuspendBitLocker.Substring(1).ToLower(), out isAutoSuspendBitLockerEnabled))
            {
                isAutoSuspendBitLockerEnabled = (SuspendBitLockerValues)(-1);
            }
            switch (isAutoSuspendBitLockerEnabled)
            {
                case SuspendBitLockerValues.Enable:
                    // Enable sets SuspendBitLocker to true and Disable sets it to false, a direct
                    // one-to-one mapping.
                    Settings.General.SuspendBitLocker = true;
                    break;
                case SuspendBitLockerValues.Disable:
                    Settings.General.SuspendBitLocker = false;
                    break;
                default:
                    CliLog.LogInfo("Invalid values provided for option: '" + option + "'.");
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                    break;
            }
        }
        #endregion General

        #region Advanced Driver Restore
        /// <summary>
        /// Sets the Advanced Driver Restore option  based on the value selected
        /// </summary>
        /// <param name="advancedDriverRestoreValues">Advanced Driver Restore value</param>
        /// <param name="option">Advanced Driver Restore option selected</param>
        public void SetAdvancedDriverRestoreValues(string advancedDriverRestoreValues, string option)
        {
            // The same recasing is used here, so "disable" becomes "Disable" and sets
            // IsAdvancedDriverRestoreEnabled to false.
            AdvancedDriverRestoreTypes isAdvancedDriverRestoreEnabled;
            if (!Enum.TryParse(char.ToUpper(advancedDriverRestoreValues[0]) + advancedDriverRestoreValues.Substring(1).ToLower(), out isAdvancedDriverRestoreEnabled))
            {
                isAdvancedDriverRestoreEnabled = (AdvancedDriverRestoreTypes)(-1);
            }
            switch (isAdvancedDriverRestoreEnabled)
            {
                case AdvancedDriverRestoreTypes.Enable:
                    Settings.AdvancedDriverRestore.IsAdvancedDriverRestoreEnabled = true;
                    break;
                case AdvancedDriverRestoreTypes.Disable:
                    Settings.AdvancedDriverRestore.IsAdvancedDriverRestoreEnabled = false;
                    break;
                default:
                    CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                    break;
            }
        }

        /// <summary>
        /// Sets the Default Source Location option based on the value selected
        /// </summary>
        /// <param name="defaultSourceLocation">Default Source Location value</param>
        /// <param name="option">Default Source Location option selected</param>
        public void SetDefaultSourceLocation(string defaultSourceLocation, string option)
        {
            DefaultSourceLocation isDefaultSourceLocationEnabled;
            // The same recasing is used here. Enable turns EnableDefaultTorritixCatalog on and
            // Disable turns it off.
            if (!Enum.TryParse(char.ToUpper(defaultSourceLocation[0]) + defaultSourceLocation.Substring(1).ToLower(), out isDefaultSourceLocationEnabled))
            {
                isDefaultSourceLocationEnabled = (DefaultSourceLocation)(-1);
            }
            switch (isDefaultSourceLocationEnabled)
            {
                case DefaultSourceLocation.Enable:
                    Settings.General.EnableDefaultTorritixCatalog = true;
                    break;
                case DefaultSourceLocation.Disable:
                    Settings.General.EnableDefaultTorritixCatalog = false;
                    break;
                default:
                    CliLog.LogInfo("Invalid values provided for option: '" + option + "'.");
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                    break;
            }
        }
        #endregion Advanced Driver Restore

        #region Download Location
        /// <summary>
        /// Configure the download location based in the input
        /// </summary>
        /// <param name="downloadLocationPath">download location path</param>
        public void ConfigureDownloadLocation(string downloadLocationPath)
        {
            // The validator fills this with its normalized form of the path. The path is stored
            // only when validation returns Success.
            string finalValidPath;

            // if path validation fails, push error
            if (FilePathUtility.ValidateDirectoryPath(downloadLocationPath, out finalValidPath, true, (exc) =>
            {
                // Exceptions raised during validation are reported through this callback by
                // message only. The method still decides what to do from the returned result.
                CliLog.LogInfo(exc.Message);
            }) == FilePathUtility.PathValidationResult.Success)
            {
                Settings.General.DownloadPath = finalValidPath;
            }
            else
            {
                // Every result other than Success gets the same message, which includes the
                // original text, and exits with ParseInvalidOptionDataError.
                CliLog.LogInfo("Invalid option provided: '" + downloadLocationPath + "'.", true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
        }

        #endregion Download Location

        #region BIOS
        /// <summary>
        /// Sets the BIOS Credential provided in the config file
        /// </summary>
        /// <param name="value">BIOS Credential</param>
        public void SetBiosCredential(string value)
        {
            // The plain text is turned into a SecureString and then passed through
            // RemoteSafeguard.Protect. Only the output of Protect is stored in BIOSCredential.
            Settings.General.BIOSCredential = RemoteSafeguard.Protect(value.ConvertStringToSecureString(), false);
        }

        /// <summary>
        /// Sets the BIOS Credential
        /// </summary>
        /// <param name="value">BIOS Credential</param>
        public void SetBiosCredentialForSecureCommands(SecureString value)
        {
            // This stores the credential the same way as SetBiosCredential, but takes a
            // SecureString from the caller, so no string conversion is needed.
            Settings.General.BIOSCredential = RemoteSafeguard.Protect(value, false);
        }
        #endregion
        #region Export and Import Configuration

        /// <summary>
        /// Wraps the xml export method, writes data to file
        /// </summary>
        /// <param name="configExportLocation">File Path of the configuration settings export file</param>
        /// <param name="version">Version to be present in the file</param>
        private bool WriteConfigToFile(string configExportLocation, string version)
        {
            try
            {
                // Export receives the final path and the version text and reports success as a
                // bool.
                return Settings.Export(configExportLocation, version);
            }
            catch
            {
                // Any exception from Settings.Export becomes false. ExportSettings therefore
                // reports a failed write and a thrown error with the same message and return code.
                return false;
            }
        }

        /// <summary>
        /// Exports the user settings object to the provided path. 
        /// </summary>
        /// <param name="configExportLocation">Folder of the configuration settings export file</param>
        public void ExportSettings(string configExportLocation)
        {
            // The file name is fixed, so the folder "C:\Exports" becomes
            // "C:\Exports\TorritixCommandUpdateSettings.xml".
            string combinedPath = Path.Combine(configExportLocation, EXPORTFILENAME);

            // ValidateOutputPath checks the combined path against the .xml extension and returns
            // the form used for writing. The two boolean flags are passed to FilePathUtility as
            // given.
            if (FilePathUtility.ValidateOutputPath(combinedPath, out string exportPath, XMLEXTENSION, true, true) != FilePathUtility.PathValidationResult.Success)
            {
                CliLog.LogInfo("Export path provided is invalid.", true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                // This return ends the method after Program.Exit has been called, so no write is
                // attempted on a rejected path.
                return;
            }

            // An existing file is reported only as information, not as an error, and the export
            // then writes over it.
            if (File.Exists(exportPath))
            {
                CliLog.LogInfo("File 'TorritixCommandUpdateSettings.xml' is already present and it will be overwritten.", false);
            }

            // The file records Constants.Client.RALTARIOVersion. A failed write exits with
            // ConfigureExportSettingsError, a different code from the one for a bad path.
            if (!WriteConfigToFile(exportPath, Obviria.UserSettings.Configuration.Constants.Client.RALTARIOVersion))
            {
                CliLog.LogInfo("Unable to export settings to '" + exportPath + "'.", true);
                Program.Exit(ReturnCodes.ConfigureExportSettingsError);
            }
        }

        /// <summary>
        /// Reads data from the import-file only if it is available and tries to apply  
        /// </summary>
        /// <param name="configImportLocation">File Path of the configuration settings import file</param>
        private void ReadConfigFile(string configImportLocation)
        {
            // A missing file exits with ParseInvalidOptionDataError and logs only the file name. A
            // file that Settings.Import rejects exits with ConfigureImportSettingsError instead.
            if (File.Exists(configImportLocation))
            {
                // Read access with FileShare.ReadWrite lets the file be read while another process
                // has it open for writing. The using block closes the stream after Import returns,
                // even if Import throws.
                using (Stream fileStream = File.Open(configImportLocation, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Settings.Import receives an XmlImporter over the open stream and reports
                    // success as a bool.
                    if (!Settings.Import(new Obviria.Configuration.Transform.XmlImporter(fileStream)))
                    {
                        CliLog.LogInfo("Unable to import settings from '" + configImportLocation + "'.", true);
                        Program.Exit(ReturnCodes.ConfigureImportSettingsError);
                    }
                }
            }
            else
            {
                CliLog.LogInfo("File '" + Path.GetFileName(configImportLocation) + "' is not present.", true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
        }

        /// <summary>
        /// This method does the Import of local file in 'XML' format
        /// </summary>
        /// <param name="configImportLocation">File Path of the configuration settings import file</param>
        public void ImportSettings(string configImportLocation)
        {
            // This is a thin public entry point. All checks and error exits happen in
            // ReadConfigFile.
            ReadConfigFile(configImportLocation);
        }
        #endregion Export and Import Configuration

        #region AdvancedDriverRestoreLocation
        /// <summary>
        /// Set Advanced Driver Restore Location .CAB
        /// </summary>
        /// <param name="cabLocation">File Path of .CAB file</param>
        /// <param name ="option">Option string for the Advanced Driver Restore Location</param>
        public void SetAdvancedDriverRestoreLocation(string cabLocation, string option)
        {
            // The restore source must be a file ending in .cab or .exe, given by CABEXTENSION and
            // DUPEXTENSION. The remaining flags are passed to FilePathUtility as given.
            FilePathUtility.PathValidationResult result = FilePathUtility.ValidateFilePath(cabLocation, out string validatedPath, true, new string[] { CABEXTENSION, DUPEXTENSION }, true, true);
            if (result == FilePathUtility.PathValidationResult.Success)
            {
                Settings.AdvancedDriverRestore.CabPath = validatedPath;
                // Storing a user path also marks the source as not the Torritix one, so these two
                // fields always change together.
                Settings.AdvancedDriverRestore.IsCabSourceTorritix = false;
            }
            else
            {
                // GetDetailedErrorMessageForOption builds the message from the specific failure
                // result and the option name.
                CliLog.LogInfo(FilePathUtility.GetDetailedErrorMessageForOption(result, option), true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
        }
        #endregion AdvancedDriverRestoreLocation

        #region Source Location

        /// <summary>
        /// This method helps to enablel and disable the catalog.xml
        /// </summary>
        /// <param name="value">enable or disable based on the input</param>
        public void EnableCatalogXML(string value, string option)
        {
            // Matching ignores case. Any other word is logged and the method returns without
            // exiting, leaving EnableCatalogXML unchanged.
            if (value.Equals(UpdateConfigureSettings.ENABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.General.EnableCatalogXML = true;
            }
            else if (value.Equals(UpdateConfigureSettings.DISABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.General.EnableCatalogXML = false;
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
            }
        }

        /// <summary>
        /// Set Source Location
        /// </summary>
        /// <param name="sourceLocations">SourceCatalog locations</param>
        public void SetSourceLocation(string[] sourceLocations, string option)
        {
            // Every path must pass. The first failure's result is reported and nothing is stored,
            // so CustomCatalogPaths is replaced as a whole or not at all.
            FilePathUtility.PathValidationResult result = VerifySourceLocationPaths(sourceLocations, out string[] validatedPaths);

            if (result == FilePathUtility.PathValidationResult.Success)
            {
                Settings.General.CustomCatalogPaths = validatedPaths;
            }
            else
            {
                CliLog.LogInfo(FilePathUtility.GetDetailedErrorMessageForOption(result, option), true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
        }

        /// <summary>
        /// Verify the paths for the catalogs
        /// </summary> 
        /// <param name="sourceLocations">SourceCatalog locations</param>
        /// <param name="validatedPaths">valiated source locations</param>
        /// <param name="checkForReservedPath">Flag to check if path is reserved</param>
        /// <returns>PathvalidationResult</returns>
        public FilePathUtility.PathValidationResult VerifySourceLocationPaths(string[] sourceLocations, out string[] validatedPaths, bool checkForReservedPath = true)
        {
            // The out parameter is set to null first so that it has a value on every return path.
            validatedPaths = null;
            // Null or empty input returns PathValidationResult.NULL without validating anything,
            // and validatedPaths stays null.
            if (sourceLocations == null || sourceLocations.Length == 0)
            {
                return FilePathUtility.PathValidationResult.NULL;
            }
            validatedPaths = new string[sourceLocations.Length];
            for (int i = 0; i < sourceLocations.Length; i++)
            {
                // Each entry may be a .xml or .cab file or a hosted URI. Its normalized form is
                // written to the same index of validatedPaths.
                var result = FilePathUtility.ValidateFilePath(sourceLocations[i], out validatedPaths[i],out bool isUriHosted,out bool isSourceCatalog, true, new string[] { XMLEXTENSION, CABEXTENSION }, null, checkForReservedPath, true);
                // When the validator flags an entry as URI-hosted and CheckIfPathIsHostedURI also
                // confirms it, the entry skips the result check. A hosted catalog is therefore
                // accepted even when its file-path result is not Success.
                if(isUriHosted && UserSettingsHelperUtility.CheckIfPathIsHostedURI(sourceLocations[i]))
                {
                    continue;
                }
                if (result != FilePathUtility.PathValidationResult.Success)
                {
                    // The loop stops at the first failing entry and returns its result. Entries
                    // after it stay null in validatedPaths.
                    return result;
                }
            }
            // Success is reached only when every entry passed validation or was a confirmed hosted
            // URI.
            return FilePathUtility.PathValidationResult.Success;
        }

        /// <summary>
        /// Verify the paths for catalog location
        /// </summary>
        /// <param name="inputPath"> input path for the catalog</param>
        /// <param name="validatedPath">validated path for the catalog</param>
        /// <returns>Path validation result</returns>
        public static FilePathUtility.PathValidationResult VerifySourcePath(string inputPath, out string validatedPath)
        {
            // This exact marker, compared case-sensitively, is accepted without any path
            // validation and returned unchanged as the validated path.
            const string TorritixImplementationPath = "$TORRITIX$";
            if (TorritixImplementationPath.Equals(inputPath))
            {
                validatedPath = inputPath;
                return FilePathUtility.PathValidationResult.Success;
            }
            // The arguments are the same as in VerifySourceLocationPaths, with the flags named.
            // The out flags report whether the input is hosted and whether it is a source catalog.
            var result =  FilePathUtility.ValidateFilePath(inputPath, out validatedPath, out bool isPathUriHosted, out bool isPathSourceCatalog, true, new string[] { XMLEXTENSION, CABEXTENSION }, null, checkForReservedPath:true, allowCaseInsensitivePathForURIHosted:true);

            // The same hosted-URI override applies: a confirmed hosted URI counts as Success
            // whatever the file-path result was.
            if(isPathUriHosted && UserSettingsHelperUtility.CheckIfPathIsHostedURI(inputPath))
            {
                return FilePathUtility.PathValidationResult.Success;
            }
            return result;
        }

        /// <summary>
        /// Verify the paths for catalog location, checks if the two paths are not same
        /// </summary>
        /// <param name="sourceLocations">Catalog paths passed</param>
        /// <returns>Valid paths</returns>
        public bool VerifyUniqueSourceLocationPaths(string[] sourceLocations)
        {
            // The validation results are ignored here. Only the validated forms written into this
            // array are compared.
            string[] validatedPaths = null;
            bool validity = true;
            validatedPaths = new string[sourceLocations.Length];
            for (int i = 0; i < sourceLocations.Length; i++)
            {
                FilePathUtility.ValidateFilePath(sourceLocations[i], out validatedPaths[i], out bool isUriHosted, out bool isSourceCatalog, true, new string[] { XMLEXTENSION, CABEXTENSION }, null, checkForReservedPath: true, allowCaseInsensitivePathForURIHosted: true);
            }

            // Distinct uses default string equality, which is case-sensitive. When every validated
            // path differs, the counts are equal and the method returns false. It returns true
            // only when at least two validated paths are equal: for {"a.xml","b.xml","a.xml"}, if
            // both "a.xml" entries validate to the same text, there are 3 entries but 2 distinct,
            // so the result is true.
            if (validatedPaths.Length == validatedPaths.Distinct().Count())
            {
                validity = false;
            }

            return validity;
        }
        #endregion Source Location

        #region Proxy Settings
        /// <summary>
        /// Sets the Proxy Password provided in the config file
        /// </summary>
        /// <param name="values">proxy password</param>
        public void SetProxyPassword(string values)
        {
            // The password from the config file is converted to a SecureString and passed through
            // RemoteSafeguard.Protect. Only the protected result is stored as the proxy
            // credential.
            Settings.General.CustomProxySettings.ProxyAuthentication.Credential = RemoteSafeguard.Protect(values.ConvertStringToSecureString(), false);
        }

        /// <summary>
        /// Sets the Proxy Password using secure commands
        /// </summary>
        /// <param name="values">proxy password</param>
        public void SetSecureProxyPassword(SecureString values)
        {
            // This stores the credential the same way, but takes a SecureString directly from the
            // caller.
            Settings.General.CustomProxySettings.ProxyAuthentication.Credential = RemoteSafeguard.Protect(values, false);
        }

        /// <summary>
        /// Sets the Proxy Username provided in the config file
        /// </summary>
        /// <param name="values">proxy username</param>
        public void SetProxyUserName(string values)
        {
            // The user name is stored exactly as given, with no check.
            Settings.General.CustomProxySettings.ProxyAuthentication.UserName = values;
        }

        /// <summary>
        /// Sets the Proxy Port provided in the config file
        /// </summary>
        /// <param name="optionValues">proxy port</param>
        public void SetProxyPortValue(string[] optionValues)
        {
            // Only the first element is read. A null first element leaves the port unchanged and
            // an empty string stores -1. Any other text goes through Convert.ToInt32, so "8080"
            // gives 8080 and non-numeric text throws FormatException.
            if (optionValues[0] is null) { return; }
            Settings.General.CustomProxySettings.Port = (optionValues[0] == "") ? -1 : Convert.ToInt32(optionValues[0]);
        }

        /// <summary>
        /// Sets the proxy flag value provided in the config file.
        /// </summary>
        /// <param name="values">Proxy flag value.</param>
        public void SetCustomProxyFlagValue(string[] values)
        {
            // Values are applied in order, so with several values the last one decides. For
            // example, {"enable","disable"} ends with UseDefaultProxy set to true. Each value must
            // be non-empty, because its first character is read.
            foreach (string customValue in values)
            {
                CustomProxyFlagValues isCustomProxyEnabled;
                if (!Enum.TryParse(char.ToUpper(customValue[0]) + customValue.Substring(1).ToLower(), out isCustomProxyEnabled))
                {
                    isCustomProxyEnabled = (CustomProxyFlagValues)(-1);
                }
                switch (isCustomProxyEnabled)
                {
                    // Enabling the custom proxy means not using the default proxy, so the stored
                    // flag is the inverse of the option.
                    case CustomProxyFlagValues.Enable:
                        Settings.General.CustomProxySettings.UseDefaultProxy = false;
                        break;
                    case CustomProxyFlagValues.Disable:
                        Settings.General.CustomProxySettings.UseDefaultProxy = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the proxy host value provided in the config file.
        /// </summary>
        /// <param name="values">Proxy host value.</param>
        public void SetCustomProxyHostValue(string values)
        {
            // A null host leaves the current server unchanged. Any other text, including an empty
            // string, replaces it.
            if (values is null)
            {
                return;
            }
            Settings.General.CustomProxySettings.Server = values;
        }


        /// <summary>
        /// Sets the Proxy Authentication option based on the value selected
        /// </summary>
        /// <param name="proxyAuthenticationValue">proxyAuthenticationValue</param>
        public void SetProxyAuthenticationValue(string proxyAuthenticationValue)
        {
            // The recased text is used both for parsing and in the log message, so "ENABLE" is
            // logged as "Enable". An invalid value only logs and does not exit.
            string proxyAuthenticationOption = char.ToUpper(proxyAuthenticationValue[0]) + proxyAuthenticationValue.Substring(1).ToLower();
            ProxyAuthenticationValues isProxyAuthenticationEnabled;
            if (!Enum.TryParse(proxyAuthenticationOption, out isProxyAuthenticationEnabled))
            {
                isProxyAuthenticationEnabled = (ProxyAuthenticationValues)(-1);
            }
            switch (isProxyAuthenticationEnabled)
            {
                case ProxyAuthenticationValues.Enable:
                    Settings.General.CustomProxySettings.UseAuthentication = true;
                    break;
                case ProxyAuthenticationValues.Disable:
                    Settings.General.CustomProxySettings.UseAuthentication = false;
                    break;
                default:
                    CliLog.LogInfo("Invalid option provided: '" + proxyAuthenticationOption + "'.");
                    break;
            }
        }

        /// <summary>
        /// Sets the proxy fallback value provided in the config file
        /// </summary>
        /// <param name="value">Enable or disable based on the input</param>
        /// <param name="option">Proxy Fallback to Direct Connection option selected</param>
        public void SetProxyFallbackToDirectConnectionValue(string value, string option)
        {
            // Matching ignores case. An unrecognized word is logged, the run does not exit, and
            // the fallback setting keeps its previous value.
            if (value.Equals(UpdateConfigureSettings.ENABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.General.CustomProxySettings.EnableProxyFallbackToDirectConnection = true;
            }
            else if (value.Equals(UpdateConfigureSettings.DISABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.General.CustomProxySettings.EnableProxyFallbackToDirectConnection = false;
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
            }
        }
        #endregion ProxySettings

        #region Restore Default Settings
        public void RestoreDefaultSettings()
        {
            // Settings.ResetAll restores the Settings groups to their defaults. This method does
            // not write RALTARIOCfg.LockSettings itself.
            Settings.ResetAll();
        }
        #endregion Restore Default Settings

        #region Settings Lock
        /// <summary>
        /// This method helps to enablel and disable the lock settings which restricts the 
        /// user to config using CLI and GUI
        /// </summary>
        /// <param name="value">enable or disable based on the input</param>
        public void EnableDisableLock(string value, string option)
        {
            // The lock is written to RALTARIOCfg.LockSettings rather than to Settings. An unrecognized
            // word logs and returns without exiting.
            if (value.Equals(UpdateConfigureSettings.ENABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                RALTARIOCfg.LockSettings = true;
            }
            else if (value.Equals(UpdateConfigureSettings.DISABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                RALTARIOCfg.LockSettings = false;
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
            }
        }

        #endregion Settings Lock

        #region Reboot Notification
        /// <summary>
        /// This method helps to enable and disable the notifications.
        /// </summary>
        /// <param name="value">enable or disable based on the input</param>
        public void EnableDisableNotification(string value, string option)
        {
            // Enabling notifications clears DisableNotification, so the stored flag is the inverse
            // of the option.
            if (value.Equals(UpdateConfigureSettings.ENABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.Schedule.DisableNotification = false;
            }
            else if (value.Equals(UpdateConfigureSettings.DISABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                // Disabling notifications also turns off installation deferral. This keeps the
                // rule that EnableDisableAdvanceDeferUpdates enforces: deferral is never left on
                // while notifications are disabled.
                Settings.Schedule.DisableNotification = true;
                Settings.Schedule.InstallationDeferral = false;
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
            }
        }
        #endregion Reboot Notification

        #region Deferral Restart
        /// <summary>
        /// This method helps to enablel and disable the restart deferral.
        /// </summary>
        /// <param name="value">enable or disable based on the input</param>
        public void EnableDisableRestartDeferral(string value, string option)
        {
            // Enable and Disable map directly onto SystemRestartDeferral. An unrecognized word
            // only logs.
            if (value.Equals(UpdateConfigureSettings.ENABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.Schedule.SystemRestartDeferral = true;
            }
            else if (value.Equals(UpdateConfigureSettings.DISABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.Schedule.SystemRestartDeferral = false;
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
            }
        }

        /// <summary>
        /// This method sets the restart deferral count.
        /// </summary>
        /// <param name="value">the number of times the user can defer restart.</param>
        public void SetDeferralRestartCount(string value)
        {
            // The count is stored as the given text. This method does no parsing or range check.
            Settings.Schedule.DeferRestartCount = value;
        }

        /// <summary>
        /// This method sets the restart deferral interval.
        /// </summary>
        /// <param name="value">the number of hours the user can defer restart.</param>
        public void SetDeferralRestartInterval(string value)
        {
            // The interval is stored as the given text, with no conversion here.
            Settings.Schedule.DeferRestartInterval = value;
        }
        #endregion Deferral Restart

        #region Defer Update
        /// <summary>
        /// This method helps to enablel and disable the advance defer feature.
        /// </summary>
        /// <param name="value">enable or disable based on the input</param>
        public void EnableDisableAdvanceDeferUpdates(string value, string option)
        {
            if (value.Equals(UpdateConfigureSettings.ENABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                // Deferral can be turned on only while notifications are enabled. The check reads
                // the current DisableNotification, so option order matters: if notifications are
                // disabled earlier in the same run, enabling deferral exits with
                // ParseInvalidOptionDataError, and if notifications are disabled afterwards,
                // deferral is cleared again by EnableDisableNotification.
                if (!Settings.Schedule.DisableNotification)
                {
                    Settings.Schedule.InstallationDeferral = true;
                }
                else
                {
                    CliLog.LogInfo("Installation deferral value cannot be set when disable notification is enabled.", false);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }
            else if (value.Equals(UpdateConfigureSettings.DISABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                // Turning deferral off is always allowed, whatever the notification setting is.
                Settings.Schedule.InstallationDeferral = false;
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
            }
        }

        /// <summary>
        /// This method sets the install deferral count.
        /// </summary>
        /// <param name="value">the number of times the user can defer installation.</param>
        public void SetDeferralInstallCount(string value)
        {
            // The install deferral count is stored as the given text, with no conversion here.
            Settings.Schedule.DeferralInstallCount = value;
        }

        /// <summary>
        /// This method sets the install deferral interval.
        /// </summary>
        /// <param name="value">the number of hours the user can defer installation.</param>
        public void SetDeferralInstallInterval(string value)
        {
            // The install deferral interval is stored as the given text.
            Settings.Schedule.DeferralInstallInterval = value;
        }

        #endregion Defer Update

        #region Retry Attempts
        public void SetMaximumRetryAttempts(string value)
        {
            int intValue;
            // Only text that parses as Int32 is applied, so "3" stores 3. Input such as "three" or
            // an empty string leaves MaxRetryAttempts unchanged and logs nothing.
            bool isValueInt = Int32.TryParse(value, out intValue);
            if (isValueInt)
            {
                Settings.General.MaxRetryAttempts = intValue;
            }
        }
        #endregion Retry Attempts

        #region ExcludeUpdates
        /// <summary>
        /// Sets the ExcludeUpdates option with the last n days updates.
        /// </summary>
        /// <param name="value">the number of days whose updates are excluded.</param>
        public void SetExcludeUpdatesFromLastNDays(string value)
        {
            // The day count is stored as the given text, with no conversion in this method.
            Settings.General.ExcludeUpdatesFromLastNDays = value;
        }
        #endregion ExcludeUpdates

        #region Force Restart
        /// <summary>
        /// This method helps to enable and disable the force restart feature.
        /// </summary>
        /// <param name="value">enable or disable based on the input</param>
        public void EnableForceRestart(string value, string option)
        {
            // Enable and Disable map directly onto EnableForceRestart. An unrecognized word only
            // logs, without exiting.
            if (value.Equals(UpdateConfigureSettings.ENABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.Schedule.EnableForceRestart = true;
            }
            else if (value.Equals(UpdateConfigureSettings.DISABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.Schedule.EnableForceRestart = false;
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
            }
        }
        #endregion Force Restart

        #region Enable Ring Deployment
        /// <summary>
        /// This method helps to enable and disable the enable ring deployment feature.
        /// </summary>
        /// <param name="value">enable or disable based on the input</param>
        public void EnableRingDeployment(string value, string option)
        {
            // Enable and Disable map directly onto EnableRingDeployment. An unrecognized word only
            // logs, without exiting.
            if (value.Equals(UpdateConfigureSettings.ENABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.General.EnableRingDeployment = true;
            }
            else if (value.Equals(UpdateConfigureSettings.DISABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.General.EnableRingDeployment = false;
            }
            else
            {
                CliLog.LogInfo("Invalid values provided for option: '" + option + "'.", true);
            }
        }
        #endregion Ring Deployment
    }
}
