/*
 * Keeps a process-wide registry that binds each top-level static settings container to a default
 * ConfigProvider, an optional set of extra providers keyed by Type, and a flag for skipping the
 * root handler name. Configure must run first for a container. After that, GetHandler walks from
 * any nested container type up through its declaring types to the registered one and builds a
 * ConfigHandler wired to those providers. The other operations look up the exact type they are
 * given and pass the call to the default provider and then to every extra provider, combining
 * their boolean results. FindHandler keeps a separate cache of handlers read from a container's
 * own static field.
 */
using System;
using Torritix.Obviria.Configuration.Provider;
using Torritix.Obviria.Configuration.Transform;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using Torritix.Obviria.FrameworkCore.Reflection;
using System.Diagnostics.Contracts;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Torritix.Obviria.Configuration
{
    public static class ConfigManager
    {
        #region Nested Types

        /// <summary>
        /// Immutable record of what Configure registered for one top-level container.
        /// ExtendedConfigProviders may be null, which is why every caller substitutes an empty
        /// dictionary before iterating.
        /// </summary>
        private sealed class ConfigHandlerInfo
        {
            public ConfigHandlerInfo(ConfigProvider configProvider, bool skipRootHandlerName, Dictionary<Type, ConfigProvider> extendedConfigProviders)
            {
                DefaultConfigProvider = configProvider;
                SkipRootHandlerName = skipRootHandlerName;
                ExtendedConfigProviders = extendedConfigProviders;
            }

            #region Properties
            public ConfigProvider DefaultConfigProvider
            {
                get;
            }
            public Dictionary<Type, ConfigProvider> /*Nullable*/ ExtendedConfigProviders
            {
                get;
            }

            public bool SkipRootHandlerName
            {
                get;
            }
            #endregion
        }

        #endregion
        #region Per DomainContext Data

        /// <summary>
        /// Filled by Configure and emptied by RemoveConfiguredProvder. Its keys are only non-nested
        /// static classes, so every lookup except GetHandler's upward walk misses for a nested
        /// container type.
        /// </summary>
        private static readonly Dictionary<Type, ConfigHandlerInfo> _TypeToConfigHandlerInfoMap = new Dictionary<Type, ConfigHandlerInfo>();
        /// <summary>
        /// Cache for FindHandler that keeps every result once looked up, including null for a type
        /// with no ConfigHandler field. RemoveConfiguredProvder does not clear it.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, ConfigHandler> _TypeToConfigHandlerMap = new ConcurrentDictionary<Type, ConfigHandler>();

        #endregion
        #region Public Interface

        /// <summary>
        /// Reads the value of the container's one declared field of type ConfigHandler with a null
        /// target, so the field is read as a static field. A type with no such field yields null,
        /// which is cached. More than one such field makes SingleOrDefault throw
        /// InvalidOperationException.
        /// </summary>
        internal static ConfigHandler FindHandler(Type containerType)
        {
            return _TypeToConfigHandlerMap.GetOrAdd(containerType, key => (ConfigHandler)key.GetTypeInfo().DeclaredFields
                                                                                                       .SingleOrDefault(field => field.FieldType == typeof(ConfigHandler))?.GetValue(null)
            );
        }

        /// <summary>
        /// Builds a new handler on every call. Example: for Outer.Inner, Inner has no entry, so the
        /// loop moves to Inner.DeclaringType, which is Outer. It finds Outer's entry and creates
        /// the handler for Inner itself, using Outer's providers and skip-root flag. onInitialized
        /// runs before the providers are attached. Passing the outermost type without a match
        /// throws InvalidOperationException.
        /// </summary>
        public static ConfigHandler GetHandler(Type containerType, string nameOverride = null, Action<ConfigHandler> onInitialized = null)
        {
            var topLevelContainer = containerType;
            do
            {
                if (_TypeToConfigHandlerInfoMap.TryGetValue(topLevelContainer, out var configHandlerInfo))
                {
                    var configHandler = new ConfigHandler(containerType, nameOverride, configHandlerInfo.SkipRootHandlerName);
                    onInitialized?.Invoke(configHandler);
                    configHandler?.SetConfigProvider(configHandlerInfo.DefaultConfigProvider, configHandlerInfo.ExtendedConfigProviders);
                    return configHandler;
                }
                topLevelContainer = topLevelContainer.DeclaringType;
            } while (topLevelContainer != null);
            throw new InvalidOperationException("Cannot access settings before settings have been initialized");
        }

        /// <summary>
        /// The results are combined with &amp;=, which does not short-circuit, so every provider is
        /// still asked after one fails, and a null provider counts as a failure. Example: default
        /// true and one extra false gives false. An unregistered or nested type returns false
        /// without touching any provider.
        /// </summary>
        public static bool CreateWritableView(Type containerType)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo))
            {
                var success = configHandlerInfo.DefaultConfigProvider?.CreateWritableView() ?? false;
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    success &= extendedProvider.Value?.CreateWritableView() ?? false;
                }
                return success;
            }
            return false;
        }

        /// <summary>
        /// Uses the same provider order as the other operations. An unregistered type is silently
        /// ignored.
        /// </summary>
        public static void PersistDirtyViewItems(Type containerType)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo))
            {
                configHandlerInfo.DefaultConfigProvider?.PersistDirtyViewItems();
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    extendedProvider.Value?.PersistDirtyViewItems();
                }
            }
        }

        /// <summary>
        /// Uses the same &amp;= folding as CreateWritableView. The owner value defaults to the
        /// calling member's name through CallerMemberName and is passed unchanged to every
        /// provider.
        /// </summary>
        public static bool CreateCache(Type containerType, bool whenNotExists, [CallerMemberName] string owner = null)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo))
            {
                var success = configHandlerInfo.DefaultConfigProvider?.CreateCache(whenNotExists, owner) ?? false;
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    success &= extendedProvider.Value?.CreateCache(whenNotExists, owner) ?? false;
                }
                return success;
            }
            return false;
        }

        /// <summary>
        /// Same folding as CreateCache. The requester value defaults to the caller's member name.
        /// </summary>
        public static bool DeleteCache(Type containerType, [CallerMemberName] string requester = null)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo))
            {
                var success = configHandlerInfo.DefaultConfigProvider?.DeleteCache(requester) ?? false;
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    success &= extendedProvider.Value?.DeleteCache(requester) ?? false;
                }
                return success;
            }
            return false;
        }

        public static void DeleteWritableView(Type containerType)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo))
            {
                configHandlerInfo.DefaultConfigProvider?.DeleteWritableView();
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    extendedProvider.Value?.DeleteWritableView();
                }
            }
        }

        /// <summary>
        /// A C# static class compiles to an abstract sealed type, which is what this checks. Any
        /// other type, or a nested static class, gets ArgumentException. A repeated call for a
        /// registered type is ignored, so its providers are neither stored nor notified. The
        /// default provider is notified with a null key, and each extra provider with the
        /// container's TypeInfo and its own dictionary key.
        /// </summary>
        public static void Configure(Type topContainerType, ConfigProvider configProvider, bool skipRootHanlderName = true, Dictionary<Type, ConfigProvider> extendedConfigProviders = null)
        {
            var topContainerTypeInfo = topContainerType.GetTypeInfo();
            if (topContainerTypeInfo.IsAbstract && topContainerTypeInfo.IsSealed && !topContainerType.IsNested)
            {
                if (!_TypeToConfigHandlerInfoMap.ContainsKey(topContainerType))
                {
                    _TypeToConfigHandlerInfoMap[topContainerType] = new ConfigHandlerInfo(configProvider, skipRootHanlderName, extendedConfigProviders);
                    configProvider.OnConfigure(topContainerType, null);
                    foreach (var extendedProvider in extendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                    {
                        extendedProvider.Value?.OnConfigure(topContainerTypeInfo, extendedProvider.Key);
                    }
                }
            }
            else
            {
                throw new ArgumentException("Top container type must be a not nested static class");
            }
        }

        /// <summary>
        /// Disposes every provider before dropping the entry. After this, GetHandler for the
        /// container or its nested types throws until Configure runs again.
        /// </summary>
        public static void RemoveConfiguredProvder(Type topContainerType)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(topContainerType, out var configHandlerInfo))
            {
                configHandlerInfo.DefaultConfigProvider?.Dispose();
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    extendedProvider.Value?.Dispose();
                }
                _TypeToConfigHandlerInfoMap.Remove(topContainerType);
            }
        }
        /// <summary>
        /// Every provider is reset even after one reports failure, because &amp;= does not
        /// short-circuit.
        /// </summary>
        public static bool ResetAll(Type containerType)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo))
            {
                var success = configHandlerInfo.DefaultConfigProvider?.ResetWritableKeys() ?? false;
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    success &= extendedProvider.Value?.ResetWritableKeys() ?? false;
                }
                return success;
            }
            return false;
        }

        /// <summary>
        /// Only the default provider exports on the registered path, and extra providers are not
        /// consulted. For unregistered or nested types, or a provider without import/export
        /// support, the export goes through FindHandler's handler, and the method then returns
        /// true.
        /// </summary>
        public static bool Export(Type containerType, ConfigExporter configExporter, string version)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo) && configHandlerInfo.DefaultConfigProvider?.SupportsImportExport == true)
            {
                return configHandlerInfo.DefaultConfigProvider?.Export(configExporter, version) ?? false;
            }
            FindHandler(containerType).Export(configExporter, version);
            return true;
        }

        /// <summary>
        /// Unlike Export, this also feeds every extra provider. ResetStream runs before each extra
        /// provider so that it reads the input from the start rather than where the previous reader
        /// stopped. The fallback imports through FindHandler's handler, discards its notes and
        /// returns true.
        /// </summary>
        public static bool Import(Type containerType, ConfigImporter configImporter, Action<ReadOnlyDictionary<string, ImportResult>, string> postImportAction)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo) && configHandlerInfo.DefaultConfigProvider.SupportsImportExport)
            {
                var success = configHandlerInfo.DefaultConfigProvider?.Import(configImporter, postImportAction) ?? false;
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    configImporter.ResetStream();
                    success &= extendedProvider.Value?.Import(configImporter, postImportAction) ?? false;
                }
                return success;
            }
            FindHandler(containerType).Import(configImporter, out var importerNotes);
            return true;
        }

        /// <summary>
        /// Returns false unless the container is registered and its default provider supports
        /// import and export. The |= means any one provider with changes makes the result true.
        /// </summary>
        public static bool HasUnsavedChanges(Type containerType)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo) && configHandlerInfo.DefaultConfigProvider.SupportsImportExport)
            {
                var hasUnsavedChanges = configHandlerInfo.DefaultConfigProvider?.HasUnsavedChanges ?? false;
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    hasUnsavedChanges |= extendedProvider.Value?.HasUnsavedChanges ?? false;
                }
                return hasUnsavedChanges;
            }
            return false;
        }

        /// <summary>
        /// The same action is handed to the default provider and then to each extra provider in
        /// turn.
        /// </summary>
        public static void PerformWithSnapshot(Type containerType, Action action)
        {
            if (_TypeToConfigHandlerInfoMap.TryGetValue(containerType, out var configHandlerInfo))
            {
                configHandlerInfo.DefaultConfigProvider?.PerformWithSnapshot(action);
                foreach (var extendedProvider in configHandlerInfo.ExtendedConfigProviders ?? new Dictionary<Type, ConfigProvider>())
                {
                    extendedProvider.Value?.PerformWithSnapshot(action);
                }
            }
        }

        #endregion
    }
}
