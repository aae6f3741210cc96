using Torritix.Obviria.Configuration;
using Torritix.Obviria.Configuration.Transform;
using System;
using System.IO;
using System.Xml;

namespace Torritix.Obviria.UserSettings.Configuration
{
    /// <summary>
    /// The user settings of the client, one nested class per group. Keys are
    /// \Group\...\Property under the storage root set by SettingsConfiguration.
    /// </summary>
    public static class Settings
    {
        private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(Settings));

        #region Public Methods

        /// <summary>
        /// Opens the writable view: later writes wait until PersistDirtyViewItems. False when one
        /// is already open.
        /// </summary>
        public static bool CreateWritableView()
        {
            return ConfigManager.CreateWritableView(typeof(Settings));
        }

        /// <summary>
        /// Writes the pending edits of the writable view to storage and closes the view.
        /// </summary>
        public static void PersistDirtyViewItems()
        {
            ConfigManager.PersistDirtyViewItems(typeof(Settings));
        }

        /// <summary>
        /// Restores every setting to its default at once and drops pending edits.
        /// </summary>
        public static bool ResetAll()
        {
            return ConfigManager.ResetAll(typeof(Settings));
        }

        /// <summary>
        /// Writes the stored settings to an XML file at path, recording version.
        /// </summary>
        public static bool Export(string path, string version)
        {
            using (var exporter = new XmlExporter(File.Create(path)))
            {
                return ConfigManager.Export(typeof(Settings), exporter, version);
            }
        }

