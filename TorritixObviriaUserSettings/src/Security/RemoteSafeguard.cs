using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Torritix.Obviria.UserSettings.Configuration.Security
{
    /// <summary>
    /// Protects secrets before they are stored in the settings.
    /// </summary>
    public static class RemoteSafeguard
    {
        /// <summary>
        /// Encrypts the secret with the data protection API and returns it as base64; an empty or
        /// null secret gives an empty string. currentUser selects the user's key instead of the
        /// machine's.
        /// </summary>
        public static string Protect(SecureString secret, bool currentUser)
        {
            if (secret == null || secret.Length == 0)
            {
                return string.Empty;
            }

            var bstr = Marshal.SecureStringToBSTR(secret);
            try
            {
                var data = Encoding.UTF8.GetBytes(Marshal.PtrToStringBSTR(bstr));
                var scope = currentUser ? DataProtectionScope.CurrentUser : DataProtectionScope.LocalMachine;
                return Convert.ToBase64String(ProtectedData.Protect(data, null, scope));
            }
            finally
            {
                Marshal.ZeroFreeBSTR(bstr);
            }
        }

        /// <summary>
        /// Opens a secret that Protect returned, with the same currentUser; an empty string gives
        /// an empty string.
        /// </summary>
        public static string Unprotect(string protectedSecret, bool currentUser)
        {
            if (string.IsNullOrEmpty(protectedSecret))
            {
                return string.Empty;
            }

            var scope = currentUser ? DataProtectionScope.CurrentUser : DataProtectionScope.LocalMachine;
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(protectedSecret), null, scope));
        }
    }
}
