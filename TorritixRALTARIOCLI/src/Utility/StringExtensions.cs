/*
 * Text helpers for the CLI log: hide the values of secret options, hide the names of the users
 * signed in, and put a line break before exception text. All of them take null.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Torritix.RALTARIO.CLI.Utility
{
    /// <summary>
    /// String extensions used when log lines are written.
    /// </summary>
    public static class StringExtensions
    {
        #region Locals
        private const string MASK = "********";

        /// <summary>
        /// The value after '=' of the options that carry a password, a key or a password blob.
        /// </summary>
        private static readonly Regex _SecretOptionValue = new Regex("(-(password|encryptionKey|encryptedPassword|biosPassword|proxyPassword)=)(\"[^\"]*\"|[^\\s'\"]*)", RegexOptions.IgnoreCase);
        #endregion

        /// <summary>
        /// Replaces the values of the password, key and password-blob options in the text.
        /// </summary>
        public static string SanitizeString(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : _SecretOptionValue.Replace(value, "$1" + MASK);
        }

        /// <summary>
        /// Replaces each of the user names, as a whole word and ignoring case, in the text.
        /// </summary>
        public static string ObfuscateUserName(this string value, IEnumerable<string> userNames)
        {
            if (string.IsNullOrEmpty(value) || userNames == null)
            {
                return value;
            }

            foreach (string userName in userNames)
            {
                if (!string.IsNullOrEmpty(userName))
                {
                    value = Regex.Replace(value, @"(?<!\w)" + Regex.Escape(userName) + @"(?!\w)", MASK, RegexOptions.IgnoreCase);
                }
            }
            return value;
        }

        /// <summary>
        /// Returns a line break when the text is not null or empty, else an empty string.
        /// </summary>
        public static string InsertNewlineIfStringNotNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : Environment.NewLine;
        }
    }
}
