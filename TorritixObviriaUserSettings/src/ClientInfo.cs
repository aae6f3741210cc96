namespace Torritix.Obviria.UserSettings.Configuration
{
    /// <summary>
    /// Registry locations of the command-line client.
    /// </summary>
    public static class ClientInfo
    {
        /// <summary>
        /// Root key of the client's stored preferences.
        /// </summary>
        public static readonly string RootKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Torritix\\UpdateService\\Clients\\CommandUpdate";

        /// <summary>
        /// Root key of the client's preferences set by policy (ADMX).
        /// </summary>
        public static readonly string RootADMXKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Policies\\Torritix\\UpdateService\\Clients\\CommandUpdate";
    }
}
