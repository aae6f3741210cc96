using Torritix.Obviria.ServiceShell.Core;
using Torritix.Obviria.WindowsManagement;
using System;

namespace Torritix.Obviria.UserSettings.Configuration
{
    /// <summary>
    /// The system manufacturer as the service reports it.
    /// </summary>
    public static class SystemManufacturer
    {
        /// <summary>
        /// Asks the service for the manufacturer and maps its name. ServiceNotInstalledException
        /// and ServiceDisabledException reach the caller when the service cannot be used.
        /// </summary>
        public static Constants.Manufacturer GetSystemManufacturerViaService()
        {
            string name;
            using (ServiceFactoryPool.Get("WindowsManagement.Principal").Create(out IComputerSystem computerSystem))
            {
                name = computerSystem.GetManufacturer() ?? string.Empty;
            }

            // The longer name comes first, so "Torritix EMC" is not taken for Torritix.
            foreach (var manufacturer in new[] { Constants.Manufacturer.TORRITIX_EMC, Constants.Manufacturer.Alienware, Constants.Manufacturer.TORRITIX })
            {
                if (name.IndexOf(manufacturer.ToString().Replace('_', ' '), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return manufacturer;
                }
            }
            return Constants.Manufacturer.Unknown;
        }
    }
}
