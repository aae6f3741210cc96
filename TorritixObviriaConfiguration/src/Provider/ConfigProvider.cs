/*
 * Defines the base for configuration providers, which sit between typed setting access and one or
 * more ConfigStorage objects. Subclasses must implement Get and Set. Every other hook defaults to
 * doing nothing or reporting false, so a provider overrides only the caching, writable view,
 * snapshot, reset and import/export features it supports. A provider holds either an array of
 * storages or a single storage, depending on which constructor built it, and Dispose drops both
 * references.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Torritix.Obviria.Configuration.Storage;
using Torritix.Obviria.Configuration.Transform;
using Torritix.Obviria.Logger;

namespace Torritix.Obviria.Configuration.Provider
{
    /// <summary>
    /// A configuration storage provider.
    /// </summary>
    public abstract class ConfigProvider : IDisposable
    {
        /// <summary>
        /// Gets a configuration value.
        /// </summary>
        /// <typeparam name="T">The value type.</typeparam>
        /// <param name="fullKey">The key.</param>
        /// <param name="getDefaultValue">A function returning the default value.</param>
        /// <returns>The configuration value.</returns>
        internal abstract ConfigValue<T> Get<T>(string fullKey, Func<T> getDefaultValue);

        /// <summary>
        /// Sets a configuration value.
        /// </summary>
        /// <typeparam name="T">The value type.</typeparam>
        /// <param name="fullKey">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="overrideReadOnly">A value indicating whether read-only keys may be overridden.</param>
        internal abstract void Set<T>(string fullKey, ConfigValue<T> value, bool overrideReadOnly = false);

        /// <summary>
        /// Gets an array of currently selected configuration storages.
        /// </summary>
        public ConfigStorage[] ConfigStorageArray { get; private set; }

        /// <summary>
        /// Gets the configuration storage.
        /// </summary>
        protected ConfigStorage ConfigStorage { get; set; }

        /// <summary>
        /// Initializes an instance of the <see cref="ConfigProvider"/> class.
        /// </summary>
        /// <param name="configStorageArray">An array of configuration storages.</param>
        public ConfigProvider(params ConfigStorage[] configStorageArray)
        {
            // Only the array is set here and ConfigStorage stays null, so subclasses built through
            // this constructor, such as the first-read/last-write selector, work through
            // ConfigStorageArray alone.
            ConfigStorageArray = configStorageArray;
        }

        /// <summary>
        /// Sets ConfigStorage and leaves ConfigStorageArray null, the reverse of the params
        /// constructor; a call with exactly one ConfigStorage argument binds here, because C#
        /// prefers the normal form over the expanded params form.
        /// </summary>
        public ConfigProvider(ConfigStorage configStorage)
        {
            ConfigStorage = configStorage;
        }

        /// <summary>
        /// Gets a value indicating whether the provider is an ADMX provider.
        /// </summary>
        public virtual bool IsAdmxProvider
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the provider is a DCDM ADMX provider.
        /// </summary>
        public virtual bool IsDCDMAdmxProvider
        {
            get { return false; }
        }

        internal virtual void OnConfigure(Type topContainerType, Type attribute = null)
        {
        }

        internal virtual void AddFullKey(String fullKey, bool readOnly)
        {
        }

        /// <summary>
        /// When owner is omitted, the compiler fills it with the calling member's name; the base
        /// creates nothing and returns false.
        /// </summary>
        internal virtual bool CreateCache(bool whenNotExists, [CallerMemberName] String owner = null) => false;

        internal virtual bool DeleteCache([CallerMemberName] String owner = null) => false;

        internal virtual bool CreateWritableView() => false;

        internal virtual void PersistDirtyViewItems()
        {
        }

        internal virtual void DeleteWritableView()
        {
        }

        /// <summary>
        /// The base ignores the action, so on a provider without an override the action never runs
        /// at all.
        /// </summary>
        internal virtual void PerformWithSnapshot(Action action)
        {
        }

        /// <summary>
        /// The base always reports no export value and sets value to default(T), so callers must
        /// check the return before using value.
        /// </summary>
        internal virtual bool GetExportValue<T>(String fullKey, out T value)
        {
            value = default(T);

            return false;
        }

        // API method returns if a reset operation was successful
        public virtual bool ResetWritableKeys()
        {
            // False here means no reset took place; only overriding providers can report success.
            return false;
        }

        /// <summary>
        /// Gets a value indicating that the provider supports import/export operations.
        /// </summary>
        public virtual bool SupportsImportExport
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the provider has unsaved changes.
        /// </summary>
        public virtual bool HasUnsavedChanges
        {
            get { return false; }
        }

        /// <summary>
        /// Exports the provider's configuration to a storage.
        /// </summary>
        /// <param name="configExporter">The configuration exporter storage.</param>
        /// <param name="version">The version number.</param>
        /// <returns>A value indicating whether the method call was successful.</returns>
        /// <remarks>
        /// If the provider does not support the import/export operations,
        /// the method silently returns <c>false</c>.
        /// </remarks>
        public virtual bool Export(ConfigExporter configExporter, string version)
        {
            // Returns false without touching the exporter, consistent with SupportsImportExport
            // being false in the base.
            return false;
        }

        /// <summary>
        /// Imports the provider's configuration from a storage.
        /// </summary>
        /// <param name="configImporter">The configuration importer storage.</param>
        /// <param name="postImportAction">An action to execute after the import operation.</param>
        /// <returns>A value indicating whether the method call was successful.</returns>
        /// <remarks>
        /// If the provider does not support the import/export operations,
        /// the method silently returns <c>false</c>.
        /// </remarks>
        public virtual bool Import(
            ConfigImporter configImporter,
            Action<ReadOnlyDictionary<String, ImportResult>, String> postImportAction)
        {
            return false;
        }

        /// <summary>
        /// Only the references are dropped; the storages themselves are not disposed, and
        /// afterwards any member that reads ConfigStorageArray or ConfigStorage sees null.
        /// </summary>
        public virtual void Dispose()
        {
            ConfigStorageArray = null;
            ConfigStorage = null;
        }
    }
}
