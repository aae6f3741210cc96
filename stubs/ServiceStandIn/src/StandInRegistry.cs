/*
 * Stand-in for the registry contract of the Torritix client management service: the service is the
 * one owner of the registry, here the process's own (file-backed under Mono) through the framework
 * core's registry wrapper.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using Torritix.Obviria.Storage;
    using Registry = Torritix.Obviria.FrameworkCore.Storage.Registry;

    /// <summary>
    /// IRegistry on Microsoft.Win32.Registry.
    /// </summary>
    internal sealed class StandInRegistry : IRegistry
    {
        #region IRegistry

        /// <summary>
        /// Nothing to set up in process.
        /// </summary>
        public void InitSecurity(string mainModuleName, long initialSequence)
        {
        }

        /// <summary>
        /// The value at the composite path (key\value name), or the default.
        /// </summary>
        public object GetValue(string path, object defaultValue)
        {
            return Registry.GetValue(path, defaultValue);
        }

        /// <summary>
        /// The values at the composite paths, in their order.
        /// </summary>
        public object[] GetValues(string[] paths, object defaultValue)
        {
            var values = new object[paths.Length];
            for (int i = 0; i < paths.Length; i++)
            {
                values[i] = Registry.GetValue(paths[i], defaultValue);
            }

            return values;
        }

        /// <summary>
        /// Writes the value at the composite path.
        /// </summary>
        public void SetValue(string path, object value, RegistryValueKind valueKind)
        {
            Registry.SetValue(path, value, (Microsoft.Win32.RegistryValueKind)valueKind);
        }

        /// <summary>
        /// Writes the values at the composite paths, in their order.
        /// </summary>
        public void SetValues(string[] paths, object[] values, RegistryValueKind[] valueKinds)
        {
            for (int i = 0; i < paths.Length; i++)
            {
                Registry.SetValue(paths[i], values[i], (Microsoft.Win32.RegistryValueKind)valueKinds[i]);
            }
        }

        /// <summary>
        /// Deletes the value at the composite path.
        /// </summary>
        public void DeleteValue(string path)
        {
            Registry.DeleteValue(path);
        }

        /// <summary>
        /// Deletes the values at the composite paths.
        /// </summary>
        public void DeleteValues(string[] paths)
        {
            foreach (var path in paths)
            {
                Registry.DeleteValue(path);
            }
        }

        #endregion
    }
}
