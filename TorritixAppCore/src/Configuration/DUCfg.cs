/*
 * Exposes user preferences for window state, automatic reboot and the system-details grid sort as
 * static ConfigValue properties, along with fixed URL and registry-path constants. Each getter
 * asks the shared _ConfigHandler for its value and passes the default to use, and each setter
 * writes back through the same handler. Nothing is cached in this class, so every read goes
 * through the handler.
 */
using Torritix.Obviria.Configuration;
using System.ComponentModel;

namespace Torritix.App.Core.Configuration
{
    /// <summary>
    /// Configuration settings for Torritix.App.Core (WindowsManagement)
    /// </summary>
    public static class DUCfg
    {
        #region public properties
        /// <summary>
        /// This is a compile-time constant, unlike the RALTARIOCfg paths that are built from
        /// ClientInfo when the type initializes. Because it is const, its value is copied into any
        /// assembly that references it when that assembly is compiled.
        /// </summary>
        public const string REGISTRY_STORAGE_CFG_LOCATION = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Torritix\\UpdateService\\Clients\\Update\\Preferences\\Cfg";

        public static ConfigValue<WindowState> DefaultWindowState
        {
            get
            {
                // Unlike RALTARIOCfg, the handler here is created eagerly in the static initializer, so
                // a failure there surfaces as a TypeInitializationException on first use of the
                // class.
                return _ConfigHandler.Get<WindowState>(WindowState.Normal);
            }
            set
            {
                _ConfigHandler.Set<WindowState>(value);
            }
        }
        /// <summary>
        /// Defaults to false, so automatic reboot stays off until a value is stored.
        /// </summary>
        public static ConfigValue<bool> AutoReboot
        {
            get
            {
                return _ConfigHandler.Get<bool>(false);
            }
            set
            {
                _ConfigHandler.Set<bool>(value);
            }
        }
        public static ConfigValue<int> AutoRebootSystemWait        
        {
            get
            {
                // Same default of 15 as RALTARIOCfg, but stored through this class's own handler.
                return _ConfigHandler.Get<int>(15);
            }
            set
            {
                _ConfigHandler.Set<int>(value);
            }
        }

        /// <summary>
        /// Together with SystemDetailsSortDirection this defaults to ComponentType, descending. The
        /// defaults match the RALTARIOCfg properties of the same names, but this class reads them
        /// through a handler requested for a different type.
        /// </summary>
        public static ConfigValue<string> SystemDetailsSortColumn
        {
            get
            {
                return _ConfigHandler.Get<string>("ComponentType");
            }
            set
            {
                _ConfigHandler.Set<string>(value);
            }
        }
        public static ConfigValue<ListSortDirection> SystemDetailsSortDirection
        {
            get
            {
                return _ConfigHandler.Get<ListSortDirection>(ListSortDirection.Descending);
            }
            set
            {
                _ConfigHandler.Set<ListSortDirection>(value);
            }
        }

        #endregion

        #region private fields
        /// <summary>
        /// Requested once for typeof(DUCfg) during type initialization and shared by every getter
        /// and setter above.
        /// </summary>
        private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(DUCfg));
        #endregion

        #region Constants
        
        private const string TorritixCommandURLString = "https://updater.example/non_du/ClientService/update/installer.exe";        
        /// <summary>
        /// Public alias of the private constant. Both are const, so the URL is fixed at compile
        /// time.
        /// </summary>
        public const string TorritixCommandURL = TorritixCommandURLString;
        
        /// <summary>
        /// These are composite format strings with placeholders {0} to {6}, so string.Format needs
        /// seven arguments: lid first, then hv2 through hv7 in order. The two strings differ only
        /// in the app name they embed.
        /// </summary>
        public const string FeedbackURLCyberel = "https://ips-invite.iperceptions.com/webValidator.aspx?sdfc=YOUR_SURVEY_ID&source=102226&referrer=Application&appName=Cyberel%20Update&hv1=App_Name~Cyberel%20Update&lid={0}&hv2=App_Version~{1}&hv3=System_Model~{2}&hv4=Service_Tag~{3}&hv5=BIOS_Revision~{4}&hv6=OS_Version~{5}&hv7=OS_Language~{6}";
        public const string FeedbackURL = "https://ips-invite.iperceptions.com/webValidator.aspx?sdfc=YOUR_SURVEY_ID&source=102226&referrer=Application&appName=Torritix%20Update&hv1=App_Name~Torritix%20Update&lid={0}&hv2=App_Version~{1}&hv3=System_Model~{2}&hv4=Service_Tag~{3}&hv5=BIOS_Revision~{4}&hv6=OS_Version~{5}&hv7=OS_Language~{6}";
        public const string SupportAssistURL = "https://support.example/contents/en-us/article/product-support/self-support-knowledgebase/software-and-downloads/support-assist/supportassist-for-home";
        #endregion
    }
}
