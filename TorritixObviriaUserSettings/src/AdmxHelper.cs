using Microsoft.Win32;

namespace Torritix.Obviria.UserSettings.Configuration
{
    /// <summary>
    /// Tells whether the client is configured by policy.
    /// </summary>
    public static class AdmxHelper
    {
        /// <summary>
        /// True when the client's policy key exists.
        /// </summary>
        public static bool IsADMXConfigured
        {
            get
            {
                var subKey = ClientInfo.RootADMXKey.Substring(ClientInfo.RootADMXKey.IndexOf('\\') + 1);
                using (var key = Registry.LocalMachine.OpenSubKey(subKey))
                {
                    return key != null;
                }
            }
        }
    }
}
