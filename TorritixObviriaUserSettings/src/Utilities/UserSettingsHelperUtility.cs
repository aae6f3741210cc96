using System;

namespace Torritix.Obviria.UserSettings.Configuration.Utilities
{
    /// <summary>
    /// Helpers for settings values.
    /// </summary>
    public static class UserSettingsHelperUtility
    {
        /// <summary>
        /// True when the path is an absolute http or https address.
        /// </summary>
        public static bool CheckIfPathIsHostedURI(string path)
        {
            return Uri.TryCreate(path?.Trim(), UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
