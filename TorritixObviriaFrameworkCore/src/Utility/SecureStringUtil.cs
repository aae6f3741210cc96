/*
 * Conversions between plain strings and SecureString for the password and key options.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Torritix.Obviria.FrameworkCore.Utility
{
    /// <summary>
    /// Converts SecureString values to and from plain strings.
    /// </summary>
    public static class SecureStringUtil
    {
        /// <summary>
        /// Returns the text held by the SecureString, or null for null.
        /// </summary>
        public static string ConvertSecureStringToString(SecureString value)
        {
            if (value == null)
            {
                return null;
            }

            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = Marshal.SecureStringToBSTR(value);
                return Marshal.PtrToStringBSTR(valuePtr);
            }
            finally
            {
                Marshal.FreeBSTR(valuePtr);
            }
        }

        /// <summary>
        /// Copies the string into a SecureString; null gives an empty one.
        /// </summary>
        public static SecureString ConvertStringToSecureString(this string value)
        {
            var secure = new SecureString();
            foreach (char c in value ?? string.Empty)
            {
                secure.AppendChar(c);
            }
            return secure;
        }
    }
}
