using System;
using System.Collections.Generic;
using System.Configuration;

namespace Torritix.Obviria.ServiceShell.Core
{
    /// <summary>
    /// Holds one service factory per principal. The program's configuration file names the
    /// factory type of each principal in appSettings (key = principal, value = assembly-qualified
    /// type name).
    /// </summary>
    public static class ServiceFactoryPool
    {
        #region Locals
        private static readonly Dictionary<string, IServiceFactory> _Factories = new Dictionary<string, IServiceFactory>();
        #endregion

        /// <summary>
        /// Returns the factory of the principal, created on first use; throws
        /// ServiceNotInstalledException when the configuration names none.
        /// </summary>
        public static IServiceFactory Get(string principal)
        {
            lock (_Factories)
            {
                if (!_Factories.TryGetValue(principal, out IServiceFactory factory))
                {
                    string typeName = ConfigurationManager.AppSettings[principal];
                    if (string.IsNullOrEmpty(typeName))
                    {
                        throw new ServiceNotInstalledException("No service is installed for " + principal + ".");
                    }

                    factory = (IServiceFactory)Activator.CreateInstance(Type.GetType(typeName, true));
                    _Factories.Add(principal, factory);
                }

                return factory;
            }
        }
    }
}
