using Torritix.Obviria.Configuration;
using Torritix.Obviria.Configuration.Provider;
using Torritix.Obviria.Configuration.RemoteStorage;

namespace Torritix.Obviria.UserSettings.Configuration
{
    /// <summary>
    /// Binds Settings to its storage.
    /// </summary>
    public static class SettingsConfiguration
    {
        /// <summary>
        /// Stores Settings through the service's registry under the client's root key, with a
        /// writable view for pending edits. Must run before Settings is first touched.
        /// </summary>
        public static void ConfigureSettingsWriteThroughCacheProvider()
        {
            ConfigManager.Configure(typeof(Settings), new WriteThroughCacheViewProvider(new RemoteRegistryStorage(ClientInfo.RootKey + "\\Preferences\\UserSettings")));
        }
    }
}
