using System;
using Microsoft.Win32;

namespace Torritix.Obviria.FrameworkCore.Storage
{
    /// <summary>
    /// Registry values addressed by one composite path, "HIVE\key\...\valueName"; the hive may be
    /// named in full or as HKLM, HKCU, HKCR, HKU or HKCC.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// Gets the value, or defaultValue when the key or the value is missing.
        /// </summary>
        public static object GetValue(string compositePath, object defaultValue)
        {
            using (var key = OpenKey(compositePath, false, out var valueName))
            {
                return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
            }
        }

        /// <summary>
        /// Sets the value, creating the key when it is missing.
        /// </summary>
        public static void SetValue(string compositePath, object value, RegistryValueKind valueKind)
        {
            var path = Split(compositePath, out var valueName);
            using (var key = GetHive(path[0]).CreateSubKey(path[1]))
            {
                key.SetValue(valueName, value, valueKind);
            }
        }

        /// <summary>
        /// Deletes the value; a missing key or value is not an error.
        /// </summary>
        public static void DeleteValue(string compositePath)
        {
            using (var key = OpenKey(compositePath, true, out var valueName))
            {
                key?.DeleteValue(valueName, false);
            }
        }

        private static RegistryKey OpenKey(string compositePath, bool writable, out string valueName)
        {
            var path = Split(compositePath, out valueName);
            return GetHive(path[0]).OpenSubKey(path[1], writable);
        }

        /// <summary>
        /// Splits the path into the hive name and the key path, and gives the value name apart.
        /// </summary>
        private static string[] Split(string compositePath, out string valueName)
        {
            var lastSeparator = compositePath.LastIndexOf('\\');
            valueName = compositePath.Substring(lastSeparator + 1);
            var keyPath = compositePath.Substring(0, Math.Max(lastSeparator, 0));
            var firstSeparator = keyPath.IndexOf('\\');
            return firstSeparator < 0 ? new[] { keyPath, string.Empty } : new[] { keyPath.Substring(0, firstSeparator), keyPath.Substring(firstSeparator + 1) };
        }

        private static RegistryKey GetHive(string hiveName)
        {
            switch (hiveName.ToUpperInvariant())
            {
                case "HKLM":
                case "HKEY_LOCAL_MACHINE":
                    return Microsoft.Win32.Registry.LocalMachine;
                case "HKCU":
                case "HKEY_CURRENT_USER":
                    return Microsoft.Win32.Registry.CurrentUser;
                case "HKCR":
                case "HKEY_CLASSES_ROOT":
                    return Microsoft.Win32.Registry.ClassesRoot;
                case "HKU":
                case "HKEY_USERS":
                    return Microsoft.Win32.Registry.Users;
                case "HKCC":
                case "HKEY_CURRENT_CONFIG":
                    return Microsoft.Win32.Registry.CurrentConfig;
                default:
                    throw new ArgumentException("Unknown registry hive '" + hiveName + "'", nameof(hiveName));
            }
        }
    }
}
