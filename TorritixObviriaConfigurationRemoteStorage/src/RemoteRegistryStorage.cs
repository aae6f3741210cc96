using Torritix.Obviria.Configuration.Storage;

using CoreSF = Torritix.Obviria.ServiceShell.Core;
using StorageSF = Torritix.Obviria.Storage;

namespace Torritix.Obviria.Configuration.RemoteStorage
{
    /// <summary>
    /// Implement the base registry storage using the remote registry storage.
    /// </summary>
    public sealed class RemoteRegistryStorage : RegistryStorageBase
    {
        static RemoteRegistryStorage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RemoteRegistryStorage class.
        /// </summary>
        /// <param name="rootKey">The root key.</param>  
        public RemoteRegistryStorage(string rootKey)
            : base(rootKey)
        {
            // The factory is static and shared, so it is fetched only once. Either this
            // constructor or InitSecurity may fetch it first. The check is not locked, so two
            // threads can both fetch it.
            if (_ServiceFactory == null)
            {
                _ServiceFactory = CoreSF.ServiceFactoryPool.Get("Storage.Principal");
            }
        }


        private static CoreSF.IServiceFactory _ServiceFactory;

        private static bool multiplesNotSupported;

        /// <summary>
        /// This method must be called before accessing the registry.
        /// It can only be called once per storage service instance.
        /// </summary>
        /// <param name="mainModuleName">The main module name.</param>
        /// <param name="initialSequence">The initial segment sequence.</param>
        public static void InitSecurity(string mainModuleName, long initialSequence)
        {
            if (_ServiceFactory == null)
            {
                // InitSecurity may run before any instance is built, so it has to get the factory
                // itself.
                _ServiceFactory = CoreSF.ServiceFactoryPool.Get("Storage.Principal");
            }

            StorageSF.IRegistry storage = null;
            // Create fills storage through the ref argument and returns the disposable scope. Each
            // call opens and releases its own service proxy.
            using (_ServiceFactory.Create<StorageSF.IRegistry>(ref storage))
            {
                // This call depends on the storage service. Per the summary it must be made once,
                // before any registry read or write.
                storage.InitSecurity(mainModuleName, initialSequence);
            }
        }

        /// <summary>
        /// Gets value from remote registry based on full path + value pair which
        /// includes the root key to provide value context.
        /// </summary>
        /// <param name="compositePath">full path + value pair used for registry root context.</param>
        /// <param name="defaultValue">default if not successfully retrieved</param>
        /// <returns>The value retrieved from registry based on full path and value key</returns>
        protected override object GetRegistryValue(string compositePath, object defaultValue)
        {
            StorageSF.IRegistry storage = null;
            using (_ServiceFactory.Create<StorageSF.IRegistry>(ref storage))
            {
                // defaultValue is passed to the service, so the service decides when to return it.
                return storage.GetValue(compositePath, defaultValue);
            }        
        }

        /// <summary>
        /// Gets the multuple values from registry for a given collection of
        /// full path + value pairs which include the root key to provide all value contexts.
        /// </summary>
        /// <param name="compositePaths">The array of full path + value pairs, including the registry root key.</param>
        /// <param name="defaultValue">default if not successfully retrieved.</param>
        /// <returns>The values found for all of the key pairs provided in registry.</returns>
        protected override object[] GetMultipleRegistryValues(string[] compositePaths, object defaultValue)
        {
            // add support for new service contract.
            StorageSF.IRegistry storage = null;
            using (_ServiceFactory.Create<StorageSF.IRegistry>(ref storage))
            {
                // first time attempt to use.
                if (!multiplesNotSupported)
                {
                    try
                    {
                        // On success this returns at once, and the using block still disposes the
                        // proxy.
                        return storage.GetValues(compositePaths, defaultValue);
                    }
                    catch (System.Exception)
                    {
                        // Any exception from the batch call, not only an unsupported operation,
                        // sets this flag, and it is static and never reset. After the first
                        // failure every instance falls back to per-item reads for the rest of the
                        // process.
                        multiplesNotSupported = true;
                    }
                }

                // fallback mechanism, potentially inefficient.
                var count = compositePaths.Length;
                var results = new object[count];
                for (int i = 0; i < count; i++)
                {
                    // Results keep the order of compositePaths, so results[i] answers
                    // compositePaths[i]. An empty input array returns an empty result without
                    // calling the service.
                    results[i] = storage.GetValue(compositePaths[i], defaultValue);
                }

                return results;
            }
        }

