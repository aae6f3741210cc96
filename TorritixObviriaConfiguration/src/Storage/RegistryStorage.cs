/*
 * Backs the registry storage base with direct, per-value registry calls, and adds a helper that
 * creates a key chain under HKLM\SOFTWARE. Each batch method loops over the single-value operation
 * with one registry call per path. A batch is therefore not applied as a unit, and a failure
 * partway leaves earlier items written or deleted. Registry here names the framework-core wrapper
 * through the alias, which is why the helper spells out Microsoft.Win32.Registry for the machine
 * hive.
 */
using Torritix.Obviria.FrameworkCore.Storage;
using Microsoft.Win32;
using System;
using Registry = Torritix.Obviria.FrameworkCore.Storage.Registry;

namespace Torritix.Obviria.Configuration.Storage
{
    public sealed class RegistryStorage : RegistryStorageBase
    {
        #region String Constants

        private const String HKLM = "HKLM";
        private const String SOFTWARE = "SOFTWARE";

        #endregion

        #region Constructors

        static RegistryStorage()
        {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="RegistryStorage"/> class.
        /// </summary>
        /// <param name="rootKey">
        /// A registry key used as a composite path root, e.g. <c>HKCU\SOFTWARE\Torritix\Cloud Client\1.0\Config\</c>.
        /// </param>
        public RegistryStorage(String rootKey)
            : base(rootKey)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the service registry keys.
        /// </summary>
        /// <param name = "keyPath">The registry key path.</param>
        public static void CreateServiceRegistryKeys(String keyPath)
        {
            RegistryKey keySOFTWARE = null;

            // Any failure, such as no write access to the machine hive, is caught and dropped,
            // leaving whatever part of the chain was already created and returning normally.
            try
            {
                // On Windows the separator is a backslash, so HKLM\SOFTWARE\A\B splits into four
                // parts; the check below needs at least three and compares the first two with
                // exact, case-sensitive matches, so hklm\software\A is ignored.
                String[] paths = keyPath.Split(System.IO.Path.DirectorySeparatorChar);

                if (paths.Length < 3 || !paths[0].Equals(HKLM) || !paths[1].Equals(SOFTWARE))
                {
                    return;
                }

                // Opens SOFTWARE for writing; CreateSubKey then opens or creates each later part
                // under the previous key, so for HKLM\SOFTWARE\A\B it creates A, then B inside A.
                keySOFTWARE = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE, true);

                for (int i = 2; i < paths.Length; i++)
                {
                    RegistryKey nextKey = keySOFTWARE.CreateSubKey(paths[i], RegistryKeyPermissionCheck.ReadWriteSubTree);

                    // Each parent handle is released as soon as its child is open, so only one key
                    // is held at a time; the finally block disposes whichever key is current when
                    // the loop ends or fails.
                    keySOFTWARE.Dispose();
                    keySOFTWARE = nextKey;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                keySOFTWARE?.Dispose();
            }
        }

        protected override object GetRegistryValue(string compositePath, object defaultValue)
        {
            return Registry.GetValue(compositePath, defaultValue);
        }

        protected override object[] GetMultipleRegistryValues(string[] compositePaths, object defaultValue)
        {
            int pathCount = compositePaths.Length;
            object[] result = new object[pathCount];

            for (int i = 0; i < pathCount; i++)
            {
                result[i] = Registry.GetValue(compositePaths[i], defaultValue);
            }

            return result;
        }

        protected override void SetRegistryValue(string compositePath, object value, LocalRegistryValueKind valueType)
        {
            // The cast works because LocalRegistryValueKind uses the same numbers as
            // RegistryValueKind, e.g. DWord 4 and QWord 11.
            Registry.SetValue(compositePath, value, (RegistryValueKind)valueType);
        }

        protected override void SetMultipleRegistryValues(SetValuesEncapsulation[] encapsulatedValues)
        {
            foreach (SetValuesEncapsulation encapsulation in encapsulatedValues)
            {
                Registry.SetValue(encapsulation.CompositePath, encapsulation.Value, (RegistryValueKind)encapsulation.ValueType);
            }
        }

        protected override void DeleteRegistryValue(string compositePath)
        {
            Registry.DeleteValue(compositePath);
        }

        protected override void DeleteMultipleRegistryValues(string[] compositePaths)
        {
            foreach (string compositePath in compositePaths)
            {
                Registry.DeleteValue(compositePath);
            }
        }

        #endregion
    }
}
