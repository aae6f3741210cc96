/*
 * Holds the client's stored preferences as static ConfigValue properties, each resolved through a
 * ConfigHandler that is created lazily on first use. Getters pass a default to Get, and three
 * read-only getters also pass an explicit key name. Setters write back with Set. The registry
 * paths are built from ClientInfo root keys when the type initializes. LockSettings differs from
 * the rest by caching its value in a private field after the first read.
 */
using Torritix.Obviria.Configuration;
using System;
using System.ComponentModel;

namespace Torritix.App.Core.Configuration
{
    /// <summary>
    /// Configuration settings for Torritix.App.Core (WindowsManagement)
    /// </summary>
    public static class RALTARIOCfg
    {
        #region public properties
        /// <summary>
        /// Evaluated once in the static initializer from ClientInfo.RootKey. The ADMX path below
        /// appends the same suffix to RootADMXKey, so the two stay parallel. Being static readonly
        /// rather than const lets them depend on runtime values.
        /// </summary>
        public static readonly string REGISTRY_STORAGE_CFG_LOCATION = Torritix.Obviria.UserSettings.Configuration.ClientInfo.RootKey + "\\Preferences\\Cfg";
        public static readonly string ADMX_REGISTRY_STORAGE_CFG_LOCATION = Torritix.Obviria.UserSettings.Configuration.ClientInfo.RootADMXKey + "\\Preferences\\Cfg";
        /// <summary>
        /// Read-only. This getter and the next two name their key explicitly in the Get call, while
        /// the other properties pass no key.
        /// </summary>
        public static ConfigValue<bool> UseMockViewModel
        {
            get
            {
                return _ConfigHandler.Value.Get<bool>(false, "UseMockViewModel");
            }         
        }
        /// <summary>
        /// The default is supplied as a lambda instead of a value, so the Documents folder lookup
        /// runs only when the handler invokes the delegate, not when the getter builds its
        /// arguments.
        /// </summary>
        public static ConfigValue<string> MyDocumentsPath
        {
            get
            {
                return _ConfigHandler.Value.Get<string>(()=>Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MyDocumentsPath");
            }
        }
        /// <summary>
        /// A TimeSpan.Zero default means no startup delay unless one is stored.
        /// </summary>
        public static ConfigValue<TimeSpan> StartupDelay
        {
            get
            {
                return _ConfigHandler.Value.Get<TimeSpan>(TimeSpan.Zero,"StartupDelay");
            }       
        }
        public static ConfigValue<int> AutoRebootSystemWait
        {
            get
            {
                return _ConfigHandler.Value.Get<int>(15);
            }
            set
            {
                _ConfigHandler.Value.Set<int>(value);
            }
        }
        public static ConfigValue<bool> AutoReboot
        {
            get
            {
                return _ConfigHandler.Value.Get<bool>(false);
            }
            set
            {
                _ConfigHandler.Value.Set<bool>(value);
            }
        }
        /// <summary>
        /// Defaults to 0, unlike AutoRebootSystemWait, which defaults to 15.
        /// </summary>
        public static ConfigValue<int> ScheduledRebootWait
        {
            get
            {
                return _ConfigHandler.Value.Get<int>(0);
            }
            set
            {
                _ConfigHandler.Value.Set<int>(value);
            }
        }
        /// <summary>
        /// Sort defaults differ per grid: the activity log sorts by Entry.Timestamp ascending,
        /// update history by DateUpdated ascending, and system details by ComponentType descending.
        /// </summary>
        public static ConfigValue<string> ActivityLogSortColumn
        {
            get
            {
                return _ConfigHandler.Value.Get<string>("Entry.Timestamp");
            }
            set
            {
                _ConfigHandler.Value.Set<string>(value);
            }
        }
        public static ConfigValue<ListSortDirection> ActivityLogSortDirection
        {
            get
            {
                return _ConfigHandler.Value.Get<ListSortDirection>(ListSortDirection.Ascending);
            }
            set
            {
                _ConfigHandler.Value.Set<ListSortDirection>(value);
            }
        }

        /// <summary>
        /// Defaults to 30. The getter returns whatever is stored, with no range check here.
        /// </summary>
        public static ConfigValue<int> ActivityLogDateRangeValue
        {
            get
            {
                return _ConfigHandler.Value.Get<int>(30);
            }
            set
            {
                _ConfigHandler.Value.Set<int>(value);
            }
        }

        public static ConfigValue<string> SystemDetailsSortColumn
        {
            get
            {
                return _ConfigHandler.Value.Get<string>("ComponentType");
            }
            set
            {
                _ConfigHandler.Value.Set<string>(value);
            }
        }
        public static ConfigValue<ListSortDirection> SystemDetailsSortDirection
        {
            get
            {
                return _ConfigHandler.Value.Get<ListSortDirection>(ListSortDirection.Descending);
            }
            set
            {
                _ConfigHandler.Value.Set<ListSortDirection>(value);
            }
        }

        public static ConfigValue<string> UpdateHistorySortColumn
        {
            get
            {
                return _ConfigHandler.Value.Get<string>("DateUpdated");
            }
            set
            {
                _ConfigHandler.Value.Set<string>(value);
            }
        }
        public static ConfigValue<ListSortDirection> UpdateHistorySortDirection
        {
            get
            {
                return _ConfigHandler.Value.Get<ListSortDirection>(ListSortDirection.Ascending);
            }
            set
            {
                _ConfigHandler.Value.Set<ListSortDirection>(value);
            }
        }

        public static ConfigValue<WindowState> DefaultWindowState
        {
            get
            {
                return _ConfigHandler.Value.Get<WindowState>(WindowState.Normal);
            }
            set
            {
                _ConfigHandler.Value.Set<WindowState>(value);
            }
        }

        public static ConfigValue<bool> ExpandUpdateType
        {
            get
            {
                return _ConfigHandler.Value.Get<bool>(false);
            }
            set
            {
                _ConfigHandler.Value.Set<bool>(value);
            }
        }
        
        private const string TorritixCommandURLString = "https://updater.example/non_du/ClientService/commandupdate/installer.exe";
        public const string TorritixCommandURL = TorritixCommandURLString;

        /// <summary>
        /// Unlike the DUCfg constants, this is a property that returns the same literal on each
        /// call. It keeps placeholders {0} to {6}, so string.Format needs seven arguments.
        /// </summary>
        public static string FeedbackURL
        {
            get
            {
                return "https://ips-invite.iperceptions.com/webValidator.aspx?sdfc=YOUR_SURVEY_ID&source=102226&referrer=Application&appName=Torritix%20Command%20|%20Update&hv1=App_Name~Torritix%20Command%20|%20Update&lid={0}&hv2=App_Version~{1}&hv3=System_Model~{2}&hv4=Service_Tag~{3}&hv5=BIOS_Revision~{4}&hv6=OS_Version~{5}&hv7=OS_Language~{6}";
            }
        }

        /// <summary>
        /// One of two properties in this class marked ADMXSupported; the other is LockSettings.
        /// Defaults to true.
        /// </summary>
        [ADMXSupported]
        public static ConfigValue<bool> ShowSetupPopup
        {
            get
            {
                return _ConfigHandler.Value.Get<bool>(true);
            }
            set
            {
                _ConfigHandler.Value.Set<bool>(value);
            }
        }

       /// <summary>
       /// Remembering last directory used for export and import.
       /// </summary>
       public static ConfigValue<string> LastExportImportDirectory
        {
            // An empty-string default means no directory has been remembered yet, so callers must
            // handle that case.
            get
            {
                return _ConfigHandler.Value.Get<string>(string.Empty);
            }
            set
            {
                _ConfigHandler.Value.Set<string>(value);
            }
        }

        [ADMXSupported]       
        public static ConfigValue<bool> LockSettings
        {
            get
            {
                // The first read fills _LockSettings from the handler, and later reads return that
                // cached value. A change made to the store by other means is therefore not seen
                // for the rest of the process lifetime. The assignment and the return rely on
                // ConfigValue<bool> converting to and from bool, so the returned ConfigValue is
                // rebuilt from the cached bool.
                if (!_LockSettings.HasValue)
                    _LockSettings = _ConfigHandler.Value.Get<bool>(false);

                return _LockSettings.Value;
            }
            set
            {
                // The cache is updated before the store, so later reads see the new value at once.
                // If Set throws, the cache already holds the new value.
                _LockSettings = value;
                _ConfigHandler.Value.Set<bool>(value);
            }
        }
        
        #endregion

        #region private fields
        /// <summary>
        /// A Lazy&lt;T&gt; built from only a factory runs in ExecutionAndPublication mode. The
        /// handler is created once, on the first .Value access from any property. An exception
        /// thrown by GetHandler is cached and rethrown on every later access.
        /// </summary>
        private static readonly Lazy<ConfigHandler> _ConfigHandler = new Lazy<ConfigHandler>(() =>
            ConfigManager.GetHandler(typeof(RALTARIOCfg)));
       
        /// <summary>
        /// Null until LockSettings is first read or written; after that it holds the cached lock
        /// flag.
        /// </summary>
        private static bool? _LockSettings;

        #endregion
    }
}