        /// <summary>
        /// Sets a value in the remote registry for the given full path + value pair.
        /// </summary>
        /// <param name="compositePath">full path + value pair used for registry root context.</param>
        /// <param name="value">The value to store.</param>
        /// <param name="valueType">The kind of the value.</param>
        protected override void SetRegistryValue(string compositePath, object value, RegistryStorageBase.LocalRegistryValueKind valueType)
        {
            StorageSF.IRegistry storage = null;
            using (_ServiceFactory.Create<StorageSF.IRegistry>(ref storage))
            {
                storage.SetValue(compositePath, value, (StorageSF.RegistryValueKind)valueType);
            }
        }

        /// <summary>
        /// Sets multiple values in the remote registry.
        /// </summary>
        /// <param name="encapsulatedValues">The paths, values and kinds to store.</param>
        protected override void SetMultipleRegistryValues(RegistryStorageBase.SetValuesEncapsulation[] encapsulatedValues)
        {
            StorageSF.IRegistry storage = null;
            using (_ServiceFactory.Create<StorageSF.IRegistry>(ref storage))
            {
                // first time attempt to use.
                if (!multiplesNotSupported)
                {
                    try
                    {
                        // The arrays are built inside the try, so an exception while copying, such
                        // as a null entry, is also taken as batch support failing.
                        var count = encapsulatedValues.Length;
                        var paths = new string[count];
                        var values = new object[count];
                        var kinds = new StorageSF.RegistryValueKind[count];
                        for (int i = 0; i < count; i++)
                        {
                            paths[i] = encapsulatedValues[i].CompositePath;
                            values[i] = encapsulatedValues[i].Value;
                            // The kind is copied across as it stands, so the local and storage
                            // value kinds must line up.
                            kinds[i] = (StorageSF.RegistryValueKind)encapsulatedValues[i].ValueType;
                        }

                        // The batch call gets parallel arrays. Index i in paths, values and kinds
                        // all come from the same encapsulated value, so the three arrays must keep
                        // the same length and order.
                        storage.SetValues(paths, values, kinds);
                        return;
                    }
                    catch (System.Exception)
                    {
                        // Shared with the read and delete paths, so a failed batch write also
                        // turns off batch reads and deletes. The per-item loop below then runs on
                        // the same storage instance.
                        multiplesNotSupported = true;
                    }
                }

                // fallback mechanism, potentially inefficient.
                foreach (var encapsulatedValue in encapsulatedValues)
                {
                    // Items are written one at a time in array order. If one throws, the items
                    // before it stay written.
                    storage.SetValue(encapsulatedValue.CompositePath, encapsulatedValue.Value, (StorageSF.RegistryValueKind)encapsulatedValue.ValueType);
                }
            }
        }

        /// <summary>
        /// Deletes a value from the remote registry.
        /// </summary>
        /// <param name="compositePath">full path + value pair used for registry root context.</param>
        protected override void DeleteRegistryValue(string compositePath)
        {
            StorageSF.IRegistry storage = null;
            using (_ServiceFactory.Create<StorageSF.IRegistry>(ref storage))
            {
                storage.DeleteValue(compositePath);
            }
        }

        /// <summary>
        /// Deletes multiple values from the remote registry.
        /// </summary>
        /// <param name="compositePaths">The array of full path + value pairs, including the registry root key.</param>
        protected override void DeleteMultipleRegistryValues(string[] compositePaths)
        {
            StorageSF.IRegistry storage = null;
            using (_ServiceFactory.Create<StorageSF.IRegistry>(ref storage))
            {
                // first time attempt to use.
                if (!multiplesNotSupported)
                {
                    try
                    {
                        storage.DeleteValues(compositePaths);
                        return;
                    }
                    catch (System.Exception)
                    {
                        // Setting this flag makes all three batch methods use per-item calls from
                        // now on, because the flag is static and nothing clears it.
                        multiplesNotSupported = true;
                    }
                }

                // fallback mechanism, potentially inefficient.
                foreach (var compositePath in compositePaths)
                {
                    // A failure partway through leaves the values deleted before it removed.
                    // Nothing rolls them back.
                    storage.DeleteValue(compositePath);
                }
            }
        }
    }
}
