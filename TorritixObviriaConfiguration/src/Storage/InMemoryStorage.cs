using System;
using System.Collections.Generic;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.ObjectExtension;

namespace Torritix.Obviria.Configuration.Storage
{
    /// <summary>
    /// Data storage entirely in the memory.
    /// </summary>
    public sealed class InMemoryStorage : ConfigStorage
    {
        /// <summary>
        /// Values are stored as the objects themselves with no text conversion; all access locks on
        /// this dictionary.
        /// </summary>
        private readonly Dictionary<String, Object> _Map = new Dictionary<String, Object>();

        #region ConfigStorage implementation
        /// <summary>
        /// Checks whether this storage can store a value of the specified <paramref name="type"/>.
        /// </summary>
        /// <param name="type">The type of the configuration value.</param>
        /// <returns>Returns true if this storage can store a value of the specified <paramref name="type"/>.</returns>
        protected override bool CanStore(Type type)
        {
            // All types are supported because we don't care about portability to any other platform.
            return true;
        }

        /// <summary>
        /// Tries to get a valid <see cref="Config"/> value from this storage, otherwise returns false.
        /// This method assumes that the expected value type (<typeparamref name="T"/>) was already checked to be compatible with this storage.
        /// </summary>
        /// <typeparam name="T">The expected type of the configuration value. Note that the caller is responsible for making sure this type is compatible with <see cref="ConfigStorage.CanStore"/>.</typeparam>
        /// <param name="fullKey">The configuration key to search for in the configuration storage.</param>
        /// <param name="value">The configuration value returned from this storage.</param>
        /// <returns>Returns true if the value is successfully retrieved from this storage.</returns>
        protected override bool DoTryGetValue<T>(string fullKey, out T value)
        {
            lock (this._Map)
            {
                // Reads the stored object as T; returns false when the key is missing.
                if (this._Map.TryGetValue<String, Object, T>(fullKey, out value))
                {
                    return true;
                }

                value = default(T);
                return false;
            }
        }

        /// <summary>
        /// Assigns a value to a specified configuration key with respect to this storage.
        /// </summary>
        /// <typeparam name="T">The type of the configuration property value, which is assigned by a client.</typeparam>
        /// <param name="fullKey">The key of the configuration property.</param>
        /// <param name="value">New value to assign to the specified configuration key.</param>
        protected override void DoSet<T>(string fullKey, T value)
        {
            lock (this._Map)
            {
                // Assigning by index replaces any value already stored under the same key instead
                // of throwing.
                this._Map[fullKey] = value;
            }
        }

        /// <summary>
        /// Removes a value for a specified configuration key.
        /// In order to avoid confusion regarding hierarchical separators and character escaping rules,
        /// the specified <paramref name="fullKey"/> MUST NOT contain any hierarchical separators,
        /// and it's up to the caller to split the original hierarchical key by using <see cref="HierarchicalSeparator"/>
        /// and call this method for each sequence of characters between the separators.
        /// </summary>
        /// <param name="fullKey">The key of the configuration property to be removed. Note that the key must not contain any hierarchical separators and it's up to the caller to split the original hierarchical key by using <see cref="ConfigStorage.HierarchicalSeparator"/> and call this method for each sequence of characters between the separators.</param>
        protected override void DoRemove(string fullKey)
        {
            lock (this._Map)
            {
                // Removing a key that is not present does nothing.
                this._Map.Remove(fullKey);
            }
        }

        /// <summary>
        /// Gets multiple configuration values from this storage.
        /// The total number of the requested configuration keys must be equal to the total number of returned configuration values.
        /// In trivial cases where some of the requested configuration keys are missing in the underlying storage,
        /// the corresponding items in the returned array must be set to <see cref="ConfigStorage.DEFAULT_VALUE"/>.
        /// </summary>
        /// <param name="fullKeys">The configuration keys to query in this storage.</param>
        /// <returns>Returns an array of raw configuration values queried from this storage.</returns>
        protected sealed override object[] DoGetMultipleValues(string[] fullKeys)
        {
            lock (this._Map)
            {
                var count = fullKeys.Length;
                var values = new Object[count];
                for (var i = 0; i < count; i++)
                {
                    if (this.DoTryGetValue(fullKeys[i], out Object value))
                    {
                        values[i] = value;
                    }
                    else
                    {
                        values[i] = ConfigStorage.DEFAULT_VALUE;
                    }
                }

                return values;
            }
        }

        /// <summary>
        /// Assigns multiple configuration values to this storage.
        /// Specified configuration entries that exist already under the same keys should have their values overridden.
        /// This method may still fail completely or partially for some of the specified configuration entries and throw an exception.
        /// </summary>
        /// <param name="keyValuePairs">A set of configuration keys along with their values to be assigned to this storage. Specified entries that exist already under the same keys should have their values overridden.</param>
        protected sealed override void DoSetMultipleValues(KeyValuePair<String,Object>[] keyValuePairs)
        {
            // The lock is re-entrant, so calling DoSet, which takes the same lock, inside it
            // cannot deadlock.
            lock (this._Map)
            {
                foreach (var kvp in keyValuePairs)
                {
                    // Pairs are applied in order, so when a key appears more than once the last
                    // value wins; an exception partway leaves the earlier pairs set.
                    this.DoSet(kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Removes multiple configuration values from this storage.
        /// Attempting to remove a configuration value that does not exist is a valid operation and should not fail in this case.
        /// </summary>
        /// <param name="fullKeys">The configuration keys to be removed from this storage.</param>
        public sealed override void DoRemoveMultipleValues(string[] fullKeys)
        {
            lock (this._Map)
            {
                foreach (var fullKey in fullKeys)
                {
                    this.DoRemove(fullKey);
                }
            }
        }

        /// <summary>
        /// Gets a single configuration value from this storage.
        /// If for any reason the configuration value cannot be retrieved, this method returns the <see cref="ConfigStorage.DEFAULT_VALUE"/>.
        /// </summary>
        /// <param name="fullKey">The configuration key to query in this storage.</param>
        /// <returns>Returns a raw configuration value queried from this storage.</returns>
        protected override object DoGetSingleValue(string fullKey)
        {
            lock (this._Map)
            {
                return this.TryGetValue(fullKey, out object value) ? value : DEFAULT_VALUE;
            }
        }

        internal override bool ConvertSingleValue<T>(out T convertedValue, object rawStorageValue, string fullKey)
        {
            try
            {
                // The sentinel means the key was missing, so T falls back to its default and false
                // is returned.
                if (ConfigStorage.DEFAULT_VALUE.Equals(rawStorageValue))
                {
                    convertedValue = default(T);
                    return false;
                }
                else
                {
                    convertedValue = (T)rawStorageValue;
                    return true;
                }
            }
            catch (Exception)
            {
                // The stored value is removed before rethrowing, so a value of the wrong type is
                // cleared rather than failing again on every read.
                this.DoRemove(fullKey);
                convertedValue = default(T);
                throw;
            }
        }
        #endregion
    }
}
