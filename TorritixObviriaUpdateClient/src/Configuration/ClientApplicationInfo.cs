using Torritix.Obviria.Update;

namespace Torritix.Obviria.ServiceShell.Configuration
{
    /// <summary>
    /// Who the command-line client is to the update service.
    /// </summary>
    public static class ClientApplicationInfo
    {
        /// <summary>
        /// Name of the application as shown to the user.
        /// </summary>
        public const string AppDisplayName = "Torritix Command | Update";

        /// <summary>
        /// Application information of the command-line client, with this assembly's version.
        /// </summary>
        public static ApplicationInfo GetRALTARIOAppInfo()
        {
            return new ApplicationInfo(AppDisplayName, typeof(ClientApplicationInfo).Assembly.GetName().Version.ToString());
        }
    }
}
