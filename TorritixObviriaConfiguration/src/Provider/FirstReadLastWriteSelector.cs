/*
 * Chains several storages so that a read returns the first stored value found in array order,
 * while a write always lands in the last storage. With storages A then B, a key present in both
 * reads from A while Set updates only B, so an entry in an earlier storage shadows what was
 * written.
 */
using System;
using Torritix.Obviria.Configuration.Storage;

namespace Torritix.Obviria.Configuration.Provider
{
    /// <summary>
    /// The first read / last write configuration storage selector.
    /// Performs value reading from the first not <c>null</c> storage.
    /// Performs value writing to the last storage.
    /// The storages are passed using their constructor.
    /// </summary>
    public sealed class FirstReadLastWriteSelector : ConfigProvider
    {
        /// <summary>
        /// Initializes an instance of the <see cref="FirstReadLastWriteSelector"/> class.
        /// </summary>
        /// <param name="configStorageArray">An array of configuration storages.</param>
        public FirstReadLastWriteSelector(params ConfigStorage[] configStorageArray) : base(configStorageArray)
        {
        }

        internal override ConfigValue<T> Get<T>(string fullKey, Func<T> getDefaultValue)
        {
            foreach (ConfigStorage storage in ConfigStorageArray)
            {
                T value;

                // TryGetValue returns false both for a missing key and for a value that failed to
                // convert, so either case moves on to the next storage.
                if (storage.TryGetValue(fullKey, out value))
                {
                    return new ConfigValue<T>(value, false);
                }
            }

            // getDefaultValue is called only when no storage yields the key, and unlike the
            // stored-value case the second argument here is true.
            return new ConfigValue<T>(getDefaultValue(), true);
        }

        /// <summary>
        /// overrideReadOnly is not consulted, and with an empty storage array the index is -1, so
        /// the call throws.
        /// </summary>
        internal override void Set<T>(string fullKey, ConfigValue<T> value, bool overrideReadOnly = false)
        {
            // Assigns to the last configuration storage
            ConfigStorageArray[ConfigStorageArray.Length - 1].Set(fullKey, value);
        }
    }
}