        /// <summary>
        /// Reads settings from the importer and stores them at once; settings missing from the
        /// source return to their defaults. False, with nothing stored, when the source cannot be
        /// read as settings.
        /// </summary>
        public static bool Import(ConfigImporter configImporter)
        {
            try
            {
                return ConfigManager.Import(typeof(Settings), configImporter, null);
            }
            catch (Exception e) when (e is XmlException || e is ConfigurationException || e is InvalidOperationException || e is FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Moves catalog locations kept under an older setting into CustomCatalogPaths. This
        /// model has no older catalog setting, so nothing is moved.
        /// </summary>
        public static void RetireOldCatalogsPathSetting()
        {
        }

        #endregion

        /// <summary>
        /// General settings of the client.
        /// </summary>
        public static class General
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(General));

            /// <summary>
            /// Protected BIOS password.
            /// </summary>
            public static ConfigValue<string> BIOSCredential
            {
                get => _ConfigHandler.Get<string>(string.Empty);
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Catalog locations; the item "$TORRITIX$" stands for the default catalog.
            /// </summary>
            public static ConfigValue<string[]> CustomCatalogPaths
            {
                get => _ConfigHandler.Get<string[]>(new string[0]);
                set => _ConfigHandler.Set<string[]>(value);
            }

            /// <summary>
            /// Folder that updates are downloaded to; empty for the default.
            /// </summary>
            public static ConfigValue<string> DownloadPath
            {
                get => _ConfigHandler.Get<string>(string.Empty);
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Whether .xml catalogs are accepted.
            /// </summary>
            public static ConfigValue<bool> EnableCatalogXML
            {
                get => _ConfigHandler.Get<bool>(false);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Whether the default catalog is used.
            /// </summary>
            public static ConfigValue<bool> EnableDefaultTorritixCatalog
            {
                get => _ConfigHandler.Get<bool>(true);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Whether ring deployment is enabled.
            /// </summary>
            public static ConfigValue<bool> EnableRingDeployment
            {
                get => _ConfigHandler.Get<bool>(false);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Whether BitLocker is suspended for BIOS updates.
            /// </summary>
            public static ConfigValue<bool> SuspendBitLocker
            {
                get => _ConfigHandler.Get<bool>(false);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Updates released within this many days (0 to 45) are held back.
            /// </summary>
            public static ConfigValue<string> ExcludeUpdatesFromLastNDays
            {
                get => _ConfigHandler.Get<string>("0");
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Attempts to install failed updates after a reboot (1 to 3).
            /// </summary>
            public static ConfigValue<int> MaxRetryAttempts
            {
                get => _ConfigHandler.Get<int>(2);
                set => _ConfigHandler.Set<int>(value);
            }

            /// <summary>
            /// When the settings were last modified.
            /// </summary>
            public static ConfigValue<string> SettingsModifiedTime
            {
                get => _ConfigHandler.Get<string>(string.Empty);
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Proxy used by the client.
            /// </summary>
            public static class CustomProxySettings
            {
                private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(CustomProxySettings));

                /// <summary>
                /// Whether the system proxy is used instead of the custom one.
                /// </summary>
                public static ConfigValue<bool> UseDefaultProxy
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Host of the custom proxy.
                /// </summary>
                public static ConfigValue<string> Server
                {
                    get => _ConfigHandler.Get<string>(string.Empty);
                    set => _ConfigHandler.Set<string>(value);
                }

                /// <summary>
                /// Port of the custom proxy; -1 for none.
                /// </summary>
                public static ConfigValue<int> Port
                {
                    get => _ConfigHandler.Get<int>(-1);
                    set => _ConfigHandler.Set<int>(value);
                }

                /// <summary>
                /// Whether the custom proxy needs authentication.
                /// </summary>
                public static ConfigValue<bool> UseAuthentication
                {
                    get => _ConfigHandler.Get<bool>(false);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Whether a direct connection is tried when the proxy fails.
                /// </summary>
                public static ConfigValue<bool> EnableProxyFallbackToDirectConnection
                {
                    get => _ConfigHandler.Get<bool>(false);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Credentials for the custom proxy.
                /// </summary>
                public static class ProxyAuthentication
                {
                    private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(ProxyAuthentication));

                    /// <summary>
                    /// Proxy user name.
                    /// </summary>
                    public static ConfigValue<string> UserName
                    {
                        get => _ConfigHandler.Get<string>(string.Empty);
                        set => _ConfigHandler.Set<string>(value);
                    }

                    /// <summary>
                    /// Protected proxy password.
                    /// </summary>
                    public static ConfigValue<string> Credential
                    {
                        get => _ConfigHandler.Get<string>(string.Empty);
                        set => _ConfigHandler.Set<string>(value);
                    }
                }
            }
        }

        /// <summary>
        /// When and how updates run automatically.
        /// </summary>
        public static class Schedule
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(Schedule));

            /// <summary>
            /// Schedule kind.
            /// </summary>
            public static ConfigValue<Constants.ScheduleModeOption> ScheduleMode
            {
                get => _ConfigHandler.Get<Constants.ScheduleModeOption>(Constants.ScheduleModeOption.Automatic);
                set => _ConfigHandler.Set<Constants.ScheduleModeOption>(value);
            }

            /// <summary>
            /// What a scheduled run does.
            /// </summary>
            public static ConfigValue<Constants.AutomationModes> AutomationMode
            {
                get => _ConfigHandler.Get<Constants.AutomationModes>(Constants.AutomationModes.NotifyAvailableUpdates);
                set => _ConfigHandler.Set<Constants.AutomationModes>(value);
            }

            /// <summary>
            /// Monthly schedule by calendar day or by weekday.
            /// </summary>
            public static ConfigValue<Constants.MonthlyScheduleModes> MonthlyScheduleMode
            {
                get => _ConfigHandler.Get<Constants.MonthlyScheduleModes>(Constants.MonthlyScheduleModes.ZeroBasedCalendar);
                set => _ConfigHandler.Set<Constants.MonthlyScheduleModes>(value);
            }

            /// <summary>
            /// Day of the month (1 to 31) of a monthly schedule.
            /// </summary>
            public static ConfigValue<string> DayOfMonth
            {
                get => _ConfigHandler.Get<string>("1");
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Week of the month of a monthly schedule.
            /// </summary>
            public static ConfigValue<Constants.WeekOfMonthOption> WeekOfMonth
            {
                get => _ConfigHandler.Get<Constants.WeekOfMonthOption>(Constants.WeekOfMonthOption.First);
                set => _ConfigHandler.Set<Constants.WeekOfMonthOption>(value);
            }

            /// <summary>
            /// Weekday of a weekly or monthly schedule.
            /// </summary>
            public static ConfigValue<DayOfWeek> DayOfWeek
            {
                get => _ConfigHandler.Get<DayOfWeek>(System.DayOfWeek.Sunday);
                set => _ConfigHandler.Set<DayOfWeek>(value);
            }

            /// <summary>
            /// Time of day of the schedule; the date part has no meaning.
            /// </summary>
            public static ConfigValue<DateTime> Time
            {
                get => _ConfigHandler.Get<DateTime>(DateTime.MinValue);
                set => _ConfigHandler.Set<DateTime>(value);
            }

            /// <summary>
            /// Whether update notifications are turned off.
            /// </summary>
            public static ConfigValue<bool> DisableNotification
            {
                get => _ConfigHandler.Get<bool>(false);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Whether installation may be deferred.
            /// </summary>
            public static ConfigValue<bool> InstallationDeferral
            {
                get => _ConfigHandler.Get<bool>(false);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Whether a restart may be deferred.
            /// </summary>
            public static ConfigValue<bool> SystemRestartDeferral
            {
                get => _ConfigHandler.Get<bool>(false);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Whether the restart is forced after installation.
            /// </summary>
            public static ConfigValue<bool> EnableForceRestart
            {
                get => _ConfigHandler.Get<bool>(false);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Hours (1 to 99) between installation deferrals.
            /// </summary>
            public static ConfigValue<string> DeferralInstallInterval
            {
                get => _ConfigHandler.Get<string>(string.Empty);
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Number (1 to 9) of installation deferrals.
            /// </summary>
            public static ConfigValue<string> DeferralInstallCount
            {
                get => _ConfigHandler.Get<string>(string.Empty);
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Hours (1 to 99) between restart deferrals.
            /// </summary>
            public static ConfigValue<string> DeferRestartInterval
            {
                get => _ConfigHandler.Get<string>(string.Empty);
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Number (1 to 9) of restart deferrals.
            /// </summary>
            public static ConfigValue<string> DeferRestartCount
            {
                get => _ConfigHandler.Get<string>(string.Empty);
                set => _ConfigHandler.Set<string>(value);
            }
        }

        /// <summary>
        /// Which updates are offered.
        /// </summary>
        public static class UpdateFilter
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(UpdateFilter));

            /// <summary>
            /// Components the filter applies to.
            /// </summary>
            public static ConfigValue<Constants.FilterApplicableModes> FilterApplicableMode
            {
                get => _ConfigHandler.Get<Constants.FilterApplicableModes>(Constants.FilterApplicableModes.All);
                set => _ConfigHandler.Set<Constants.FilterApplicableModes>(value);
            }

            /// <summary>
            /// Update types offered; all are selected by default.
            /// </summary>
            public static class UpdateType
            {
                private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(UpdateType));

                /// <summary>
                /// BIOS updates.
                /// </summary>
                public static ConfigValue<bool> IsBiosSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Firmware updates.
                /// </summary>
                public static ConfigValue<bool> IsFirmwareSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Driver updates.
                /// </summary>
                public static ConfigValue<bool> IsDriverSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Application updates.
                /// </summary>
                public static ConfigValue<bool> IsApplicationSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Updates of other types.
                /// </summary>
                public static ConfigValue<bool> IsUpdateTypeOtherSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Utility updates.
                /// </summary>
                public static ConfigValue<bool> IsUtilitySelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }
            }

            /// <summary>
            /// Device categories offered; all are selected by default.
            /// </summary>
            public static class DeviceCategory
            {
                private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(DeviceCategory));

                /// <summary>
                /// Audio devices.
                /// </summary>
                public static ConfigValue<bool> IsAudioSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Video devices.
                /// </summary>
                public static ConfigValue<bool> IsVideoSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Network devices.
                /// </summary>
                public static ConfigValue<bool> IsNetworkSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Storage devices.
                /// </summary>
                public static ConfigValue<bool> IsStorageSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Input devices.
                /// </summary>
                public static ConfigValue<bool> IsInputSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Chipsets.
                /// </summary>
                public static ConfigValue<bool> IsChipsetSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Devices of other categories.
                /// </summary>
                public static ConfigValue<bool> IsDeviceCategoryOtherSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }
            }

            /// <summary>
            /// Update severities offered; all are selected by default.
            /// </summary>
            public static class RecommendedLevel
            {
                private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(RecommendedLevel));

                /// <summary>
                /// Critical updates.
                /// </summary>
                public static ConfigValue<bool> IsCriticalUpdatesSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Recommended updates.
                /// </summary>
                public static ConfigValue<bool> IsRecommendedUpdatesSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Optional updates.
                /// </summary>
                public static ConfigValue<bool> IsOptionalUpdatesSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }

                /// <summary>
                /// Security updates.
                /// </summary>
                public static ConfigValue<bool> IsSecurityUpdatesSelected
                {
                    get => _ConfigHandler.Get<bool>(true);
                    set => _ConfigHandler.Set<bool>(value);
                }
            }
        }

        /// <summary>
        /// Installing the base drivers from a driver library.
        /// </summary>
        public static class AdvancedDriverRestore
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(AdvancedDriverRestore));

            /// <summary>
            /// Whether driver install from a driver library is enabled.
            /// </summary>
            public static ConfigValue<bool> IsAdvancedDriverRestoreEnabled
            {
                get => _ConfigHandler.Get<bool>(false);
                set => _ConfigHandler.Set<bool>(value);
            }

            /// <summary>
            /// Location of the driver library.
            /// </summary>
            public static ConfigValue<string> CabPath
            {
                get => _ConfigHandler.Get<string>(string.Empty);
                set => _ConfigHandler.Set<string>(value);
            }

            /// <summary>
            /// Whether the driver library comes from Torritix rather than the user.
            /// </summary>
            public static ConfigValue<bool> IsCabSourceTorritix
            {
                get => _ConfigHandler.Get<bool>(true);
                set => _ConfigHandler.Set<bool>(value);
            }
        }
    }
}
