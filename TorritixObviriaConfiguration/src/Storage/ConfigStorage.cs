/*
 * Provides the typed entry points over a storage back end: internal callers use TryGetValue, Set
 * and the batch methods, which check types and route to the Do hooks a subclass implements.
 * Setting a value marked as default deletes the key instead of writing it, so defaults are never
 * persisted and later reads fall back to the provider's default. DEFAULT_VALUE is the marker back
 * ends use to tell a missing value from a stored one.
 */
using Torritix.Obviria.Logger;
using System;
using System.Collections.Generic;

namespace Torritix.Obviria.Configuration.Storage
{
    public abstract class ConfigStorage
    {
        #region Constants

        /// <summary>
        /// Read calls pass this as the fallback, so getting it back means nothing was stored; a
        /// stored string equal to it would also read as missing.
        /// </summary>
        internal const string DEFAULT_VALUE = "DEFAULT-D5A6142A-B230-413C-BEEF-6889DCB4B170";

        #endregion

        #region Constructors

        /// <summary>
        /// Because the constructor is internal, only types in this assembly can derive directly.
        /// </summary>
        internal ConfigStorage()
        {
        }

        #endregion

        #region Methods

        internal bool TryGetValue<T>(String fullKey, out T value)
        {
            return this.DoTryGetValue(fullKey, out value);
        }

        internal object GetSingleValue(String fullKey)
        {
            return DoGetSingleValue(fullKey);
        }

        internal object[] GetMultipleValues(String[] fullKeys)
        {
            return DoGetMultipleValues(fullKeys);
        }

        internal void Set<T>(String fullKey, ConfigValue<T> value)
        {
            // The type check comes first, so an unsupported type throws before anything is removed
            // or written.
            if (CanStore(typeof(T)))
            {
                if (((IConfigValue)value).IsDefault == true)
                {
                    // A value marked as default is removed rather than stored, so the storage
                    // keeps only values that differ from the default.
                    DoRemove(fullKey);
                }
                else
                {
                    DoSet(fullKey, (T)value);
                }
            }
            else
            {
                throw new ArgumentException(
                    "Unable to store '" + typeof(T).FullName + "' type in the '" + GetType().Name + "'");
            }
        }

        internal void SetMultipleValues(KeyValuePair<String, IConfigValue>[] keyValuePairs)
        {
            List<KeyValuePair<String, object>> valuesToSet = new List<KeyValuePair<String, object>>();
            List<string> keysToRemove = new List<string>();

            // Every pair is checked before any change is made, so one unsupported type throws with
            // nothing removed or written.
            foreach (var item in keyValuePairs)
            {
                Type itemType = item.Value.ValueType;

                if (!CanStore(itemType))
                {
                    throw new ArgumentException(
                        "Unable to store '" + itemType.FullName + "' type in the '" + GetType().Name + "'");
                }

                if (item.Value.IsDefault == true)
                {
                    keysToRemove.Add(item.Key);
                }
                else
                {
                    valuesToSet.Add(new KeyValuePair<string, object>(item.Key, item.Value.Value));
                }
            }

            // Removals run before writes, and each batch call is skipped when its list is empty.
            if (keysToRemove.Count > 0)
            {
                DoRemoveMultipleValues(keysToRemove.ToArray());
            }

            if (valuesToSet.Count > 0)
            {
                DoSetMultipleValues(valuesToSet.ToArray());
            }
        }

        public virtual string GetStoragePath()
        {
            // The base reports an empty path; the registry storage overrides this to return its
            // root key.
            return String.Empty;
        }

        internal abstract bool ConvertSingleValue<T>(out T convertedValue, object rawStorageValue, string fullKey = null);

        protected abstract bool CanStore(Type type);

        protected abstract bool DoTryGetValue<T>(String fullKey, out T value);

        protected abstract object DoGetSingleValue(string fullKey);

        protected abstract object[] DoGetMultipleValues(string[] fullKeys);

        protected abstract void DoRemove(String fullKey);

        protected abstract void DoSet<T>(String fullKey, T value);

        protected abstract void DoSetMultipleValues(KeyValuePair<String, object>[] keyValuePairs);

        public abstract void DoRemoveMultipleValues(string[] fullKeys);

        #endregion
    }
}
